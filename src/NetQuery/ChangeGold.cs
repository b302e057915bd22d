/*
 * Builds the /shop/gold/exchange/ body: a "shopReq" object with the Generic_HTTP fields and an
 * exchangeNo. SetPacket and Build both pass the number through to BuildQueryString, and
 * NetRecive.ChangeGold reads the reply.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class ChangeGold : NetQueryData {
        public ChangeGold() {
            Init("/shop/gold/exchange/" , new NetRecive.ChangeGold() , eHTTPMethodType.POST);
        }

		public void BuildQueryString(int exchangeNo) {
			m_jsonWriter.WriteObjectStart();
			m_jsonWriter.WritePropertyName("shopReq");
			m_jsonWriter.WriteObjectStart();
			Generic_HTTP.PushToken(m_jsonWriter);
			Generic_HTTP.PushAccuntSeq(m_jsonWriter);
			m_jsonWriter.WritePropertyName("exchangeNo");
			// exchangeNo is written as given, with no offset.
			m_jsonWriter.Write( exchangeNo);
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
		}

		public void Build( int exchangeNo ) {
			BuildQueryString(exchangeNo);
		}

		public void SetPacket(int exchangeNo) { Build(exchangeNo); }
	}
}
