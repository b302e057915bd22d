/*
 * Builds the /event/Award/AwardRecordInfo/ body. The "eventReq" object carries only what
 * PushAccuntSeq writes, with no PushToken call, and the reply goes to NetRecive.ChaChaAwardResult.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class ChaChaAwardResult : NetQueryData {
        public ChaChaAwardResult() {
            Init("/event/Award/AwardRecordInfo/" , new NetRecive.ChaChaAwardResult() , eHTTPMethodType.POST);
        }

        public void BuildQueryString() {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("eventReq");
            m_jsonWriter.WriteObjectStart();
			Generic_HTTP.PushAccuntSeq(m_jsonWriter);
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
		}

		public void Build() {
            BuildQueryString();
		}

	}
}
