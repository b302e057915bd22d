/*
 * Builds the /shop/tire/exchange/ body. It uses the same "shopReq" layout and exchangeNo field as
 * NetQuery.ChangeGold, but the endpoint differs and the reply is parsed by NetRecive.ChangeTire.
 * SetPacket and Build only forward the number.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class ChangeTire : NetQueryData {
        public ChangeTire() {
            Init("/shop/tire/exchange/", new NetRecive.ChangeTire(), eHTTPMethodType.POST);
        }

        public void BuildQueryString(int exchangeNo) {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("shopReq");
            m_jsonWriter.WriteObjectStart();
            Generic_HTTP.PushToken(m_jsonWriter);
            Generic_HTTP.PushAccuntSeq(m_jsonWriter);
            m_jsonWriter.WritePropertyName("exchangeNo");
            // The value is written unchanged, so the caller must pass the number the server
            // expects directly.
            m_jsonWriter.Write(exchangeNo);
            m_jsonWriter.WriteObjectEnd();
            m_jsonWriter.WriteObjectEnd();
        }

        public void Build(int exchangeNo) {
            BuildQueryString(exchangeNo);
        }

        public void SetPacket(int exchangeNo) { Build(exchangeNo); }
    }
}
