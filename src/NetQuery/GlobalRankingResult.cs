/*
 * Builds the POST request for the ladder reward. The constructor sets the route and a
 * NetRecive.GlobalRankingResult receiver, and Build writes a ladderReq object that carries only
 * the fields the Generic_HTTP helpers push.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class GlobalRankingResult : NetQueryData
	{
		public GlobalRankingResult()
		{
			SetPath("/ladder/reward/", new NetRecive.GlobalRankingResult(), NetDispatcher.eHTTPMethodType.POST);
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

			GlobalRankingResult temp = this;

			temp.BuildBody ();
		}
		public void SetParam() { Build(); }
	}
}
