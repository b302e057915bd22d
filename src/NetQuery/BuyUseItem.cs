/*
 * Builds the POST body for /play/item/buyuse/. The body is an outer object holding "useItemReq".
 * That inner object holds whatever Generic_HTTP.PushToken and PushAccuntSeq write, then
 * "itemCode". Build only forwards its argument to BuildQueryString.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class BuyUseItem : NetQueryData {
        public BuyUseItem() {
            Init("/play/item/buyuse/" , new NetRecive.BuyUseItem() , eHTTPMethodType.POST);
        }
        public void BuildQueryString( long itemCode ) {
            // Each WriteObjectStart is closed by a WriteObjectEnd in reverse order, inner first,
            // so the outer object wraps the inner one.
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("useItemReq");
            m_jsonWriter.WriteObjectStart();
            Generic_HTTP.PushToken(m_jsonWriter);
            Generic_HTTP.PushAccuntSeq(m_jsonWriter);
            m_jsonWriter.WritePropertyName("itemCode");
            m_jsonWriter.Write(itemCode);
            m_jsonWriter.WriteObjectEnd();
            m_jsonWriter.WriteObjectEnd();
        }

        public void Build( long itemCode ) {
            BuildQueryString(itemCode);
        }

    }

    
}
