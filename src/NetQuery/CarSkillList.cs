/*
 * Builds the body for /skill/get/list/. The body is a "skillReq" object carrying only the fields
 * Generic_HTTP.PushToken and PushAccuntSeq write. It takes no parameters and is parsed on return
 * by NetRecive.CarSkillList. CarSkillListQuery and Build both reach BuildQueryString.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    //차량별 스킬 정보

    public class CarSkillList : NetQueryData {
        public CarSkillList() {
            Init("/skill/get/list/" , new NetRecive.CarSkillList() , eHTTPMethodType.POST);
        }

        public void BuildQueryString() {

            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("skillReq");
            m_jsonWriter.WriteObjectStart();
            Generic_HTTP.PushToken(m_jsonWriter);
            Generic_HTTP.PushAccuntSeq(m_jsonWriter);
            m_jsonWriter.WriteObjectEnd();
            m_jsonWriter.WriteObjectEnd();
        }

        public void Build() {
            BuildQueryString();
        }

        public void CarSkillListQuery() { Build(); }
    }
}
