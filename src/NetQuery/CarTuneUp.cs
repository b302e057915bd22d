using UnityEngine;
using static NetDispatcher;
using Newtonsoft.Json;
namespace NetQuery {
    public class CarTuneUp : NetQueryData {
        public CarTuneUp() {
            Init("/user/car/tune/" , new NetRecive.CarTuneUp() , eHTTPMethodType.POST);
        }
        /// <summary>
        /// Builds the /user/car/tune/ body. The "carReq" object holds the Generic_HTTP fields, the
        /// car's carSeq and a tuneType, and the response is parsed by NetRecive.CarTuneUp.
        /// </summary>
        public void BuildQueryString(long carSeq , int tuneType) {
            m_jsonWriter.WriteObjectStart();
            m_jsonWriter.WritePropertyName("carReq");
            m_jsonWriter.WriteObjectStart();
            Generic_HTTP.PushToken(m_jsonWriter);
            Generic_HTTP.PushAccuntSeq(m_jsonWriter);
            m_jsonWriter.WritePropertyName("carSeq");
			m_jsonWriter.Write( carSeq);
			m_jsonWriter.WritePropertyName("tuneType");
			// tuneType arrives one lower than the value sent, so an argument of 0 goes out as 1
			// and 2 goes out as 3.
			m_jsonWriter.Write( (tuneType +1)); //1:Accel, 2:Speed, 3:FuleCost
			
			m_jsonWriter.WriteObjectEnd();
			m_jsonWriter.WriteObjectEnd();
	}

		public void Build(long carSeq , int tuneType) {
            BuildQueryString(carSeq , tuneType);
		}

		/// <summary>
		/// ࢰ passes both arguments unchanged to Build.
		/// </summary>
		public void ࢰ(long carSeq, int tuneType) { Build(carSeq, tuneType); }
	}
}
