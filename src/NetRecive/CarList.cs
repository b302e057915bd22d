/*
 * Reads the car list reply. CarArray fetches the "cars" array from jsonData on each access, and
 * every per-car reader checks the index with IsSafeIndex before reading one key from that entry.
 * carNo and the three level fields come back one lower than stored. The members at the end are
 * alternate names.
 */
using UnityEngine;

namespace NetRecive {

    public class CarList : NetReciveData {

        /// <summary>
        /// Member names double as JSON keys via ToString: cars names the array, and the rest name
        /// fields inside each car object.
        /// </summary>
        public enum eType {
            cars,
			carSeq,
            carNo,
            carClass,
            carAccel,
            carSpeed,
            carFuleCost,
            isSelected,
			Count
        };

        public CarList() {
           
        }

		 
        public JSONObject[] CarArray {
            get{return jsonData.GetJSONArray(eType.cars.ToString());}
        }

        public int Count {
			get {
				if (CarArray == null)
					return 0;
				
				return CarArray.Length;
			}
        }

        public long carSeq(int index) {
            if (!IsSafeIndex(index))
                return 0;

            return CarArray[index].GetLong(eType.carSeq.ToString());
        }
        public int carNo(int index ) {
			if (!IsSafeIndex(index))
				return 0;

			// The stored number is lowered by one, so a car stored as carNo 3 reads as 2. A
			// rejected index returns 0.
			return CarArray[index].GetInt(eType.carNo.ToString())-1;

		}
		public string carClass(int index ) {
			if (!IsSafeIndex(index))
				return string.Empty;

            return CarArray[index].GetString(eType.carClass.ToString());
        }
        public int carAccel(int index) {
            if (!IsSafeIndex(index))
                return 0;

            // carAccel, carSpeed and carFuleCost get the same shift, so a stored level 1 reads as
            // 0.
            return CarArray[index].GetInt(eType.carAccel.ToString())-1;
        }
        public int carSpeed( int index ) {
			if (!IsSafeIndex(index))
				return 0;

            return CarArray[index].GetInt(eType.carSpeed.ToString())-1;
		}
		public int carFuleCost(int index) {
			if (!IsSafeIndex(index))
				return 0;

			return CarArray[index].GetInt(eType.carFuleCost.ToString())-1;
		}

        public bool carIsSelected(int index) {
            if (!IsSafeIndex(index))
                return false;

            return CarArray[index].GetBoolean(eType.isSelected.ToString());
        }

        /// <summary>
        /// Rejects indexes equal to or beyond CarArray.Length, logging a warning.
        /// </summary>
        protected bool IsSafeIndex(int index) {
            if (CarArray.Length <= index) {
                Debug.LogWarning("invelid index");
                return false;
            }
            return true;
        }
        /// <summary>
        /// GetCarIndex returns carNo, GetOilLevel returns carFuleCost and GetIsDefault returns
        /// carIsSelected.
        /// </summary>
        public int carCount { get { return Count; } }
        public int GetCarIndex(int index) { return carNo(index); }
        public string GetCarClass(int index) { return carClass(index); }
        public long GetCarSeq(int index) { return carSeq(index); }
        public int GetAccelLevel(int index) { return carAccel(index); }
        public int GetSpeedLevel(int index) { return carSpeed(index); }
        public int GetOilLevel(int index) { return carFuleCost(index); }
        public bool GetIsDefault(int index) { return carIsSelected(index); }
    }
}
