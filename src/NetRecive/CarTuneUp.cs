/*
 * Reads the tune-up reply. Remaining gold and the three car levels are top-level keys. missions is
 * an int array whose length missionCount gives. Achievements is an array of objects read per index
 * once IsSafeIndex approves it. The short-named members at the end forward to these readers
 * unchanged.
 */
using UnityEngine;

namespace NetRecive {

    public class CarTuneUp : NetReciveData {


        
		
        /// <summary>
        /// Each member's ToString is the key read, so carAccel, carSpeed and carFuleCost must match
        /// the server names exactly.
        /// </summary>
        public enum eType {
			remainGoldAmt ,
			carAccel ,
			carSpeed,
            carFuleCost,
            missions,
			Achievements,
            missionType,
            cdnNo,
            missionSeq,
            targetValue,
			Count
        };

        public CarTuneUp() {
           
		}


		public long remainGoldAmt
		{
			get{return jsonData.GetLong(eType.remainGoldAmt.ToString());}
		}

		/// <summary>
		/// Levels come back one below the stored value, so a stored carAccel of 4 reads as 3.
		/// NetRecive.CarList lowers the same fields the same way.
		/// </summary>
		public int Accel {
			get{return jsonData.GetInt(eType.carAccel.ToString())-1;}
		}
		public int Speed {
            get{return jsonData.GetInt(eType.carSpeed.ToString())-1;}
		}
		public int FuleCost {
            get{return jsonData.GetInt(eType.carFuleCost.ToString())-1;}
        }
        public int[] missions {
            get{return jsonData.GetIntArray(eType.missions.ToString());}
        }

        /// <summary>
        /// Returns 0 when missions is absent, so a loop bounded by completeMissionCount skips a
        /// missing array.
        /// </summary>
        public int missionCount {
			get {
				if (missions == null)
					return 0;
				
				return missions.Length;
			}
        }

		public JSONObject[] Achievements {
			get{return jsonData.GetJSONArray(eType.Achievements.ToString());}
		}

        public string mission_type(int index) {
			if (!IsSafeIndex(index))
				return string.Empty;

            return Achievements[index].GetString(eType.missionType.ToString());
        }
        public int cdn_no(int index) {
			
			if (!IsSafeIndex(index))
				return -1;

            return Achievements[index].GetInt(eType.cdnNo.ToString());
        }

		public int mission_seq(int index) {
			if (!IsSafeIndex(index))
				return -1;

			return Achievements[index].GetInt(eType.missionSeq.ToString());
		}

		public int target_value(int index) {
			if (!IsSafeIndex(index))
				return -1;

			return Achievements[index].GetInt(eType.targetValue.ToString());
		}

		public int AchievementsCount {
			get {
				if (Achievements == null) {
					return 0;
				}
				return Achievements.Length;
			}
		}
		/// <summary>
		/// Rejects indexes at or past Achievements.Length with a warning. The callers then return
		/// string.Empty or -1.
		/// </summary>
		protected bool IsSafeIndex(int index) {
			if (Achievements.Length <= index) {
				Debug.LogWarning("invalid index");
				return false;
			}
			return true;
		}

		public string missionType(int index) {
			return mission_type(index);
		}
		/// <summary>
		/// From here down, each member returns one reader above without change; completeMissions
		/// and completeMissionCount wrap missions and missionCount.
		/// </summary>
		public long dsp { get { return remainGoldAmt; } }
		public int dsq { get { return Accel; } }
		public int ࢿ { get { return Speed; } }
		public int ࡊ { get { return FuleCost; } }
		public int dst { get { return AchievementsCount; } }
		public int ayi(int index) { return mission_seq(index); }
		public string ࢱ(int index) { return mission_type(index); }
		public int ࢄ(int index) { return cdn_no(index); }
		public int ࡄ(int index) { return target_value(index); }
		public int completeMissionCount { get { return missionCount; } }
		public int[] completeMissions { get { return missions; } }
	}
}
