/*
 * Reads two top-level counts from the NetQuery.InventoryInfo response: the free inventory space
 * and the number of cars held.
 */
using UnityEngine;


namespace NetRecive
{
	public class InventoryInfo : NetReciveData
	{
		public enum eType
		{
			inventorySpaceCnt,	// int		在庫空き数
			equipItemCnt,		// int		獲得済み車数
			MaxCount,
		}


		/// <summary>
		/// 在庫空き数.
		/// </summary>
		public int inventorySpaceCnt
		{
			get
			{
				return jsonData.GetInt(eType.inventorySpaceCnt.ToString());
			}
		}

		/// <summary>
		/// 獲得済み車数.
		/// </summary>
		public int equipItemCnt
		{
			get
			{
				return jsonData.GetInt(eType.equipItemCnt.ToString());
			}
		}
		/// <summary>
		/// count returns the free space and itemCount the held-car count.
		/// </summary>
		public int count { get { return inventorySpaceCnt; } }
		public int itemCount { get { return equipItemCnt; } }
	}
}
