/*
 * Reads the reply to the accept-all achievement reward request. Top-level values give the
 * remaining gold, trophy and tire counts and a burst-mission flag. Two arrays hold reward entries
 * and burst missions, and each indexed accessor reads one field from one element. Every indexed
 * accessor checks its index first and returns a fallback, -1 or an empty string, instead of
 * reading past the end.
 */
using UnityEngine;

namespace NetRecive {
	public class AchievementList_RewardAll : NetReciveData {
		/// <summary>
		/// Member names are read as JSON keys through ToString, so renaming one changes the key
		/// that is read. MaxCount is not used as a key.
		/// </summary>
		public enum eType
		{
			isNewBurstMission,
			remainGoldAmt,
			remainTrophyCnt,
			remainTireCnt,
			rewardList,
			rewardType,
			rewardItemNo,
			rewardQty,
			burstMissionList,
			cdnNo,
			missionNo,
			missionType,
			missionLevel,
			targetValue, 
			remainTime,
			
			MaxCount,
		}
			
		public AchievementList_RewardAll () : base ()
		{
		}
		
		public bool isNewBurstMission {
			get{
				return jsonData.GetBoolean(eType.isNewBurstMission.ToString());
			}
		}

		public long remainGoldAmt {
			get{
				return jsonData.GetLong(eType.remainGoldAmt.ToString());
			}
		}
		
		public int remainTireCnt {
			get{
				return jsonData.GetInt(eType.remainTireCnt.ToString());
			}
		}
		
		public long remainTrophyCnt {
			get{
				return jsonData.GetLong(eType.remainTrophyCnt.ToString());
			}
		}
		
		/// <summary>
		/// Each access calls GetJSONArray again. The indexed accessors call it once for the bounds
		/// check and again for the element.
		/// </summary>
		public JSONObject[] rewardList {
			get{
				return jsonData.GetJSONArray(eType.rewardList.ToString());
			}
		}
		
		/// <summary>
		/// Example: with three rewards, index 2 reads the third element's rewardType, while index 3
		/// fails the check and returns an empty string.
		/// </summary>
		public string rewardType(int index)
		{
			if(!TestReward(index)) return string.Empty;
			
			return rewardList [index].GetString(eType.rewardType.ToString());
		}
		
		public int rewardItemNo(int index)
		{
			if(!TestReward(index)) return -1;
			
			return rewardList [index].GetInt(eType.rewardItemNo.ToString());
		}
		
		public int rewardQty(int index)
		{	
			if(!TestReward(index)) return -1;
			
			return rewardList [index].GetInt(eType.rewardQty.ToString());
		}
		
		/// <summary>
		/// Returns 0 when the array is absent, so loops bounded by this count run zero times.
		/// </summary>
		public int rewardList_Count
		{
			get 
			{
				if(rewardList == null)
				{
					return 0;
				}
				return rewardList.Length;
			}
		}
		
		/// <summary>
		/// Rejects an index at or past Length and logs a warning. Each caller then returns its own
		/// fallback.
		/// </summary>
		protected bool TestReward(int argIndex)
		{
			if(rewardList.Length <= argIndex)
			{
				Debug.LogWarning("invelid rewardList index");
				return false;
			}
			return true;	
		}
		
		public JSONObject[] burstMissionList {
			get{
				return jsonData.GetJSONArray(eType.burstMissionList.ToString());
			}
		}
		
		/// <summary>
		/// Burst-mission fields come from the elements of burstMissionList. They return -1 on a
		/// rejected index, or an empty string for missionType.
		/// </summary>
		public int cdnNo(int index)
		{
			if(!TestBurstMission(index)) return -1;
			
			return burstMissionList [index].GetInt(eType.cdnNo.ToString());
		}
		
		public int missionNo(int index)
		{
			if(!TestBurstMission(index)) return -1;
			
			return burstMissionList [index].GetInt(eType.missionNo.ToString());
		}
		
		public string missionType(int index)
		{
			if(!TestBurstMission(index)) return string.Empty;
			
			return burstMissionList [index].GetString(eType.missionType.ToString());
		}
		
		public int missionLevel(int index)
		{
			if(!TestBurstMission(index)) return -1;
			
			return burstMissionList [index].GetInt(eType.missionLevel.ToString());
		}
		
		public int targetValue(int index)
		{
			if(!TestBurstMission(index)) return -1;
			
			return burstMissionList [index].GetInt(eType.targetValue.ToString());
		}
		
		public int remainTime(int index)
		{
			if(!TestBurstMission(index)) return -1;
			
			return burstMissionList [index].GetInt(eType.remainTime.ToString());
		}
		
		public int burstMissionList_Count
		{
			get 
			{
				if(burstMissionList == null)
				{
					return 0;
				}
				return burstMissionList.Length;
			}
		}
		
		protected bool TestBurstMission(int argIndex)
		{
			if(burstMissionList.Length <= argIndex)
			{
				Debug.LogWarning("invelid burstMissionList index");
				return false;
			}
			return true;	
		}
		/// <summary>
		/// The alternate names from here on forward unchanged to the accessors above, so they share
		/// those keys, bounds checks and fallbacks. For instance, missionName returns cdnNo.
		/// </summary>
		public int rewardListLength { get { return rewardList_Count; } }
		public int rewardCode(int index) { return rewardItemNo(index); }
		public int rewardQrt(int index) { return rewardQty(index); }
		public int nowTire { get { return remainTireCnt; } }
		public long nowGold { get { return remainGoldAmt; } }
		public long nowTrophy { get { return remainTrophyCnt; } }
		public int exceptedMissionListLength { get { return burstMissionList_Count; } }
		public int missionName(int index) { return cdnNo(index); }
		public int missionId(int index) { return missionNo(index); }
		public int offlinePlayTire(int index) { return missionLevel(index); }
		public int recent_playrace_cnt(int index) { return targetValue(index); }
		public int status_yn(int index) { return remainTime(index); }
	}
}
