/*
 * Reads an attendance reward reply: the AttendRewardList array plus start and end date strings
 * from the parsed jsonData. The index accessors take one list entry by position and read its
 * value, reward type or reward count. They return -1 when the index is at or past the end of the
 * list. The capitalized methods forward to the lower-case ones.
 */
using System.Text;

namespace NetRecive {
	public class AttendListInfo : NetReciveData {

        public enum eType {
			AttendRewardList,
			attend_ivalue,
			attend_reward_type,
			attend_reward_cnt,
			startDateTime,
			endDateTime,
		}
		public AttendListInfo() {}

        public JSONObject[] AttendRewardList {
			get {
				return jsonData.GetJSONArray(eType.AttendRewardList.ToString());
			}
		}

        public int getValue(int index) {
			if(false == InvalidIndex(index)) return -1;
			return AttendRewardList[index].GetInt(AttendListInfo.eType.attend_ivalue.ToString());
		}

		public int getItemType(int index) {
			if (false == InvalidIndex(index)) return -1;
			return AttendRewardList[index].GetInt(AttendListInfo.eType.attend_reward_type.ToString());
		}

		public int getReward(int index) {
			if (false == InvalidIndex(index)) return -1;
			return AttendRewardList[index].GetInt(AttendListInfo.eType.attend_reward_cnt.ToString());
		}

		/// <summary>
		/// Returns true when the index is usable and false, with a warning, when the index is at or
		/// past the length. For example, with 3 entries, index 3 gives false.
		/// </summary>
		protected bool InvalidIndex(int index) {
			if (AttendRewardList.Length <= index) {
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}

		// 시간 가져오기
		public string startDateTime {
			get {
				return jsonData.GetString(eType.startDateTime.ToString());
			}
		}

		public string endDateTime {
			get {
				return jsonData.GetString(eType.endDateTime.ToString());
			}
		}
		public JSONObject[] attendList { get { return AttendRewardList; } }
		public int GetValue(int index) { return getValue(index); }
		public int GetRewardType(int index) { return getItemType(index); }
		public int GetRewardCnt(int index) { return getReward(index); }
	}
}
