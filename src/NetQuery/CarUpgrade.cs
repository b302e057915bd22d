/*
 * Builds the /user/car/upgrade/ body. It is a "carReq" object holding the Generic_HTTP fields
 * followed by carSeq, which is written as given with no offset. The reply is read by
 * NetRecive.CarUpgrade, and ࡺ and Build both reach BuildQueryString.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class CarUpgrade : NetQueryData {
        public CarUpgrade() {
            Init("/user/car/upgrade/" , new NetRecive.CarUpgrade() , eHTTPMethodType.POST);
        }
        
        public void BuildQueryString(long carSeq) {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("carReq");
            m_jsonWriter.WriteObjectStart();
            Generic_HTTP.PushToken(m_jsonWriter);
            Generic_HTTP.PushAccuntSeq(m_jsonWriter);
            m_jsonWriter.WritePropertyName("carSeq");
			m_jsonWriter.Write( carSeq);
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
		}
		
		public void Build(long carSeq) {
            BuildQueryString(carSeq);
		}

		public void ࡺ(long carSeq) { Build(carSeq); }
	}
}
