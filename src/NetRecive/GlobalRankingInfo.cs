/*
 * Reads the ranking class table from a ladder response. Each getter takes a position in the
 * classList array, checks it with validIndex, and reads one field from that element using the
 * eType member's name as the JSON key, so renaming an enum member changes the key that is read.
 * Out-of-range positions log a warning and yield -1 for numbers or an empty string for text. The
 * members at the end forward to these getters under other names.
 */
using UnityEngine;


namespace NetRecive
{
    public class GlobalRankingInfo : NetReciveData
    {
        public enum eType
        {
            classList,			// JSONObject		クラスリスト
            ladderClassNo,		// int			ランキングクラス
            standType,			// String		ランキングレート
            startValue,			// double(小数点第三位)	ランキングレート下限
            endValue,			// double(小数点第四位)	ランキングレート上限
            upgradeRange,		// int			昇格範囲
            downGradeRange,		// int			降格範囲
            rewardTypeName,		// String		販促物
            rewardQuantity,		// int			報酬数
            Count,
        }

        /// <summary>
        /// Calls GetJSONArray on every access, so each getter below fetches the array twice: once
        /// in validIndex and once to read the element.
        /// </summary>
        public JSONObject[] classList
        {
            get
            {
                return jsonData.GetJSONArray(eType.classList.ToString());
            }
        }

        public int GetLadderClassNo(int index)
        {
            if (!validIndex(index))
            {
                return -1;
            }

            return classList[index].GetInt(eType.ladderClassNo.ToString());
        }

        public string GetStandType(int index)
        {
            if (!validIndex(index))
            {
                return string.Empty;
            }

            return classList[index].GetString(eType.standType.ToString());
        }

        public double GetStartValue(int index)
        {
            if (!validIndex(index))
            {
                return -1;
            }

            return classList[index].GetDouble(eType.startValue.ToString());
        }

        public double GetEndValue(int index)
        {
            if (!validIndex(index))
            {
                return -1;
            }

            return classList[index].GetDouble(eType.endValue.ToString());
        }

        public int GetUpgradeRange(int index)
        {
            if (!validIndex(index))
            {
                return -1;
            }

            return classList[index].GetInt(eType.upgradeRange.ToString());
        }

        public int GetDownGradeRange(int index)
        {
            if (!validIndex(index))
            {
                return -1;
            }

            return classList[index].GetInt(eType.downGradeRange.ToString());
        }

        public string GetRewardTypeName(int index)
        {
            if (!validIndex(index))
            {
                return string.Empty;
            }

            return classList[index].GetString(eType.rewardTypeName.ToString());
        }

        public int GetRewardQuantity(int index)
        {
            if (!validIndex(index))
            {
                return -1;
            }

            return classList[index].GetInt(eType.rewardQuantity.ToString());
        }


        /// <summary>
        /// Returns false only when index is at or beyond classList.Length. With three classes,
        /// index 3 fails and index 2 passes.
        /// </summary>
        protected bool validIndex(int index)
        {
            if (classList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }


        /// <summary>
        /// standType and rewardTypeName return the Get methods' results. The aliases below map
        /// GetClassNo to ladderClassNo, GetStartRate and GetEndRate to the rate bounds,
        /// GetRateTypeName to standType and GetUpGradeRange to upgradeRange.
        /// </summary>
        public string standType(int value) {

            string temp = GetStandType (value);

            return temp;
        }
        public string rewardTypeName(int index) {

            string temp = GetRewardTypeName (index);

            return temp;
        }

        public int GetClassNo(int index) { return GetLadderClassNo(index); }
        public double GetStartRate(int index) { return GetStartValue(index); }
        public double GetEndRate(int index) { return GetEndValue(index); }
        public string GetRateTypeName(int index) { return GetStandType(index); }
        public int GetUpGradeRange(int index) { return GetUpgradeRange(index); }
    }
}
