/*
 * Builds the car gacha POST body: shopReq with the token, the account sequence, a one-based carNo
 * and the retry flag as given.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyCarGotya : NetQueryData {

		public BuyCarGotya() {
			Init("/shop/car/gacha/", new NetRecive.BuyCarGotya(), eHTTPMethodType.POST);
		}

		public void Build(int nNo, bool bRetry) {


			writer.WriteObjectStart();

			writer.WritePropertyName("shopReq");
			{
				writer.WriteObjectStart();

				// push base data	
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("carNo");
				// Same one-based shift as the plain car purchase, so nNo 2 is sent as carNo 3.
				writer.Write(nNo + 1);

				writer.WritePropertyName("retry");
				writer.Write(bRetry);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void ࡈ(int nNo, bool bRetry) { Build(nNo, bRetry); }
	}
}
