/*
 * Exposes the remaining-transactions reply as the result array of JSON objects.
 */
namespace NetRecive {
	public class Packet_BillingRavenRemainTransaction : NetReciveData {

		public enum eType {
			result, 
			Count
		}

		public Packet_BillingRavenRemainTransaction() {
		}

		public JSONObject[] result {
			get {
                return jsonData.GetJSONArray(eType.result.ToString());
			}
		}

        /// <summary>
        /// Returns false with a warning when the index is at or past the result length, true
        /// otherwise.
        /// </summary>
        protected bool InvalidIndex(int index) {
			if (result.Length <= index) {
				UnityEngine.Debug.LogWarning("invelid index"); 
				return false;
			} 
			return true;
		}

    }
}
