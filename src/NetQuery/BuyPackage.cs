/*
 * Builds the package purchase POST body under shopReq. Unlike the car and driver queries,
 * packageNo is written exactly as passed, with no one-based shift, so callers must supply the
 * server's number.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyPackage : NetQueryData {

		public BuyPackage() {
			Init("/shop/package/buy/", new NetRecive.BuyPackage(), eHTTPMethodType.POST);
		}

		public void Build(int packageNo) {

			writer.WriteObjectStart();

			writer.WritePropertyName("shopReq");
			{
				writer.WriteObjectStart();

				// push base data	
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("packageNo");
				writer.Write(packageNo);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
	}
}
