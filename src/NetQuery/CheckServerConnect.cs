/*
 * Builds the /setting/echo/ request. Its body is one empty JSON object with no token or account
 * fields, and it hands Init a NetRecive.CheckService parser. OnQuery, SetUserMarble and Set each
 * only call Build.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
using MovementEffects;
namespace NetQuery {
    public class CheckServerConnect : NetQueryData {

        public CheckServerConnect() {
			Init("/setting/echo/" , new NetRecive.CheckService() , eHTTPMethodType.POST);
		}

        public void BuildQueryString( ) {
			m_jsonWriter.WriteObjectStart();
			m_jsonWriter.WriteObjectEnd();
		}

		public void Build( ) {
            BuildQueryString();
		}

		public void OnQuery() { Build(); }
		public void SetUserMarble() { Build(); }
		public void Set() { Build(); }
	}
}
