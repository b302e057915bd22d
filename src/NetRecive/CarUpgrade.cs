/*
 * Reads the car upgrade reply. skillNo, remainTrophyCnt and remainGoldAmt are top-level keys, and
 * missions is an int array counted by missionCount. Achievements is an array of objects read per
 * index through IsSafeIndex. The short-named members at the end rename these readers.
 */
using UnityEngine;

namespace NetRecive {

    public class CarUpgrade : NetReciveData {


        public enum eType {
			missions,
            remainGoldAmt,
            remainTrophyCnt,
            skillNo,
            Achievements,
            missionType,
            cdnNo,
            missionSeq,
            targetValue,
            MaxCount
        };

        public CarUpgrade() {
           
        }

		/// <summary>
		/// skillNo, remainTrophyCnt and remainGoldAmt are read with no offset, unlike the level
		/// fields NetRecive.CarTuneUp lowers by one.
		/// </summary>
		public int skillNo {
			get{return jsonData.GetInt(eType.skillNo.ToString());}
        }
        public int remainTrophyCnt {
            get { return jsonData.GetInt(eType.remainTrophyCnt.ToString()); }
        }
        public long remainGoldAmt {
            get{return jsonData.GetLong(eType.remainGoldAmt.ToString());}
		}

		public int[] missions {
            get{return jsonData.GetIntArray(eType.missions.ToString());}
        }

        /// <summary>
        /// A missing missions array gives 0, and completeMissionCount reports this same number.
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

        public string mission_type(int index ) {
            if ( ! IsSafeIndex(index))
                return string.Empty;

            return Achievements[index].GetString(eType.missionType.ToString());
        }
        public int cdn_no(int index) {
            
            if ( ! IsSafeIndex(index))
                return -1;

            return Achievements[index].GetInt(eType.cdnNo.ToString());
        }

        public int mission_seq( int index) {
            if ( ! IsSafeIndex(index))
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
		/// An index at or above Achievements.Length logs a warning and fails. With 2 entries, index
		/// 2 fails and each indexed reader returns its sentinel: string.Empty or -1.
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
		/// originSkill returns skillNo and completeMissions returns missions; the remaining short
		/// names each wrap one of remainGoldAmt, remainTrophyCnt, AchievementsCount or an indexed
		/// Achievements reader.
		/// </summary>
		public long dsv { get { return remainGoldAmt; } }
		public int ࢪ { get { return remainTrophyCnt; } }
		public int dsx { get { return AchievementsCount; } }
		public int ayk(int index) { return mission_seq(index); }
		public string ayj(int index) { return mission_type(index); }
		public int ࢰ(int index) { return cdn_no(index); }
		public int ayl(int index) { return target_value(index); }
		public int originSkill { get { return skillNo; } }
		public int completeMissionCount { get { return missionCount; } }
		public int[] completeMissions { get { return missions; } }
	}
}
