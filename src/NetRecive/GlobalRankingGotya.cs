/*
 * Response type whose only member is a one-value eType enum.
 */
using UnityEngine;

namespace NetRecive
{
    public class GlobalRankingGotya : NetReciveData
    {
        public enum eType
        {
            Count = 0,
        }
    };
};
