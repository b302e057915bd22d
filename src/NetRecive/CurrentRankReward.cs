/*
 * Parses the expected current-ranking reward reply: two top-level quantities plus two arrays of
 * reward entries, rankRewardInfo and winRewardInfo. Each indexed getter checks the index against
 * its matching array before reading an entry, and returns string.Empty or -1 when the index is too
 * large. The Get*, rw and fr members are aliases over these getters, and rwType and frRange expose
 * the arrays themselves.
 */
using UnityEngine;

namespace NetRecive
{
	public class CurrentRankReward : NetReciveData
	{
		public enum eType{
			rankRewardQty,
			winFriendsRewardQty,
			rankRewardInfo,
			rewardType,
			rewardQty,
			maxGoalValue,
			winRewardInfo,
			minGoalValue,
		}
		public CurrentRankReward() {}
		public int rankRewardQty{ get{ return jsonData.GetInt (eType.rankRewardQty.ToString ()); } }
		public int winFriendsRewardQty{ get{ return jsonData.GetInt (eType.winFriendsRewardQty.ToString ()); } }
		
		public JSONObject[] rankRewardInfo{ get{ return jsonData.GetJSONArray (eType.rankRewardInfo.ToString ()); } }
		public JSONObject[] winRewardInfo{ get{ return jsonData.GetJSONArray (eType.winRewardInfo.ToString ()); } }
		/// <summary>
		/// Returns true when _iIndex is below the rankRewardInfo length and otherwise logs a
		/// warning. With three entries, index 3 fails and the caller returns its fallback value.
		/// </summary>
		protected bool __IsValidNumber(int _iIndex)
		{
			if(rankRewardInfo.Length <= _iIndex) {
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			}
			return true;
			
		}
		/// <summary>
		/// Performs the same check against winRewardInfo and is used by every __win_ getter.
		/// </summary>
		protected bool __IsValidWinNumber(int _iIndex)
		{
			if(winRewardInfo.Length <= _iIndex) {
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			}
			return true;
			
		}
		/// <summary>
		/// rewardType, rewardQty and maxGoalValue are shared key names, read here from
		/// rankRewardInfo entries and in the __win_ getters from winRewardInfo entries.
		/// </summary>
		public string __rewardType(int _iIndex){ 
			if(__IsValidNumber(_iIndex) == false) { return string.Empty; }
			return rankRewardInfo[_iIndex].GetString(eType.rewardType.ToString()); }
		
		public int __rewardQty(int _iIndex){ 
			if(__IsValidNumber(_iIndex) == false) { return -1; }
			return rankRewardInfo[_iIndex].GetInt(eType.rewardQty.ToString()); }
		public int __maxGoalValue(int _iIndex){ 
			if(__IsValidNumber(_iIndex) == false) { return -1; }
			return rankRewardInfo[_iIndex].GetInt(eType.maxGoalValue.ToString()); }
		
		public string __win_rewardType(int _iIndex){ 
			if(__IsValidWinNumber(_iIndex) == false) { return string.Empty; }
			return winRewardInfo[_iIndex].GetString(eType.rewardType.ToString()); }
		
		public int __win_rewardQty(int _iIndex){ 
			if(__IsValidWinNumber(_iIndex) == false) { return -1; }
			return winRewardInfo[_iIndex].GetInt(eType.rewardQty.ToString()); }
		/// <summary>
		/// Win entries carry a goal range of minGoalValue and maxGoalValue, exposed as
		/// GetFrMinRange and GetFrMaxRange; -1 is also what an out-of-range index returns.
		/// </summary>
		public int __win_minGoalValue(int _iIndex){ 
			if(__IsValidWinNumber(_iIndex) == false) { return -1; }
			return winRewardInfo[_iIndex].GetInt(eType.minGoalValue.ToString()); }
		public int __win_maxGoalValue(int _iIndex){ 
			if(__IsValidWinNumber(_iIndex) == false) { return -1; }
			return winRewardInfo[_iIndex].GetInt(eType.maxGoalValue.ToString()); }

		public string rewardType(int _iIndex){return __rewardType(_iIndex);}		
		public string win_rewardType(int _iIndex){return __win_rewardType(_iIndex);}
		/// <summary>
		/// rwType and frRange return the raw arrays, which are re-read from jsonData on each
		/// access.
		/// </summary>
		public JSONObject[] rwType { get { return rankRewardInfo; } }
		public string GetRwType(int _iIndex) { return __rewardType(_iIndex); }
		public int GetRwQty(int _iIndex) { return __rewardQty(_iIndex); }
		public int GetMaxGoalValue(int _iIndex) { return __maxGoalValue(_iIndex); }
		public JSONObject[] frRange { get { return winRewardInfo; } }
		public string GetFrType(int _iIndex) { return __win_rewardType(_iIndex); }
		public int GetFrQty(int _iIndex) { return __win_rewardQty(_iIndex); }
		public int GetFrMinRange(int _iIndex) { return __win_minGoalValue(_iIndex); }
		public int GetFrMaxRange(int _iIndex) { return __win_maxGoalValue(_iIndex); }
	}
}
