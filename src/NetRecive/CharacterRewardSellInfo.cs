/*
 * Reads the sell-info reply. RewardSettingArray fetches myCharacterSellList, and each indexed
 * reader pulls one key from that entry with no bounds check, so callers must keep index inside the
 * array.
 */
using UnityEngine;




namespace NetRecive {
    public class CharacterRewardSellInfo : NetReciveData {
        /// <summary>
        /// Member names are the JSON keys read, so the underscore spellings must stay as the server
        /// sends them.
        /// </summary>
        public enum eType {
            myCharacterSellList,//": 13,
			characterNo,//": 2,
			characterName,
			fixed_sell_trophy_cnt,
			sell_reward_trophy_cnt,
			reward_sell_trophy_cnt,
			cur_trophy_cnt,
			MAXCOUNT
        };
        
		
        
        public CharacterRewardSellInfo() {
           
		}
		
		
		public JSONObject[] RewardSettingArray {
			get{ return jsonData.GetJSONArray(eType.myCharacterSellList.ToString()); }
        }

        /// <summary>
        /// characterNo is lowered by one, so a stored 2 reads as 1. The trophy counts below are
        /// returned as stored.
        /// </summary>
        public int characterNo(int index) {
            return RewardSettingArray[index].GetInt(eType.characterNo.ToString()) - 1;
        }
        public string characterName(int index) {
            return RewardSettingArray[index].GetString(eType.characterName.ToString());
        }
        public int fixed_sell_trophy_cnt(int index) { return RewardSettingArray[index].GetInt(eType.fixed_sell_trophy_cnt.ToString()); }
        public int sell_reward_trophy_cnt(int index) { return RewardSettingArray[index].GetInt(eType.sell_reward_trophy_cnt.ToString()); }
        public int reward_sell_trophy_cnt(int index) { return RewardSettingArray[index].GetInt(eType.reward_sell_trophy_cnt.ToString()); }
        public int cur_trophy_cnt(int index) { return RewardSettingArray[index].GetInt(eType.cur_trophy_cnt.ToString()); }
        
    }
}
