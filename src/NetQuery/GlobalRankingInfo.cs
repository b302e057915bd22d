/*
 * Builds a POST to "/ladder/reward/resource/get/" whose "ladderReq" body holds only the auth token
 * and account sequence, read by NetRecive.GlobalRankingInfo.
 */
using NetRecive;

namespace NetQuery
{
	public class GlobalRankingInfo : NetQueryData
	{
		public GlobalRankingInfo()
			: base()
		{
			//ネットワークストラクチャー辞書の作成
			BuildURL("/ladder/reward/resource/get/", (NetReciveData)new NetRecive.GlobalRankingInfo(), NetDispatcher.eHTTPMethodType.POST);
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
		/// SetParam only calls Build.
		/// </summary>
		public void SetParam() { Build(); }
	}
}
