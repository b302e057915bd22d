/*
 * Reads the car gacha reply: remaining trophy count, the obtained car's sequence and class string,
 * an item number, a gold amount and the completed mission numbers. The aliases expose itemNo as
 * nextPresent and goldAmt as nextPresentGold.
 */
namespace NetRecive {
	public class BuyCarGotya : NetReciveData {

		public enum eType {
			missions,

			remainTrophyCnt,

			carSeq,
			carClass,
			itemNo,
			goldAmt,
			Count,
		}

		public BuyCarGotya() {
		}

		public long remainTrophyCnt {
			get { return jsonData.GetLong(eType.remainTrophyCnt.ToString()); }
		}

		public long carSeq {
			get { return jsonData.GetLong(eType.carSeq.ToString()); }
		}

		public string carClass {
			get { return jsonData.GetString(eType.carClass.ToString()); }
		}

		public int itemNo {
			get { return jsonData.GetInt(eType.itemNo.ToString()); }
		}

		public long goldAmt {
			get { return jsonData.GetLong(eType.goldAmt.ToString()); }
		}

		public int[] missions {
			get { return jsonData.GetIntArray(eType.missions.ToString()); }
		}

		/// <summary>
		/// Zero when the missions array is missing, otherwise its length.
		/// </summary>
		public int missionCount {
			get {
				if (missions == null) {
					return 0;
				}
				return missions.Length;
			}
		}
		public long ࡂ { get { return remainTrophyCnt; } }
		public int nextPresent { get { return itemNo; } }
		public long nextPresentGold { get { return goldAmt; } }
		public int completeMissionCount { get { return missionCount; } }
		public int[] completeMissions { get { return missions; } }
	}
}
