/*
 * Builds the random character purchase POST body: shopReq with the token, the account sequence and
 * a retry flag. The drawn character comes back in NetRecive.BuyRandomDriver; nothing here chooses
 * it.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyRandomDriver : NetQueryData {

		public BuyRandomDriver() {
			Init("/shop/character/random/buy/", new NetRecive.BuyRandomDriver(), eHTTPMethodType.POST);
		}

		public void Build(bool isRetry) {

			writer.WriteObjectStart();

			writer.WritePropertyName("shopReq");
			{
				writer.WriteObjectStart();

				// push base data
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("retry");
				writer.Write(isRetry);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void SetRetry(bool isRetry) { Build(isRetry); }
	}
}
