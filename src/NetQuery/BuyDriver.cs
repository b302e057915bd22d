/*
 * Builds the character purchase POST body under shopReq, with the token and account sequence.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyDriver : NetQueryData {

		public BuyDriver() {
			Init("/shop/character/buy/", new NetRecive.BuyDriver(), eHTTPMethodType.POST);
		}

		public void Build(long characterNo) {
			writer.WriteObjectStart();

			writer.WritePropertyName("shopReq");
			{
				writer.WriteObjectStart();

				// push base data		
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("characterNo");
				// characterNo is a zero-based long here and is sent plus one, so 4 is written as
				// 5.
				writer.Write(characterNo + 1);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void SetDriverIndex(long characterNo) { Build(characterNo); }
	}
}
