/*
 * Builds the /service/inspection/check/ request. Its body is an empty JSON object, and
 * NetRecive.CheckService parses the reply. SendQuery and Build both lead to BuildQueryString.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    //서버 점검 상태 체크

    public class CheckService : NetQueryData {

        public CheckService() {
			Init("/service/inspection/check/" , new NetRecive.CheckService() , eHTTPMethodType.POST);
		}

        public void BuildQueryString( ) {
			m_jsonWriter.WriteObjectStart();
			m_jsonWriter.WriteObjectEnd();
		}

		public void Build( ) {
            BuildQueryString();
		}

		public void SendQuery() { Build(); }
	}
}
