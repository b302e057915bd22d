/*
 * Builds the /event/Award/AwardRecordMyInfo/ body. The "eventReq" object holds the Generic_HTTP
 * fields plus the caller's type written as "recordNo". SetAwardType and Build both forward that
 * number unchanged.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class ChaChaRewardEvent : NetQueryData {
        public ChaChaRewardEvent() {
            Init("/event/Award/AwardRecordMyInfo/" , new NetRecive.ChaChaRewardEvent() , eHTTPMethodType.POST);
        }

        public void BuildQueryString(int type) {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("eventReq");
            m_jsonWriter.WriteObjectStart();
			Generic_HTTP.PushToken(m_jsonWriter);
			Generic_HTTP.PushAccuntSeq(m_jsonWriter);
			// Logging runs only when Glocalization.instance.spec.isDebugLog is true, and it has no
			// effect on the JSON written.
			if(Glocalization.instance.spec.isDebugLog)Debug.Log("****************************** recordNo : "+type);
			// recordNo is sent exactly as passed, without the +1 shift some other queries apply.
			m_jsonWriter.WritePropertyName("recordNo");		m_jsonWriter.Write(type);
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
		}

		public void Build(int type ) {
            BuildQueryString(type);
		}

		public void SetAwardType(int type) { Build(type); }
	}
}
