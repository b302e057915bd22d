/*
 * Reads the response to NetQuery.AchievementInfo. Each per-mission accessor fetches the
 * gameMissions array from jsonData, using eType member names as the JSON keys, and reads one int
 * from the entry at the given index. The short-named members at the end are aliases that forward
 * to these accessors.
 */
using UnityEngine;

namespace NetRecive
{
	public class AchievementInfo : NetReciveData
	{
		public enum eType{
			gameMissions,
			missionSeq,
			missionNo,
			targetValue,
			MaxCount,
		}

		public JSONObject[] gameMissions
		{	// 배열을 얻고 싶으면 json객체 반환을 해야한다
			get{ return jsonData.GetJSONArray( eType.gameMissions.ToString() ); }
		}

		public int missionSeq( int index )
		{
			// An index at or past the array length logs a warning and returns -1. Example: with 3
			// missions, index 3 returns -1.
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.missionSeq.ToString() );
		}
		
		public int missionNo( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.missionNo.ToString() );
		}
		
		public int targetValue( int index )
		{
			if( IsValidIndex(index) == false )	return -1;
			return gameMissions[index].GetInt( eType.targetValue.ToString() );
		}

		public int MaxCount
		{
			// A missing array counts as 0 missions instead of failing.
			get{ if (gameMissions == null) return 0; return gameMissions.Length; }
		}

		protected bool IsValidIndex( int nIndex )
		{
			if( gameMissions.Length <= nIndex ){
				UnityEngine.Debug.LogWarning("invalid index");
				return false;
			}
			
			return true;
		}
		public int dqv { get { return MaxCount; } }
		public int awy(int index) { return missionSeq(index); }
		public int ࡖ(int index) { return missionNo(index); }
		public int ࡁ(int index) { return targetValue(index); }
	}
}
