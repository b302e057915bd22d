/*
 * Builds the car purchase POST body under shopReq, with the token and account sequence.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyCar : NetQueryData {

		public BuyCar() {
			Init("/shop/car/buy/", new NetRecive.BuyCar(), eHTTPMethodType.POST);
		}

		public void Build(int nNo) {

			writer.WriteObjectStart();

			writer.WritePropertyName("shopReq");
			{
				writer.WriteObjectStart();

				// push base data	
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("carNo");
				// The car index is zero-based here and is sent one-based, so nNo 0 becomes carNo
				// 1.
				writer.Write(nNo + 1);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void ࢩ(int nNo) { Build(nNo); }
	}
}
