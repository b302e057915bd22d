/*
 * Reads a dormancy reward reply: carSeq comes through its enum name, and res_gold comes from the
 * literal goldAmount key.
 */
using UnityEngine;

namespace NetRecive
{
	public class DormancyReward : NetReciveData
	{
		public enum eType
		{
			carSeq,			
			Count,
		}
		public DormancyReward() {}
		public long carSeq{                get{ return jsonData.GetLong(eType.carSeq.ToString());}                }
		public long res_gold { get { return jsonData.GetLong("goldAmount"); } }
	}
}
