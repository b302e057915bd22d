/*
 * Reads a purchase response. toolboxItemNo, rebuyGoldAmt and remainGoldAmt are top-level keys in
 * jsonData. Achievements is an array of objects, read per index for missionType, cdnNo, missionSeq
 * and targetValue after IsSafeIndex approves the index. The members at the end forward to these
 * readers under other names.
 */
using UnityEngine;

namespace NetRecive {

    public class BuyShopItem : NetReciveData {
        /// <summary>
        /// Each member's ToString is the JSON key looked up, so a name must match the server key
        /// exactly; renaming a member changes which key is read.
        /// </summary>
        public enum eType {
            toolboxItemNo,//:23106005,
            rebuyGoldAmt,//:2871,
            remainGoldAmt,//:17128,
            Achievements,//": [],
            missionType,
            cdnNo,
            missionSeq,
            targetValue,
            MaxCount
        };
       
        
        
        
        
        
        public BuyShopItem() {
           
        }

        

        public int toolboxItemNo {
            get { return jsonData.GetInt(eType.toolboxItemNo.ToString()); }
        }
        public int rebuyGoldAmt {
            get { return jsonData.GetInt(eType.rebuyGoldAmt.ToString()); }
        }
        public long remainGoldAmt {
            get { return jsonData.GetLong(eType.remainGoldAmt.ToString()); }
        }





        public JSONObject[] Achievements {
            get { return jsonData.GetJSONArray(eType.Achievements.ToString()); }
        }

        /// <summary>
        /// When IsSafeIndex rejects the index, this reader returns string.Empty and the int readers
        /// below return -1.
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
        /// Logs a warning and returns false for an index equal to or greater than
        /// Achievements.Length. With 3 entries, index 3 fails and index 2 passes.
        /// </summary>
        protected bool IsSafeIndex(int index) {
            if (Achievements.Length <= index) {
                Debug.LogWarning("invalid index");
                return false;
            }
            return true;
        }
        /// <summary>
        /// These rename the readers above. GetCDN_ID reads missionSeq, GetCDN_CCode reads cdnNo and
        /// GetCDN_CUR reads targetValue.
        /// </summary>
        public int ConsumeItem { get { return toolboxItemNo; } }
        public int TreasureBoxMoney { get { return rebuyGoldAmt; } }
        public long CashAmt { get { return remainGoldAmt; } }
        public int CDNCount { get { return AchievementsCount; } }
        public int GetCDN_ID(int index) { return missionSeq(index); }
        public string GetCDN_MCode(int index) { return missionType(index); }
        public int GetCDN_CCode(int index) { return cdnNo(index); }
        public int GetCDN_CUR(int index) { return targetValue(index); }
    }
}
