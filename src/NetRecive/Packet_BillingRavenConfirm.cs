/*
 * Exposes the confirm reply's results value as a single JSON object, not an array.
 */
namespace NetRecive {
	public class Packet_BillingRavenConfirm : NetReciveData {

		public enum eType {
				results,
		}

		public Packet_BillingRavenConfirm() {
		}

		public JSONObject results {
			get { return jsonData.GetJSONObject(eType.results.ToString()); }
		}
	}
}
