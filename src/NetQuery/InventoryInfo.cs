/*
 * Builds the POST request for the character inventory counts. The constructor sets the route and a
 * NetRecive.InventoryInfo receiver, and Build or SetRequestData writes a characterReq object with
 * just the Generic_HTTP fields.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class InventoryInfo : NetQueryData
	{
		public InventoryInfo()
		{
			SetPath("/user/character/inventory/info/", new NetRecive.InventoryInfo(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("characterReq");

			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build() {

			InventoryInfo temp = this;

			temp.BuildBody ();

		}
		public void SetRequestData() { Build(); }
	}
}
