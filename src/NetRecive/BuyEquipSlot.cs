/*
 * Reads the slot purchase reply, which exposes only the remaining trophy count, as an int, also
 * under the alias m_trophy.
 */
namespace NetRecive {
	public class BuyEquipSlot : NetReciveData {

		public enum eType {
			remainTrophyCnt,  
			MaxCount
		}

		public BuyEquipSlot() {
		}

		public int remainTrophyCnt {
			get {
				return jsonData.GetInt(eType.remainTrophyCnt.ToString());
			}
		}
		public int m_trophy { get { return remainTrophyCnt; } }
	}
}
