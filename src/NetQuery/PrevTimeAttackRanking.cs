/*
 * Fetches the previous time-attack results for the player and their app friends. The request sends
 * the player's game server ID and then each friend's under "timeattackReq". The reply reads the
 * "friends" array, and each indexed getter checks the index through isValid, returning 0 or an
 * empty string when the check fails.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class PrevTimeAttackRanking : NetQueryData
    {
        public PrevTimeAttackRanking()
        {
            Init("/TimeAttack/previous/list/", new NetRecive.PrevTimeAttackRanking(), eHTTPMethodType.POST);
        }

        public void writeData()
        {
            // Same source and null or empty behaviour as the ranking requests; the player's ID
            // always leads the array.
            var friendList = SocialPlatformDataBase.instance.friendDataList.appFriendList;

            writer.WriteObjectStart();
            {
                writer.WritePropertyName("timeattackReq");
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
        public void SetTopNumber() { Build(); }
    }
}


namespace NetRecive
{
    public class PrevTimeAttackRanking : NetReciveData
    {
        public PrevTimeAttackRanking()
        {
        }

        public enum eType
        {
            friends,
            accountSeq,
            score,
            carNo,
            carClass,

            Count,
        }

        #region Get

        public JSONObject[] prevTimeAttacks
        {
            get { return jsonData.GetJSONArray(eType.friends.ToString()); }
        }

        /// <summary>
        /// Every getter indexes prevTimeAttacks again after isValid has read it, so the array is
        /// fetched twice per call.
        /// </summary>
        public long friendAccountSeq(int index)
        {
            if (!isValid(index))
                return 0;
            else
                return prevTimeAttacks[index].GetLong(eType.accountSeq.ToString());
        }

        public int score(int index)
        {
            if (!isValid(index))
                return 0;
            else
                return this.prevTimeAttacks[index].GetInt(eType.score.ToString());
        }

        /// <summary>
        /// The car number is returned as stored, without the -1 shift that RankList and
        /// PrevRankList apply.
        /// </summary>
        public int carNo(int index)
        {
            if (!isValid(index))
                return 0;
            else
                return this.prevTimeAttacks[index].GetInt(eType.carNo.ToString());
        }

        public string getCarClass(int index)
        {
            if (!this.isValid(index))
                return string.Empty;
            else
                return prevTimeAttacks[index].GetString(eType.carClass.ToString());
        }

        /// <summary>
        /// Returns false only when the index is at or past the array length, and logs a warning in
        /// that case. With 5 entries, index 5 fails and index 4 passes.
        /// </summary>
        protected bool isValid(int index)
        {
            if (prevTimeAttacks.Length <= index)
            {
                UnityEngine.Debug.LogWarning("invelid index");
                return false;
            }
            return true;
        }

        /// <summary>
        /// carClass forwards to getCarClass.
        /// </summary>
        public string carClass(int index) { return getCarClass(index); }
        #endregion
        /// <summary>
        /// These forward under other names: dwx returns the array, GetID the account sequence,
        /// GetIcon the score, GetDate the car number and GetNickname the car class.
        /// </summary>
        public JSONObject[] dwx { get { return prevTimeAttacks; } }
        public long GetID(int index) { return friendAccountSeq(index); }
        public int GetIcon(int index) { return score(index); }
        public int GetDate(int index) { return carNo(index); }
        public string GetNickname(int index) { return carClass(index); }
    }
}
