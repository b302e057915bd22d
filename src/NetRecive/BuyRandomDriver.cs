/*
 * Reads the random character purchase reply: the drawn character, the remaining gold and the gold
 * needed to buy again. The aliases return these under other names.
 */
namespace NetRecive {
	public class BuyRandomDriver : NetReciveData {

		public enum eType {
			characterNo,
			remainGoldAmt,
			rebuyGoldAmt,
			MaxCount
		}

		public BuyRandomDriver() {
		}

		/// <summary>
		/// The server number is one-based, so characterNo 1 becomes index 0. It is read as an int
		/// and returned widened to long.
		/// </summary>
		public long characterNo {
			get {
				return jsonData.GetInt(eType.characterNo.ToString()) - 1;
			}
		}

		public long remainGoldAmt {
			get {
				return jsonData.GetLong(eType.remainGoldAmt.ToString());
			}
		}

		public long rebuyGoldAmt {
			get {
				return jsonData.GetLong(eType.rebuyGoldAmt.ToString());
			}
		}
		public long driverIndex { get { return characterNo; } }
		public long driverServerIndex { get { return characterNo; } }
		public long gold { get { return remainGoldAmt; } }
		public long remainGold { get { return remainGoldAmt; } }
		public long nextBuyGold { get { return rebuyGoldAmt; } }
	}
}
