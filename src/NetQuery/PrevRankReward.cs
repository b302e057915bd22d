/*
 * Sends the previous-ranking reward request, whose body is identical to PrevRankList's: the
 * player's ID followed by every app friend's under "rankReq", sent to the reward endpoint. The
 * reply exposes two quantities and two reward arrays. Each indexed getter first runs a bounds
 * check that logs a warning and returns an empty string or -1 instead of indexing past the end.
 * The members at the end are alternate names that forward to these getters.
 */
using System.Collections.Generic;

using LitJson;
using static NetDispatcher;


namespace NetQuery
{
    public class PrevRankReward : NetQueryData
    {
        public PrevRankReward()
        {
            Init("/ranking/previous/reward/", new NetRecive.PrevRankReward(), eHTTPMethodType.POST);
        }

        public void writeData()
        {
            // The same null and empty cases as in PrevRankList apply: a null list throws in the
            // foreach, and an empty one sends only the player's ID.
            List<SocialPlatformData.SocialPlatformFriendData> friendList = SocialPlatformDataBase.instance.friendDataList.appFriendList;

            writer.WriteObjectStart();
            {
                writer.WritePropertyName("rankReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                    writer.WritePropertyName("friendsUserIds");
                    writer.WriteArrayStart();
                    {
                        writer.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);
                        foreach (SocialPlatformData.SocialPlatformFriendData friend in friendList)
                        {
                            writer.Write(friend.gameServerUserID);
                        }
                    }
                    writer.WriteArrayEnd();
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void Build()
        {
            this.writeData();
        }
        public void SetAsRequest() { Build(); }
    }
}

namespace NetRecive
{
    public class PrevRankReward : NetReciveData
    {
        public PrevRankReward()
        {
        }

        public enum eType
        {
            rankRewardQty,
            winFriendsRewardQty,
            rankRewardInfo,
            rewardType,
            rewardQty,
            maxGoalValue,
            winRewardInfo,
            minGoalValue,
        }

        #region Get

        /// <summary>
        /// Both quantities are read straight from the top-level keys "rankRewardQty" and
        /// "winFriendsRewardQty".
        /// </summary>
        public int rankReward { get { return jsonData.GetInt(eType.rankRewardQty.ToString()); } }
        public int winFriendsReward { get { return jsonData.GetInt(eType.winFriendsRewardQty.ToString()); } }
        public JSONObject[] rankRewards { get { return jsonData.GetJSONArray(eType.rankRewardInfo.ToString()); } }
        public JSONObject[] winRewards { get { return jsonData.GetJSONArray(eType.winRewardInfo.ToString()); } }

        /// <summary>
        /// Compares the index against the array length. With 3 entries, index 3 or above logs a
        /// warning and returns false, while 0 to 2 pass.
        /// </summary>
        protected bool checkRankReward(int index)
        {
            if (rankRewards.Length <= index)
            {
                UnityEngine.Debug.LogWarning("invelid index");
                return false;
            }
            return true;
        }

        protected bool checkWinReward(int index)
        {
            if (winRewards.Length <= index)
            {
                UnityEngine.Debug.LogWarning("invelid index");
                return false;
            }
            return true;
        }

        public string rankReward_rewardType(int index)
        {
            if (!checkRankReward(index))
                return string.Empty;

            return rankRewards[index].GetString(eType.rewardType.ToString());
        }

        /// <summary>
        /// Returns -1 when the index fails the check; a valid index returns that entry's
        /// "rewardQty".
        /// </summary>
        public int rankReward_rewardQty(int index)
        {
            if (!checkRankReward(index))
                return -1;

            return rankRewards[index].GetInt(eType.rewardQty.ToString());
        }

        public int rankReward_maxGoalValue(int index)
        {
            if (!checkRankReward(index))
                return -1;

            return rankRewards[index].GetInt(eType.maxGoalValue.ToString());
        }

        /// <summary>
        /// The win reward getters mirror the rank ones but read from "winRewardInfo" and check with
        /// checkWinReward.
        /// </summary>
        public string winReward_rewardType(int index)
        {
            if (!checkWinReward(index))
                return string.Empty;

            return winRewards[index].GetString(eType.rewardType.ToString());
        }

        public int win_rewardQty(int index)
        {
            if (!checkWinReward(index))
                return -1;

            return winRewards[index].GetInt(eType.rewardQty.ToString());
        }

        public int win_minGoal(int index)
        {
            if (!checkWinReward(index))
                return -1;

            return winRewards[index].GetInt(eType.minGoalValue.ToString());
        }

        /// <summary>
        /// Win entries are read for both a minimum and a maximum goal, while rank entries are read
        /// only for a maximum.
        /// </summary>
        public int win_max_goalValue(int index)
        {
            if (!checkWinReward(index))
                return -1;

            return winRewards[index].GetInt(eType.maxGoalValue.ToString());
        }

        /// <summary>
        /// rewardType and win_rewardType are shorter names for the two rewardType getters.
        /// </summary>
        public string rewardType(int index) { return rankReward_rewardType(index); }
        public string win_rewardType(int index) { return winReward_rewardType(index); }

        #endregion
        /// <summary>
        /// From here on each member forwards unchanged: dwu and dwf return the two quantities,
        /// fwRwType and fgRange the two arrays, the GetFr members the rank getters and the GetFg
        /// members the win getters.
        /// </summary>
        public int dwu { get { return rankReward; } }
        public int dwf { get { return winFriendsReward; } }
        public JSONObject[] fwRwType { get { return rankRewards; } }
        public string GetFrType(int index) { return rankReward_rewardType(index); }
        public int GetfrQty(int index) { return rankReward_rewardQty(index); }
        public int GetfrMaxValue(int index) { return rankReward_maxGoalValue(index); }
        public JSONObject[] fgRange { get { return winRewards; } }
        public string GetFgType(int index) { return winReward_rewardType(index); }
        public int GetfgQty(int index) { return win_rewardQty(index); }
        public int GetfgMinRange(int index) { return win_minGoal(index); }
        public int GetfgMaxRange(int index) { return win_max_goalValue(index); }
    }
}
