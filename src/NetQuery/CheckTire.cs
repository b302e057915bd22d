/*
 * Builds the /user/tire/check/ body: a "tireCheckReq" object carrying only the fields Generic_HTTP
 * writes. The reply goes to NetRecive.CheckTire, and Set and Build both reach BuildQueryString.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class CheckTire : NetQueryData {
        public CheckTire() {
            Init("/user/tire/check/" , new NetRecive.CheckTire() , eHTTPMethodType.POST);
        }
        
        public void BuildQueryString() {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("tireCheckReq");
            m_jsonWriter.WriteObjectStart();
			Generic_HTTP.PushToken(m_jsonWriter);
			Generic_HTTP.PushAccuntSeq(m_jsonWriter);
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
		}
		
		public void Build() {
            BuildQueryString();
		}

		public void Set() { Build(); }
	}
}
