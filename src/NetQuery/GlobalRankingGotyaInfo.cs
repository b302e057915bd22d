/*
 * Builds a POST to "/ladder/roulette/resource/" with a "ladderReq" body of the auth token and
 * account sequence, read by NetRecive.GlobalRankingGotyaInfo.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
	public class GlobalRankingGotyaInfo : NetQueryData
	{
		public GlobalRankingGotyaInfo()
			: base()
		{
			NetRecive.GlobalRankingGotyaInfo reciveClass = new NetRecive.GlobalRankingGotyaInfo();
			// Clearing this flag sets the reader's isPrintPacketLog to false. It happens before
			// BuildURL registers the reader.
			reciveClass.isOutPutConsoleLog = false;

			BuildURL("/ladder/roulette/resource/", (NetReciveData)reciveClass, NetDispatcher.eHTTPMethodType.POST);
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
		public void SetParam() { Build(); }
	}
}
