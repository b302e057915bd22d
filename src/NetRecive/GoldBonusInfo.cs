/*
 * Reads the gold exchange entries from the response to NetQuery.GoldBonusInfo. Each Get method
 * checks its index against the exchangeInfo array, then reads one field of that entry keyed by the
 * eType member's name. A bad index gives an empty string, false or -1.
 */
using UnityEngine;

namespace NetRecive
{
    public class GoldBonusInfo : NetReciveData
    {
        public enum eType
        {

            exchangeInfo,//JSONObject 新ゴールド購入購入状況 //[]
            exchangeNo,//String 入手品No
            isDiscount,//bool ギフト可能状態（true:使用可能、false:使用不可）
            buyQty,//int 回購入回数

            MaxCount,
        }


        public JSONObject[] exchangeInfo
        {
            get { return jsonData.GetJSONArray(eType.exchangeInfo.ToString()); }
        }


        public string GetExchangeNo(int index)
        {
            if (!validIndex(index))
            {
                return string.Empty;
            }
            return exchangeInfo[index].GetString(eType.exchangeNo.ToString());
        }

        public bool GetIsDiscount(int index)
        {
            if (!validIndex(index))
            {
                return false;
            }
            return exchangeInfo[index].GetBoolean(eType.isDiscount.ToString());
        }
        public int GetBuyQty(int index)
        {
            if (!validIndex(index))
            {
                return -1;
            }
            return exchangeInfo[index].GetInt(eType.buyQty.ToString());
        }

        /// <summary>
        /// Returns 0 when the response has no exchangeInfo array, so callers can loop up to this
        /// count without a null check.
        /// </summary>
        public int exchangeInfo_Length
        {
            get
            {
                if (exchangeInfo == null) return 0;
                return exchangeInfo.Length;
            }
        }

        /// <summary>
        /// Fails for an index at or past the array length, and logs a warning when it does.
        /// </summary>
        protected bool validIndex(int index)
        {
            if (exchangeInfo.Length <= index)
            {
                Debug.LogWarning("invalid index");
                return false;
            }
            return true;
        }

        public string exchangeNo(int index) {

            string temp = GetExchangeNo (index);

            return temp;
        }

        /// <summary>
        /// These forward under other names: the list length, isDiscount as a bool, exchangeNo as
        /// the item number and buyQty as the extra value.
        /// </summary>
        public int exchangeGoldListLength { get { return exchangeInfo_Length; } }
        public bool GetExchangeGoldListBool(int index) { return GetIsDiscount(index); }
        public string GetExchangeGoldListItemNo(int index) { return GetExchangeNo(index); }
        public int GetExchangeGoldListExtraVal(int index) { return GetBuyQty(index); }
    }
}
