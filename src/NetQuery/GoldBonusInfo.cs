/*
 * Builds the POST request for gold exchange info, whose body is an empty JSON object, {}, with no
 * token or account fields.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class GoldBonusInfo : NetQueryData
	{
		public GoldBonusInfo()
		{
			SetPath("/shop/gold/exchange/info", new NetRecive.GoldBonusInfo(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WriteObjectEnd();
		}


		public void Build() {

			GoldBonusInfo temp = this;

			temp.BuildBody ();
		}
		public void SetPacket() { Build(); }
	}
}
