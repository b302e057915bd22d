using UnityEngine;

namespace NetRecive {

    public class CheckService : NetReciveData {
        public enum eType {
            ClientFlag,   // 클라이언트 강제 종료 필요 여부 
			isCheckService, //true일 경우는 클라이언트 강제 종료 및 플레이스토어로 이동, false면 그냥 이동 
			startTime,// 점검 시작 시간 
			endTime,// 점검 종료 시간 
			MaxCount

		};
        
		
        
        public CheckService() {
           
		}
        /// <summary>
        /// Reads the "ClientFlag" key.
        /// </summary>
        public bool clientForce {
            get {
                return jsonData.GetBoolean(eType.ClientFlag.ToString());
            }
		}

		/// <summary>
		/// Reads the "isCheckService" key.
		/// </summary>
		public bool bCheckService {
			get {

                return jsonData.GetBoolean(eType.isCheckService.ToString());
			}
		}
		/// <summary>
		/// The start and end times are returned as the raw strings from the server, with no
		/// parsing.
		/// </summary>
		public string startTime {
			get{return jsonData.GetString(eType.startTime.ToString());}
		}
		public string endTime {
			get{return jsonData.GetString(eType.endTime.ToString());}
		}
		
		
        
        public bool isMaintenance { get { return bCheckService; } }
        public string durStartTime { get { return startTime; } }
        public string durEndTime { get { return endTime; } }
    }
}
