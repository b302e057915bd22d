/*
 * Builds the POST request that asks for the player's ranking group. The constructor binds the
 * route and a NetRecive.GlobalRankingList receiver, and Build (or SetParam or Init) writes the
 * JSON body into the inherited jsonwriter from the shared GlobalRankingDataBase common data.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class GlobalRankingList : NetQueryData
	{
		public GlobalRankingList()
		{
			SetPath("/ladder/get/myGroup/", new NetRecive.GlobalRankingList(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			GlobalRankingCommonData common = GlobalRankingDataBase.instance.GetCommonData();

			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("ladderReq");
			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WritePropertyName("channelCd");
			jsonwriter.Write("003");
			jsonwriter.WritePropertyName("ladderClassNo");
			// Sends the enum's int value plus one, so class type 0 goes out as 1 and class type 2
			// as 3.
			jsonwriter.Write((int)common.m_eClassType + 1);
			jsonwriter.WritePropertyName("ladderGroupNo");
			jsonwriter.Write(common.m_GroupNum);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build() {

			GlobalRankingList temp = this;

			temp.BuildBody ();
		}




		public void SetParam() { Build(); }
		public void Init() { Build(); }
	}
}
