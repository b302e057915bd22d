/*
 * Builds a POST to "/friend/recommend/list" whose "friendReq" body holds only the auth token and
 * account sequence, read by NetRecive.GameInviteList.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
	public class GameInviteList : NetQueryData
	{
		public GameInviteList()
			: base()
		{
			BuildURL("/friend/recommend/list", (NetReciveData)new NetRecive.GameInviteList(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build()
		{
			m_Writer.WriteObjectStart();
			m_Writer.WritePropertyName("friendReq");
			{
				m_Writer.WriteObjectStart();

				//인증키 추가
				Generic_HTTP.PushToken(m_Writer);

				//계정키 추가
				Generic_HTTP.PushAccuntSeq(m_Writer);

				m_Writer.WriteObjectEnd();
			}
			m_Writer.WriteObjectEnd();
		}
		public void SetRequestData() { Build(); }
	}
}
