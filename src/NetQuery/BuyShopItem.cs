/*
 * Builds the season2 shop item purchase POST body under shopReq. The item code is sent unchanged,
 * along with the retry flag. OnQuery is a forwarding alias for Build with the same arguments.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyShopItem : NetQueryData {

		public BuyShopItem() {
			Init("/shop/item/buy/season2/", new NetRecive.BuyShopItem(), eHTTPMethodType.POST);
		}

		public void Build(int itemCode , bool isRetry) {
			writer.WriteObjectStart();

			writer.WritePropertyName("shopReq");
			{
				writer.WriteObjectStart();

				// push base data		
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("itemCode");
				writer.Write(itemCode);

				writer.WritePropertyName("retry");
				writer.Write(isRetry);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void OnQuery(int itemCode, bool isRetry) { Build(itemCode, isRetry); }
	}
}
