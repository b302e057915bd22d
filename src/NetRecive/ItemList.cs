/*
 * Reads the toolbox shop state from the NetQuery.ItemList response: two fixed top-level values
 * (retry count and rebuy gold price) and an items array whose entries hold an item code and a
 * remaining count. items_Length gives the entry count, or 0 when the array is absent, and the
 * indexed getters return 0 for an index past the end. The many members at the end forward to these
 * under other names.
 */
using UnityEngine;

namespace NetRecive
{
    public class ItemList : NetReciveData
    {
        public enum eType
        {
    
            toolboxRetryCount,	// int		残り道具箱リトライ回数 (固定値)
            toolboxRebuyGoldAmt,//long		道具箱再購入価格(固定値)
            items,				// JSONObject	
            
            itemCode,			// int		道具箱内商品
            itemCount,			// int		残数	
            
            Count,
        }


        public int toolboxRetryCount
        {
            get
            {
                return jsonData.GetInt(eType.toolboxRetryCount.ToString());
            }
        }

        public long toolboxRebuyGoldAmt
        {
            get
            {
                return jsonData.GetLong(eType.toolboxRebuyGoldAmt.ToString());
            }
        }


        public JSONObject[] items
        {
            get
            {
                return jsonData.GetJSONArray(eType.items.ToString());
            }
        }

        public int items_Length
        {
            get
            {
                if (items != null)
                {
                    return items.Length;
                }
                else
                {
                    return 0;
                }

            }
        }

        public int GetItemCode(int index)
        {
            // A bad index returns 0, the same value as a stored item code of 0.
            if (!validIndex(index)) return 0;

            return items[index].GetInt(eType.itemCode.ToString());
        }
        public int GetItemCount(int index)
        {
            if (!validIndex(index)) return 0;

            return items[index].GetInt(eType.itemCount.ToString());
        }

        protected bool validIndex(int index)
        {
            if (items.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }
            return true;
        }

        /// <summary>
        /// length, itemCount, m_ItemCount and ItemList_Count all give items_Length. The four
        /// GetItem name variants return the item code, GetItemValue and GetCount return the
        /// remaining count, and the last two return the toolbox retry count and rebuy price.
        /// </summary>
        public int length { get { return items_Length; } }
        public int itemCount { get { return items_Length; } }
        public int m_ItemCount { get { return items_Length; } }
        public int ItemList_Count { get { return items_Length; } }
        public int GetItemType(int index) { return GetItemCode(index); }
        public int GetItemIndex(int index) { return GetItemCode(index); }
        public int GetItemNo(int index) { return GetItemCode(index); }
        public int GetItemList(int index) { return GetItemCode(index); }
        public int GetItemValue(int index) { return GetItemCount(index); }
        public int GetCount(int index) { return GetItemCount(index); }
        public int ReceiveFailPurchaseCount { get { return toolboxRetryCount; } }
        public long TreasureBoxMoney { get { return toolboxRebuyGoldAmt; } }
    }
}
