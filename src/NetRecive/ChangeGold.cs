/*
 * Reads the gold exchange reply. remainGoldAmt and remainTrophyCnt are top-level longs, missions
 * is an int array counted by missionCount, and Achievements entries are read per index through
 * IsSafeIndex. The members at the end rename these readers.
 */
using UnityEngine;

namespace NetRecive {
    public class ChangeGold : NetReciveData {
        /// <summary>
        /// Each member's ToString is the key looked up in jsonData or in an Achievements entry;
        /// Count is not read in this class.
        /// </summary>
        public enum eType {
            remainGoldAmt,
            remainTrophyCnt,

            missions,
            Achievements,
            missionType,
            cdnNo,
            missionSeq,
            targetValue,

            Count
        };

        public ChangeGold() { }

        

        public long remainGoldAmt {
            get { return jsonData.GetLong(eType.remainGoldAmt.ToString()); }
        }
        /// <summary>
        /// Read as a long here, while NetRecive.CarUpgrade reads the same key as an int.
        /// </summary>
        public long remainTrophyCnt {
            get { return jsonData.GetLong(eType.remainTrophyCnt.ToString()); }
        }





        public int[] missions {
            get { return jsonData.GetIntArray(eType.missions.ToString()); }
        }
        /// <summary>
        /// Returns 0 when the missions array is missing; eventGoodsCount reports this value.
        /// </summary>
        public int missionCount {
            get {
                if (missions == null)
                    return 0;

                return missions.Length;
            }
        }



        public JSONObject[] Achievements {
            get { return jsonData.GetJSONArray(eType.Achievements.ToString()); }
        }

        /// <summary>
        /// A rejected index gives string.Empty here, and -1 from cdnNo, missionSeq and targetValue.
        /// </summary>
        public string missionType(int index) {
            if ( ! IsSafeIndex(index)) {
                return string.Empty;
            }
            return Achievements[index].GetString(eType.missionType.ToString());
        }
        
        public int cdnNo(int index) {

            if ( ! IsSafeIndex(index)) {
                return -1;
            }
            return Achievements[index].GetInt(eType.cdnNo.ToString());
        }

        public int missionSeq(int index) {
            if ( ! IsSafeIndex(index)) {
                return -1;
            }
            return Achievements[index].GetInt(eType.missionSeq.ToString());
        }

        public int targetValue(int index) {
            if ( ! IsSafeIndex(index)) {
                return -1;
            }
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
        /// Fails for any index equal to or above Achievements.Length, logging a warning first.
        /// </summary>
        protected bool IsSafeIndex(int index) {
            if (Achievements.Length <= index) {
                Debug.LogWarning("invalid index");
                return false;
            }
            return true;
        }
        /// <summary>
        /// logicalCarGauge returns remainGoldAmt, trophySelectCar returns remainTrophyCnt and
        /// eventGoodsCode returns missions. GetAchievementID reads missionSeq, not cdnNo.
        /// </summary>
        public long logicalCarGauge { get { return remainGoldAmt; } }
        public long trophySelectCar { get { return remainTrophyCnt; } }
        public int eventGoodsCount { get { return missionCount; } }
        public int[] eventGoodsCode { get { return missions; } }
        public int achievementLength { get { return AchievementsCount; } }
        public int GetAchievementID(int index) { return missionSeq(index); }
        public string GetAchievementMissionType(int index) { return missionType(index); }
        public int GetAchievementCdnNo(int index) { return cdnNo(index); }
        public int GetAchievementCurVal(int index) { return targetValue(index); }
    }
}
