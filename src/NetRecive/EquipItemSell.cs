/*
 * Reads the sale reply's remainGoldAmt as an int, also exposed as gold.
 */
using UnityEngine;

namespace NetRecive
{
	public class EquipItemSell : NetReciveData
	{
		public enum eType
		{
			remainGoldAmt,			
			MaxCount,
		};
		public EquipItemSell() {}
		public int remainGoldAmt{				get{ return jsonData.GetInt(eType.remainGoldAmt.ToString()); }				}//차감 후 잔액 
		public int gold { get { return remainGoldAmt; } }
	}
}
