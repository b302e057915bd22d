/*
 * Reads an award reply made of two top-level ints, rank_num and ivalue. rankNum and iValue return
 * them unchanged.
 */
using UnityEngine;

namespace NetRecive {

    public class ChaChaRewardEvent : NetReciveData {
        public enum eType {
			rank_num,//": 1,
			ivalue,//": 903518000
			MAXCOUNT
		}
        
        
        public ChaChaRewardEvent() {
           
		}
		public int rank_num
		{
			get{return jsonData.GetInt(eType.rank_num.ToString());}
		}

		public int ivalue {
			get{return jsonData.GetInt(eType.ivalue.ToString());}
		}
		
        
        /// <summary>
        /// These camel-case names only forward to rank_num and ivalue.
        /// </summary>
        public int rankNum { get { return rank_num; } }
        public int iValue { get { return ivalue; } }
    }
}
