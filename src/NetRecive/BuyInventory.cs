/*
 * Reads the inventory purchase reply: inventory space count and remaining trophy count, both as
 * ints. The aliases count and inventorycount both return the space count, and gold returns the
 * trophy count widened to long.
 */
namespace NetRecive {
	public class BuyInventory : NetReciveData {

		public enum eType {
			invetorySpaceCnt,
			remainTrophyCnt,  
			MaxCount
		}

		public BuyInventory() {
		}
		// 트로피 인벤토리용
		public int invetorySpaceCnt {
			get {
				return jsonData.GetInt(eType.invetorySpaceCnt.ToString());
			}
		}

		public int remainTrophyCnt {
			get {
				return jsonData.GetInt(eType.remainTrophyCnt.ToString());
			}
		}
		public int count { get { return invetorySpaceCnt; } }
		public int inventorycount { get { return invetorySpaceCnt; } }
		public long gold { get { return remainTrophyCnt; } }
	}
}
