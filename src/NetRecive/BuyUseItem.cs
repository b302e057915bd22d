/*
 * Reads the buy-and-use reply. Its only field is the int array under "missions". missionCount
 * reports the array's length, or 0 when the array is absent.
 */
using UnityEngine;

namespace NetRecive {

    public class BuyUseItem : NetReciveData {
       
        public enum eType {
			missions,
            Count
        };

        public BuyUseItem() {
           
        }

        public int[] missions {
            get { return jsonData.GetIntArray(eType.missions.ToString()); }
        }
        /// <summary>
        /// Checking for null first lets a loop bounded by missionCount run zero times instead of
        /// touching a missing array.
        /// </summary>
        public int missionCount {
            get {
                if (missions == null)
                    return 0;

                return missions.Length;
                
            }
        }


    }
}
