/*
 * Builds the /shop/Character/Buy/CharacterRewardSellInfo/ body. It is a "shopReq" object holding
 * only the Generic_HTTP token and account fields, with no parameters. The reply is read by
 * NetRecive.CharacterRewardSellInfo.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class CharacterRewardSellInfo : NetQueryData {
        public CharacterRewardSellInfo() {
            Init("/shop/Character/Buy/CharacterRewardSellInfo/" , new NetRecive.CharacterRewardSellInfo() , eHTTPMethodType.POST);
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
