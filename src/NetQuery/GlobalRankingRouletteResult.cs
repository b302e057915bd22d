/*
 * Builds the POST request that fetches a roulette result. Unlike the parameterless queries,
 * SetParam, Build and BuildBody take the roulette type and channel id and pass them straight
 * through to the body. The constructor only sets the route and the
 * NetRecive.GlobalRankingRouletteResult receiver.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class GlobalRankingRouletteResult : NetQueryData
	{
		public GlobalRankingRouletteResult()
		{
			SetPath("/ladder/roulette/result/get/", new NetRecive.GlobalRankingRouletteResult(), NetDispatcher.eHTTPMethodType.POST);
		}

		/// <summary>
		/// Body is {"ladderResultReq":{token, account seq, channelCd "003", channelId,
		/// rouletteType}}. The server counts roulette types from 1, eRouletteType from 0.
		/// </summary>
		public void BuildBody(int rouletteType, string channelId)
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("ladderResultReq");
			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WritePropertyName("channelCd");
			jsonwriter.Write("003");
			jsonwriter.WritePropertyName("channelId");
			jsonwriter.Write(channelId);
			jsonwriter.WritePropertyName("rouletteType");
			jsonwriter.Write(rouletteType + 1);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build(int rouletteType, string channelId) {

			GlobalRankingRouletteResult temp = this;

			temp.BuildBody (rouletteType, channelId);
		}
		/// <summary>
		/// Same as Build. Callers pass the zero-based type here, because BuildBody adds the one.
		/// </summary>
		public void SetParam(int rouletteType, string channelId) { Build(rouletteType, channelId); }
	}
}
