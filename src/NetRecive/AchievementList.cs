/*
 * Reads the response to NetQuery.AchievementList. The response carries a gameMissions array; each
 * accessor takes an index into it and reads one field from that entry. JSON keys come from eType
 * member names through ToString, so renaming an eType member changes which key is read. Each
 * accessor returns a type-based default for a bad index: -1 for ints, an empty string for strings,
 * and false for isReward. The Get-prefixed methods and list at the end are aliases for the same
 * accessors.
 */
using UnityEngine;

namespace NetRecive
{
	public class AchievementList : NetReciveData
	{
		public enum eType{
			gameMissions,
			missionSeq,
			missionType,
			cdnNo,
			missionNo,
			missionLevel,
			rewardType,
			rewardItemNo,
			rewardQty,
			currentValue,
			targetValue,
			isReward,
			retryGoodsType,
			retryGoodQty,
			startDatetime,
			endDatetime,
			MaxCount,
		}

		/// <summary>
		/// Queries jsonData by key on each access, so every per-mission accessor looks the array up
		/// again rather than using a cached copy.
		/// </summary>
		public JSONObject[] gameMissions
		{	// 배열을 얻고 싶으면 json객체 반환을 해야한다
			get{ return jsonData.GetJSONArray( eType.gameMissions.ToString() ); }
		}

		public int missionSeq( int index )
		{
			// Example: with 5 missions, index 4 reads entry 4's missionSeq, while index 5 logs a
			// warning and yields -1 with no lookup.
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.missionSeq.ToString() );
		}
		
		public string missionType( int index )
		{
			// String fields such as missionType, rewardType, retryGoodsType and the two datetimes
			// are returned exactly as the server sent them; the datetimes are not parsed.
			if( IsValidIndex(index) == false )	return string.Empty;
			return gameMissions[index].GetString( eType.missionType.ToString() );
		}
		
		public int cdnNo( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.cdnNo.ToString() );
		}
		
		public int missionNo( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.missionNo.ToString() );
		}
		
		public int missionLevel( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.missionLevel.ToString() );
		}
		
		public string rewardType( int index )
		{
			if( IsValidIndex(index) == false )	return string.Empty;
			return gameMissions[index].GetString( eType.rewardType.ToString() );
		}
		
		public int rewardItemNo( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.rewardItemNo.ToString() );
		}
		
		public int rewardQty( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.rewardQty.ToString() );
		}
		
		public int currentValue( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.currentValue.ToString() );
		}
		
		public int targetValue( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.targetValue.ToString() );
		}
		
		public bool isReward( int index )
		{
			// A bad index returns false, which callers cannot tell apart from a real false
			// isReward value.
			if( IsValidIndex(index) == false )	return false;
			return gameMissions[index].GetBoolean( eType.isReward.ToString() );
		}
		
		public string retryGoodsType( int index )
		{
			if( IsValidIndex(index) == false )	return string.Empty;
			return gameMissions[index].GetString( eType.retryGoodsType.ToString() );
		}
		
		public int retryGoodQty( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.retryGoodQty.ToString() );
		}
		
		public string startDatetime( int index )
		{
			if( IsValidIndex(index) == false )	return string.Empty;
			return gameMissions[index].GetString( eType.startDatetime.ToString() );
		}
		
		public string endDatetime( int index )
		{
			if( IsValidIndex(index) == false )	return string.Empty;
			return gameMissions[index].GetString( eType.endDatetime.ToString() );
		}

		/// <summary>
		/// Compares only against the upper bound of gameMissions. All per-mission accessors go
		/// through this check before indexing the array.
		/// </summary>
		protected bool IsValidIndex( int nIndex )
		{
			if( gameMissions.Length <= nIndex ){
				UnityEngine.Debug.LogWarning("invalid index");
				return false;
			}

			return true;
		}
		/// <summary>
		/// The alias names do not match the fields they read: GetId returns missionSeq, GetTval
		/// returns targetValue and GetCurval returns currentValue. Check the forwarded accessor
		/// before using any of them.
		/// </summary>
		public JSONObject[] list { get { return gameMissions; } }
		public int GetId(int index) { return missionSeq(index); }
		public string GetM_type(int index) { return missionType(index); }
		public int GetCdnNo(int index) { return cdnNo(index); }
		public int GetMiNo(int index) { return missionNo(index); }
		public int GetMiLv(int index) { return missionLevel(index); }
		public string GetR_type(int index) { return rewardType(index); }
		public int GetR_n(int index) { return rewardItemNo(index); }
		public int GetR_qty(int index) { return rewardQty(index); }
		public int GetTval(int index) { return targetValue(index); }
		public int GetCurval(int index) { return currentValue(index); }
		public bool GetIsReward(int index) { return isReward(index); }
		public string GetRt(int index) { return retryGoodsType(index); }
		public int GetRq(int index) { return retryGoodQty(index); }
		public string GetStDate(int index) { return startDatetime(index); }
		public string GetedDate(int index) { return endDatetime(index); }
	}
}
