/*
 * Reads the character buy reply: the new character number and the remaining trophy count.
 */
using UnityEngine;
namespace NetRecive {
    public class CharacterRewardBuy : NetReciveData {
        public enum eType {
            characterNo, //": 13,

			remainTrophyCnt,//": 216493342

            MAXCOUNT
        };
        
		
        
        public CharacterRewardBuy() {
           
        }

        /// <summary>
        /// Returned one below the stored number, so a stored 5 reads as 4, undoing the +1 that
        /// NetQuery.CharacterRewardBuy adds.
        /// </summary>
        public int characterNo {
			get{return jsonData.GetInt(eType.characterNo.ToString())-1;}
        }
        public long remainTrophyCnt {
            get{return jsonData.GetLong(eType.remainTrophyCnt.ToString());}
		}
		public int newCharNo { get { return characterNo; } }
		public long trophyValue { get { return remainTrophyCnt; } }
	}
}
