/*
 * Builds the POST body that cancels a billing transaction: purchaseReq with the token, the account
 * sequence, the nonce as a long and a store type string. Here the caller supplies the store type,
 * while the confirm and register queries write a fixed one.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class Packet_BillingRavenCancel : NetQueryData {

		public Packet_BillingRavenCancel() {
			Init("/shop/billing/raven/cancel/", new NetRecive.Packet_BillingRavenCancel(), eHTTPMethodType.POST);
		}

		public void Build(long nonce, string sotreType) {

			writer.WriteObjectStart();

			writer.WritePropertyName("purchaseReq");
			{
				writer.WriteObjectStart();

				// push base data
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("nonce");
				writer.Write(nonce);

				writer.WritePropertyName("storeType");
				writer.Write(sotreType);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void SetCancel(long nonce, string sotreType) { Build(nonce, sotreType); }
	}
}
