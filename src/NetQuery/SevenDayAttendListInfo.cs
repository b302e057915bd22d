/*
 * Requests the seven-day attendance reward table and reads it back. Build sends an attendReq with
 * the token and the account sequence. The reply holds an awardListInfo array and top-level
 * startDate and endDate strings. Each entry's day value, reward type, reward count and item number
 * are read by index after IsCheckArrayIndex accepts the index. The members from startDateTime down
 * return these same values under other names.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SevenDayAttendListInfo : NetQueryData
	{
		public SevenDayAttendListInfo()
	    {
            OnSetUp("/event/attend/awardListInfo/", new NetRecive.SevenDayAttendListInfo(), eHTTPMethodType.POST);
	    }
	
		public void Build()
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("attendReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
		
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SevenDayAttendListInfoQuery() { Build(); }
	}
}

namespace NetRecive
{
	public class SevenDayAttendListInfo : NetReciveData
	{
		public SevenDayAttendListInfo()
	    {
	    }
	
		/// <summary>
		/// Names become JSON keys through ToString, except that reward_type reads the rewardType
		/// key; this enum has no trailing count member.
		/// </summary>
		public enum eType
		{
			awardListInfo,
			attend_ivalue,
			attend_reward_cnt,
			itemNo,
			startDate,
			endDate,
			rewardType,
		}

		/// <summary>
		/// Fails for any index at or past the array length. With seven entries, index 7 logs a
		/// warning, and the readers then return -1 or an empty string.
		/// </summary>
		protected bool IsCheckArrayIndex( int _index)
		{
			if (awardListInfo.Length <= _index)
			{
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}

		public JSONObject[] awardListInfo
		{
			get { return jsonData.GetJSONArray(eType.awardListInfo.ToString()); }
		}

		public int attend_ivalue( int _index)
		{
			if (!IsCheckArrayIndex(_index))
				return -1;
			return awardListInfo[_index].GetInt( eType.attend_ivalue.ToString());
		}

		public string reward_type( int _index)
		{
			if (!IsCheckArrayIndex(_index))
				return string.Empty;
			return awardListInfo[_index].GetString( eType.rewardType.ToString());
		}

		public int attend_reward_cnt( int _index)
		{
			if (!IsCheckArrayIndex(_index))
				return -1;
			return awardListInfo[_index].GetInt( eType.attend_reward_cnt.ToString());
		}

		public int itemNo( int _index)
		{
			if (!IsCheckArrayIndex(_index))
				return -1;
			return awardListInfo[_index].GetInt( eType.itemNo.ToString());
		}

		public string startDate {get { return jsonData.GetString(eType.startDate.ToString()); }}
		public string endDate {get { return jsonData.GetString(eType.endDate.ToString()); }}
		public string startDateTime { get { return startDate; } }
		public string endDateTime { get { return endDate; } }
		public JSONObject[] attendList { get { return awardListInfo; } }
		public int GetDay(int _index) { return attend_ivalue(_index); }
		public string GetRewardType(int _index) { return reward_type(_index); }
		public int GetRewardCount(int _index) { return attend_reward_cnt(_index); }
		public int GetItemNo(int _index) { return itemNo(_index); }
	}
}
