/*
 * Request type with an empty constructor and an empty Build.
 */
using UnityEngine;

namespace NetQuery
{
    public class GlobalRankingGotya : NetQueryData
    {
        public GlobalRankingGotya()
        {
        }

        public void Build()
        {
        }
    };
};
