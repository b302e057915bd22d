/*
 * Reads the tire exchange reply: two top-level longs, the remaining tire count and the remaining
 * trophy count.
 */
using UnityEngine;

namespace NetRecive {
    public class ChangeTire : NetReciveData {
        public enum eType {
            remainTireCnt,
            remainTrophyCnt,
            Count
        };

        public ChangeTire() {
           
        }
        
        public long remainTireCnt {
            get { return jsonData.GetLong(eType.remainTireCnt.ToString()); }
        }
        public long remainTrophyCnt {
            get { return jsonData.GetLong(eType.remainTrophyCnt.ToString()); }
        }
        
        
        /// <summary>
        /// tireCount and trophySelectCar return remainTireCnt and remainTrophyCnt unchanged.
        /// </summary>
        public long tireCount { get { return remainTireCnt; } }
        public long trophySelectCar { get { return remainTrophyCnt; } }
    }
}
