/*
 * Reads the skill list reply. skillList is pulled from jsonData on each access, and each indexed
 * reader checks IsSafeIndex before reading one key from that entry, returning -1, empty, 0 or
 * false on a rejected index. IsEquipFlag turns the equipFlag text into a bool, and GetSlotType
 * maps skillType to a SkillDefines slot.
 */
using UnityEngine;

namespace NetRecive {

    public class CarSkillList : NetReciveData {

        public enum eType {
            skillList,
            skillNo,
            carNo,
            skillLevel,
            equipFlag,
            skillType,
            Count
        };

        public CarSkillList() {
           
        }

        public JSONObject[] skillList {
            get{return jsonData.GetJSONArray(eType.skillList.ToString());}
        }
        

        public int skillNo( int index) {
            if( ! IsSafeIndex(index))
                return -1;
            
            return skillList[index].GetInt(eType.skillNo.ToString());
        }
        public int skillCarNo( int index) {
            if( ! IsSafeIndex(index))
                return -1;
            
            // carNo is lowered by one, so a stored 2 reads as 1; skillNo and skillLevel are
            // returned as stored.
            return skillList[index].GetInt(eType.carNo.ToString())-1;
        }

        public int skillLevel( int index) {
            if( ! IsSafeIndex(index))
                return -1;
            
            return skillList[index].GetInt(eType.skillLevel.ToString());
        }

        //고른상태
        public string equipFlag( int index ) {
            // A rejected index yields string.Empty, which IsEquipFlag then treats as false.
            if( ! IsSafeIndex(index))
                return string.Empty;

            
            return skillList[index].GetString(eType.equipFlag.ToString());
        }

        public bool  IsEquipFlag(int index) {
            
            string ret = equipFlag(index);

            if ( string.IsNullOrEmpty ( ret ) ) {
                return false;
            }

            // Only the exact, case-sensitive "Y" counts as equipped; "y", "N" or any other text
            // returns false.
            if ( ret == "Y") {
                return true;
            }

            
            return false;
        }

        //고정형 어빌리티 : 1 리바운드 : 2
        public int carskillType(int index) {
            if (!IsSafeIndex(index))
                return 0;

           

            return skillList[index].GetInt(eType.skillType.ToString());
        }

        public SkillDefines.eSlotType GetSlotType(int Index) {


            SkillDefines.eSlotType slotType = SkillDefines.eSlotType.MaxCount;

       
            // skillType 1 maps to Origin and 2 to Addtion. Any other value, including the 0
            // returned for a rejected index, leaves MaxCount. carskillType can run twice here,
            // reading the key each time.
            if ( carskillType(Index) == 1 ) {

                slotType = SkillDefines.eSlotType.Origin;

            } else if ( carskillType(Index) == 2 ) {

                slotType = SkillDefines.eSlotType.Addtion;

            }


            return slotType;

        }

        /// <summary>
        /// Fails for any index at or past skillList.Length, after logging a warning.
        /// </summary>
        protected bool IsSafeIndex(int index) {
            if (skillList.Length <= index) {
                Debug.LogWarning("invelid index");
                return false;
            }
            return true;
        }
        public JSONObject[] carSkills { get { return skillList; } }
        public int GetCarIndex(int index) { return skillCarNo(index); }
        public int GetSkillIndex(int index) { return skillNo(index); }
        public int GetSkillLevel(int index) { return skillLevel(index); }
        public bool GetIsSlot(int index) { return IsEquipFlag(index); }
    }
}
