/*
 * Builds the POST body that asks for the remaining billing transactions of one store type. Its
 * wrapper key is purchasesReq, plural, unlike the purchaseReq of the other billing queries, so it
 * must stay exactly as the server expects.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class Packet_BillingRavenRemainTransaction : NetQueryData {

		public Packet_BillingRavenRemainTransaction() {
			Init("/shop/billing/raven/remain/transaction/", new NetRecive.Packet_BillingRavenRemainTransaction(), eHTTPMethodType.POST);
		}

		public void Build(string sotreType) {
			writer.WriteObjectStart();

			writer.WritePropertyName("purchasesReq");
			{
				writer.WriteObjectStart();

				// push base data
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("storeType");
				writer.Write(sotreType);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void Packet_BillingRavenRemainTransactionQuery(string sotreType) { Build(sotreType); }
	}
}
