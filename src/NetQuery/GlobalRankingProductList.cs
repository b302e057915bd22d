/*
 * Builds the POST request for the roulette winner list. The constructor sets the route and a
 * NetRecive.GlobalRankingProductList receiver, and Build writes a body wrapped in a ladderAgreeReq
 * object that holds only the Generic_HTTP fields.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class GlobalRankingProductList : NetQueryData
	{
		public GlobalRankingProductList()
		{
			SetPath("/ladder/roulette/winner/info/", new NetRecive.GlobalRankingProductList(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("ladderAgreeReq");
			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build() {

			GlobalRankingProductList temp = this;

			temp.BuildBody ();
		}

		public void SetParam() { Build(); }
	}
}
