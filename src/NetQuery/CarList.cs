/*
 * Builds the body for /user/car/list/. The body is a "carReq" object holding only the fields
 * Generic_HTTP writes, and the response is read by NetRecive.CarList. CarListQuery, SetNo and
 * Build all lead to the same BuildQueryString call.
 */
using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    //소유 차량 목록

    public class CarList : NetQueryData {
        public CarList() {
            Init("/user/car/list/" , new NetRecive.CarList() , eHTTPMethodType.POST);
        }

        public void BuildQueryString() {

            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("carReq");
            m_jsonWriter.WriteObjectStart();
            Generic_HTTP.PushToken(m_jsonWriter);
            Generic_HTTP.PushAccuntSeq(m_jsonWriter);
            m_jsonWriter.WriteObjectEnd();
            m_jsonWriter.WriteObjectEnd();
        }

        public void Build() {
            BuildQueryString();
        }

        public void CarListQuery() { Build(); }
        /// <summary>
        /// SetNo takes no number and, like CarListQuery, only runs Build.
        /// </summary>
        public void SetNo() { Build(); }
    }
}
