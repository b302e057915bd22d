/*
 * Exposes the transactionId string returned when a purchase is registered with the billing
 * endpoint.
 */
namespace NetRecive {
	public class Packet_BillingRavenRegist : NetReciveData {

		public enum eType {
			transactionId,
		}

		public Packet_BillingRavenRegist() {
		}

		public string transactionId {
			get { return jsonData.GetString(eType.transactionId.ToString()); }
		}
	}
}
