/*
 * Builds the POST request for ladder reward resources. The constructor sets the route and an empty
 * NetRecive.GlobalRankingRoulletResource receiver, and Build writes a ladderReq object with only
 * the Generic_HTTP fields.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class GlobalRankingRoulletResource : NetQueryData
	{
		public GlobalRankingRoulletResource()
		{
			SetPath("/ladder/reward/resource/get/", new NetRecive.GlobalRankingRoulletResource(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("ladderReq");
			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}

		public void Build() {

			GlobalRankingRoulletResource temp = this;

			temp.BuildBody ();
		}
	}
}
