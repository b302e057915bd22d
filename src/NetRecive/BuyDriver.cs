/*
 * Reads the character purchase reply: the remaining trophy count and a missions int array. The
 * aliases messageCount and messages return the mission count and array under other names.
 */
namespace NetRecive {
	public class BuyDriver : NetReciveData {

		public enum eType {
			missions,
			remainTrophyCnt,
			Count,
		}

		public BuyDriver() {
		}

		public long remainTrophyCnt {
			get {
				return jsonData.GetLong(eType.remainTrophyCnt.ToString());
			}
		}

		public int[] missions {
			get { return jsonData.GetIntArray(eType.missions.ToString()); }
		}
		/// <summary>
		/// A missing missions array counts as zero.
		/// </summary>
		public int missionCount {
			get {
				if (missions == null) {
					return 0;
				}
				return missions.Length;
			}
		}
		public int messageCount { get { return missionCount; } }
		public int[] messages { get { return missions; } }
		public long trophy { get { return remainTrophyCnt; } }
	}
}
