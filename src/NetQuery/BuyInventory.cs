/*
 * Builds the inventory expansion POST body: a characterReq object with only the token and account
 * sequence. SetRequestData just forwards to Build.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyInventory : NetQueryData {

		public BuyInventory() {
			Init("/user/character/inventory/buy/", new NetRecive.BuyInventory(), eHTTPMethodType.POST);
		}

		public void Build(){

			writer.WriteObjectStart();

			writer.WritePropertyName("characterReq");
			{
				writer.WriteObjectStart();

				// push base data
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq (writer);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}

			public void SetRequestData() { Build(); }
		}
}
