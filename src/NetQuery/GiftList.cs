/*
 * Builds a POST to "/tire/present/list/" whose "tireReq" body holds the auth token and account
 * sequence, read by NetRecive.GiftList.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
	public class GiftList : NetQueryData
	{
		public GiftList()
			: base()
		{
			BuildURL("/tire/present/list/", (NetReciveData)new NetRecive.GiftList(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build()
		{
			m_Writer.WriteObjectStart();
			m_Writer.WritePropertyName("tireReq");
			{
				m_Writer.WriteObjectStart();

				//リクエストに含める認証キー
				Generic_HTTP.PushToken(m_Writer);

				//リクエストに含める　アカウントキー
				Generic_HTTP.PushAccuntSeq(m_Writer);

				m_Writer.WriteObjectEnd();
			}
			m_Writer.WriteObjectEnd();
		}
		/// <summary>
		/// SetNo and ban only call Build; neither adds any field.
		/// </summary>
		public void SetNo() { Build(); }
		public void ban() { Build(); }
	}
}
