/*
 * Builds the /shop/Character/Buy/CharacterRewardBuy/ body. The "shopReq" object carries the
 * Generic_HTTP fields and two driver numbers, sellDriverNo and buyDriverNo, and Build forwards
 * both arguments in that order.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery { 
	public class CharacterRewardBuy : NetQueryData {
        public CharacterRewardBuy() {
            Init("/shop/Character/Buy/CharacterRewardBuy/" , new NetRecive.CharacterRewardBuy() , eHTTPMethodType.POST);
        }

		public void BuildQueryString(int sellNo , int buyNo) {
			m_jsonWriter.WriteObjectStart();
			m_jsonWriter.WritePropertyName("shopReq");
			m_jsonWriter.WriteObjectStart();
			Generic_HTTP.PushToken(m_jsonWriter);
			Generic_HTTP.PushAccuntSeq(m_jsonWriter);
			m_jsonWriter.WritePropertyName("sellDriverNo");
			// Both numbers go out one higher than passed, so sellNo 0 and buyNo 4 become 1 and 5.
			// NetRecive.CharacterRewardBuy subtracts 1 from characterNo on the way back.
			m_jsonWriter.Write( sellNo+1);
			m_jsonWriter.WritePropertyName("buyDriverNo");
			m_jsonWriter.Write( buyNo+1);
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
		}

		public void Build(int sellNo, int buyNo) {
			BuildQueryString(sellNo, buyNo);
		}


	}
}
