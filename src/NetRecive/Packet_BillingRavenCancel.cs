/*
 * The cancel reply defines no fields of its own to read.
 */
namespace NetRecive {
	public class Packet_BillingRavenCancel : NetReciveData {

		public enum eType {
			Count,
		}

		public Packet_BillingRavenCancel() {
		}
	}
}
