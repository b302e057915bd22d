/*
 * Reads the buy-info reply. RewardSettingArray fetches the characterRewardList array, and each
 * reader takes an index into it.
 */
using UnityEngine;




namespace NetRecive {
    public class CharacterRewardBuyInfo : NetReciveData {
        public enum eType {
            characterRewardList,//": 13,
			characterNo,//": 2,
			characterName,
			Buy_trophy_cnt,
			MAXCOUNT
        };
        
		
        
        public CharacterRewardBuyInfo() {
           
		}
		
		
		public JSONObject[] RewardSettingArray {
			get{ return jsonData.GetJSONArray(eType.characterRewardList.ToString()); }
        }

        /// <summary>
        /// There is no bounds check, so index must be below RewardSettingArray's length.
        /// characterNo comes back one lower, so a stored 3 reads as 2.
        /// </summary>
        public int characterNo(int index) {
            return RewardSettingArray[index].GetInt(eType.characterNo.ToString()) - 1;
        }
        public string characterName(int index) {
            return RewardSettingArray[index].GetString(eType.characterName.ToString());
        }

        public int Buy_trophy_cnt(int index) { return RewardSettingArray[index].GetInt(eType.Buy_trophy_cnt.ToString()); }
    }
}
