/*
 * Builds the /shop/Character/Buy/CharacterRewardBuyInfo/ body: a "shopReq" object holding only the
 * Generic_HTTP fields. It takes no parameters, and the reply is read by
 * NetRecive.CharacterRewardBuyInfo.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class CharacterRewardBuyInfo : NetQueryData {
        public CharacterRewardBuyInfo() {
            Init("/shop/Character/Buy/CharacterRewardBuyInfo/" , new NetRecive.CharacterRewardBuyInfo() , eHTTPMethodType.POST);
        }

        public void BuildQueryString() {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("shopReq");
            m_jsonWriter.WriteObjectStart();
			Generic_HTTP.PushToken(m_jsonWriter);
			Generic_HTTP.PushAccuntSeq(m_jsonWriter);
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
		}

		public void Build() {
            BuildQueryString();
		}

	}
}
