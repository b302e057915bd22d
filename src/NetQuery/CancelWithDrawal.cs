/*
 * Builds the body for /user/auth/cancelwithdrawal/. The body is an outer object whose
 * "withdrawalReq" object holds only what Generic_HTTP.PushToken and PushAccuntSeq write. It takes
 * no arguments of its own. CancelWithDrawalQuery and Build both end in BuildQueryString, so either
 * entry point produces the same body.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
using MovementEffects;
//회원 탈퇴 취소
namespace NetQuery {
    public class CancelWithDrawal : NetQueryData {

        public CancelWithDrawal() {

			Init("/user/auth/cancelwithdrawal/" , new NetRecive.CancelWithDrawal() , eHTTPMethodType.POST);
		}

        public void BuildQueryString( ) {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("withdrawalReq");
            m_jsonWriter.WriteObjectStart();
            Generic_HTTP.PushToken(m_jsonWriter);
            Generic_HTTP.PushAccuntSeq(m_jsonWriter);
            m_jsonWriter.WriteObjectEnd();
            m_jsonWriter.WriteObjectEnd();
        }

        public void Build( ) {
            BuildQueryString();
        }

        public void CancelWithDrawalQuery() { Build(); }
    }

    
}
