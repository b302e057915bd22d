/*
 * Builds a POST to "/friend/list" whose "friendReq" body holds only the auth token and account
 * sequence, read back by NetRecive.GameFriendList.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
	public class GameFriendList : NetQueryData
	{
		public GameFriendList()
			: base()
		{
			BuildURL("/friend/list", (NetReciveData)new NetRecive.GameFriendList(), NetDispatcher.eHTTPMethodType.POST);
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
		/// <summary>
		/// These three methods only call Build, and each call writes the body again.
		/// </summary>
		public void GameFriendListQuery() { Build(); }
		public void SetRequestData() { Build(); }
		public void Init() { Build(); }
	}
}
