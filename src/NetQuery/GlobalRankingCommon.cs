/*
 * Builds a POST to "/ladder/get/myInfo/" whose "ladderReq" body carries only the auth token and
 * account sequence, read by NetRecive.GlobalRankingCommon.
 */
using NetRecive;

namespace NetQuery
{
	public class GlobalRankingCommon : NetQueryData
	{
		public GlobalRankingCommon()
			: base()
		{
			BuildURL("/ladder/get/myInfo/", (NetReciveData)new NetRecive.GlobalRankingCommon(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build()
		{
			m_Writer.WriteObjectStart();
			m_Writer.WritePropertyName("ladderReq");
			{
				m_Writer.WriteObjectStart();

				//Generic_HTTPのPushToken(認証キー)をリクエストに追加
				Generic_HTTP.PushToken(m_Writer);

				//Generic_HTTPのPushAccuntSeq(アカウントシーケンス)をリクエストに追加
				Generic_HTTP.PushAccuntSeq(m_Writer);

				m_Writer.WriteObjectEnd();
			}
			m_Writer.WriteObjectEnd();

		}
		/// <summary>
		/// SetParam and Init are aliases of Build. Calling both writes the body twice.
		/// </summary>
		public void SetParam() { Build(); }
		public void Init() { Build(); }
	}
}
