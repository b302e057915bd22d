/*
 * Reads the response to NetQuery.AchievementList_Reward. Reward fields and remaining-balance
 * fields are read from the root of jsonData. Follow-up missions are read by index from
 * burstMissionList. Per-mission accessors check the index first and return -1 or an empty string
 * when it is too large. The aliases at the end rename these values for callers.
 */
using UnityEngine;

namespace NetRecive
{
	public class AchievementList_Reward : NetReciveData
	{
		public enum eType{
			rewardType,
			rewardItemNo,
			rewardQty,
			burstMissionList,
			cdnNo,
			missionType,
			missionNo,
			missionLevel,
			targetValue,
			remainTime,
			remainGoldAmt,
			remainTrophyCnt,
			remainTireCnt,
			MaxCount,
		}

		public JSONObject[] burstMissionList
		{	// 배열을 얻고 싶으면 json객체 반환을 해야한다
			get{ return jsonData.GetJSONArray( eType.burstMissionList.ToString() ); }
		}

		/// <summary>
		/// The reward and remaining-balance properties query jsonData on every read and take no
		/// index.
		/// </summary>
		public string rewardType{
			get{ return jsonData.GetString (eType.rewardType.ToString() ); }
		}

		public int rewardItemNo{
			get{ return jsonData.GetInt( eType.rewardItemNo.ToString() ); }
		}

		public int rewardQty{
			get{ return jsonData.GetInt( eType.rewardQty.ToString() ); }
		}

		/// <summary>
		/// Per-mission fields come from burstMissionList entries; IsValidIndex below checks the
		/// index against that array's length.
		/// </summary>
		public int cdnNo( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return burstMissionList[index].GetInt( eType.cdnNo.ToString() );
		}

		public string missionType( int index )
		{
			if( IsValidIndex(index) == false )	return string.Empty;
			return burstMissionList[index].GetString( eType.missionType.ToString() );
		}
		
		public int missionNo( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return burstMissionList[index].GetInt( eType.missionNo.ToString() );
		}

		public int missionLevel( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return burstMissionList[index].GetInt( eType.missionLevel.ToString() );
		}

		public int targetValue( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return burstMissionList[index].GetInt( eType.targetValue.ToString() );
		}

		public int remainTime( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return burstMissionList[index].GetInt( eType.remainTime.ToString() );
		}

		/// <summary>
		/// Gold and trophy balances are read as long, while remainTireCnt is read as int.
		/// </summary>
		public long remainGoldAmt {
			get{ return jsonData.GetLong( eType.remainGoldAmt.ToString() ); }
		}

		public long remainTrophyCnt {
			get{ return jsonData.GetLong( eType.remainTrophyCnt.ToString() ); }
		}

		public int remainTireCnt {
			get{ return jsonData.GetInt( eType.remainTireCnt.ToString() ); }
		}

		public int MaxCount
		{
			get{ if (burstMissionList == null) return 0; return burstMissionList.Length; }
		}
		
		protected bool IsValidIndex( int nIndex )
		{
			if( burstMissionList.Length <= nIndex ){
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			}
			
			return true;
		}
		public string availableRewardType { get { return rewardType; } }
		public int availableRewardTypeItemNo { get { return rewardItemNo; } }
		public int availableRewardQty { get { return rewardQty; } }
		public long accumTrophy { get { return remainTrophyCnt; } }
		public long accumGold { get { return remainGoldAmt; } }
		/// <summary>
		/// accumRubyClanCoin is the only field read by a literal key instead of an eType name.
		/// </summary>
		public long accumRubyClanCoin { get { return jsonData.GetLong("remainRubyClanCoin"); } }
		/// <summary>
		/// newMissionQty is MaxCount, so a missing burstMissionList reports 0 new missions.
		/// </summary>
		public int newMissionQty { get { return MaxCount; } }
		public string newMissionType(int index) { return missionType(index); }
		public int newMissionCdnNo(int index) { return cdnNo(index); }
		public int newMissionMissionNo(int index) { return missionNo(index); }
		public int newMissionMissionLV(int index) { return missionLevel(index); }
		public int newMissionIntermediateVal(int index) { return targetValue(index); }
		/// <summary>
		/// expireDatetime returns remainTime's int, not a date string, and -1 for a bad index.
		/// </summary>
		public int expireDatetime(int index) { return remainTime(index); }
	}
}
