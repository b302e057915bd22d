/*
 * Reads the package purchase reply: package type, remaining gold and trophy counts as longs, and a
 * missions int array. The aliases rename these fields, e.g. eventProduct is the package type.
 */
namespace NetRecive {
	public class BuyPackage : NetReciveData {

		public enum eType {
			packageType,
			remainGoldAmt,
			remainTrophyCnt,
			missions,
			MaxCount
		}

		public BuyPackage() {
		}

		public int packageType {
			get {
				return jsonData.GetInt(eType.packageType.ToString());
			}
		}

		public long remainGoldAmt {
			get {
				return jsonData.GetLong(eType.remainGoldAmt.ToString());
			}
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
		/// Zero when missions is absent, otherwise the array length.
		/// </summary>
		public int missionCount {
			get {
				if (missions == null) {
					return 0;
				}
				return missions.Length;
			}
		}
		public int eventProduct { get { return packageType; } }
		public long eventCash { get { return remainGoldAmt; } }
		public long cashA_Trophy { get { return remainTrophyCnt; } }
	}
}
