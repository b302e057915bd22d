/*
 * Reads a tire check reply. tireCnt and remainTime come from the nested result object, and
 * tireCount and tireRemainRecoveryTime are aliases for them.
 */
using UnityEngine;

namespace NetRecive
{
	public class CheckTire : NetReciveData
	{
		public enum eType{
			result,
			tireCnt,
			remainTime,
			Count,
		}
		public CheckTire () {}
		public JSONObject result{				get{ return jsonData.GetJSONObject (eType.result.ToString ());}					}
		/// <summary>
		/// result is looked up again on each access; when it is null, both counts read as 0.
		/// </summary>
		public int tireCnt{				get{ 												if (result != null){return result.GetInt (eType.tireCnt.ToString ());}return 0;}					}
		public int remainTime{				get{ 												if (result != null){return result.GetInt (eType.remainTime.ToString ());}return 0;}					}
		public int tireCount { get { return tireCnt; } }
		public int tireRemainRecoveryTime { get { return remainTime; } }
	}
}
