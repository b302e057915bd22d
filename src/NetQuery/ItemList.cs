/*
 * Builds the POST request for the shop item list. ItemListQuery, OnQuery and reqItemList are three
 * names for Build, which writes a shopReq object with only the Generic_HTTP fields.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class ItemList : NetQueryData
	{
		public ItemList()
		{
			SetPath("/shop/item/list/", new NetRecive.ItemList(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("shopReq");

			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build() {

			ItemList temp = this;

			temp.BuildBody ();

		}
		public void ItemListQuery() { Build(); }
		public void OnQuery() { Build(); }
		public void reqItemList() { Build(); }
	}
}
