/*
 * Reads the event friend reply from its top-level fields: car number, car name, score, picture URL
 * and status, with eventStatus as an alias of status.
 */
using UnityEngine;

namespace NetRecive
{
	public class EventFriendInfo : NetReciveData
	{
		public enum eType
		{
			carNo,
			carName,
			score,
			pictureUrl,
			nickName,
			status,
			Count,
		}
		public EventFriendInfo() {
			// Sets the inherited isCheckNullJson flag to false, as DummyUserList also does.
			isCheckNullJson = false;
		}
		/// <summary>
		/// carNo is 1-based in the reply and returned 0-based, so 7 reads as 6.
		/// </summary>
		public int carNo{                get{                                                 return jsonData.GetInt (eType.carNo.ToString ()) - 1;                    }                }
		public string carName{                get{                                                 return jsonData.GetString (eType.carName.ToString ());                    }                }
		public int score{                get{                                                 return jsonData.GetInt (eType.score.ToString ());                    }                }
		public string pictureUrl{                get{                                                 return jsonData.GetString (eType.pictureUrl.ToString ());                    }                }
		public string status{                get{                                                 return jsonData.GetString (eType.status.ToString ());                    }                }
		public string eventStatus { get { return status; } }
	}
}
