/*
 * Requests the previous ranking for the player and their app friends, and wraps the reply.
 * writeData sends the player's own game server ID first, then each friend's, in a "friendsUserIds"
 * array under "rankReq". On the reply side, friendList reads the "friends" array, friendNum and
 * friendAt guard access to it, and FriendInfo turns one entry into typed properties keyed by eType
 * names. RankList repeats this shape for the current ranking.
 */
using System.Collections.Generic;

using LitJson;

using static NetDispatcher;


namespace NetQuery
{
    public class PrevRankList : NetQueryData
    {
        public PrevRankList()
        {
            Init("/ranking/previous/list/", new NetRecive.PrevRankList(), eHTTPMethodType.POST);
        }

        public void writeData()
        {
            // Read from the SocialPlatformDataBase singleton; a null list would make the foreach
            // below throw, while an empty one leaves only the player's ID in the array.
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
                        // The player's own ID always comes first, so a player with three friends
                        // sends four IDs.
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
        /// <summary>
        /// Another name for Build; it writes the same body.
        /// </summary>
        public void SetAsRequest() { Build(); }
    }
}

namespace NetRecive
{
    public class PrevRankList : NetReciveData
    {
        public PrevRankList()
        {
        }

        public enum eType
        {
            friends,
            userId,
            gameMode,
            accountSeq,
            score,
            carNo,
            carClass,
            canPresent,
            sentPresent,
            boastReject,
            grade,
            isDormancy,
            ladderClassNo,
            isGameFriend,
            Count,
        }

        #region Get

        /// <summary>
        /// Each access calls GetJSONArray on jsonData again rather than caching the array.
        /// </summary>
        public JSONObject[] friendList
        {
            get { return jsonData.GetJSONArray(eType.friends.ToString()); }
        }

        /// <summary>
        /// A missing "friends" array counts as zero entries, so callers can loop up to friendNum
        /// without a null check.
        /// </summary>
        public int friendNum
        {
            get
            {
                if (friendList != null)
                    return friendList.Length;

                return 0;
            }
        }

        /// <summary>
        /// Returns null for negative or too-large indexes instead of throwing. With 4 entries,
        /// index 4 or -1 gives null, and indexes 0 to 3 give a new FriendInfo.
        /// </summary>
        public FriendInfo friendAt(int index)
        {
            if (index < 0 || index >= friendNum)
                return null;

            return new FriendInfo(this.friendList[index]);
        }

        public FriendInfo GetFriendInfo(int index) { return friendAt(index); }

        /// <summary>
        /// Holds a reference to one entry of the reply and reads fields on demand; each getter uses
        /// the outer eType member's name as its key.
        /// </summary>
        public class FriendInfo
        {
            readonly JSONObject data;

            public FriendInfo(JSONObject data)
            {
                this.data = data;
            }

            public string userID
            {
                get { return data.GetString(eType.userId.ToString()); }
            }

            public long accountSeq
            {
                get { return data.GetLong(eType.accountSeq.ToString()); }
            }

            public string gameMode
            {
                get { return data.GetString(eType.gameMode.ToString()); }
            }

            public int score
            {
                get { return data.GetInt(eType.score.ToString()); }
            }

            public int carNo
            {
                // The reply's car number is shifted down by one, so 1 becomes 0 and 3 becomes 2.
                get { return data.GetInt(eType.carNo.ToString()) - 1; }
            }

            public string carClass
            {
                get { return data.GetString(eType.carClass.ToString()); }
            }

            public bool canPresent
            {
                get { return data.GetBoolean(eType.canPresent.ToString()); }
            }

            public bool sentPresent
            {
                get { return data.GetBoolean(eType.sentPresent.ToString()); }
            }

            public bool boastReject
            {
                get { return data.GetBoolean(eType.boastReject.ToString()); }
            }

            public bool isDormancy
            {
                get { return data.GetBoolean(eType.isDormancy.ToString()); }
            }

            public string grade
            {
                get { return data.GetString(eType.grade.ToString()); }
            }

            public int ladderClassNo
            {
                get { return data.GetInt(eType.ladderClassNo.ToString()); }
            }

            public bool isGameFriend
            {
                get { return data.GetBoolean(eType.isGameFriend.ToString()); }
            }
            /// <summary>
            /// These members repeat earlier getters under other names: userId reads userID,
            /// isDeposit reads canPresent, and isSentPresent, isBoastRejection and
            /// dormancygroupType read sentPresent, boastReject and ladderClassNo.
            /// </summary>
            public string userId { get { return userID; } }
            public bool isDeposit { get { return canPresent; } }
            public bool isSentPresent { get { return sentPresent; } }
            public bool isBoastRejection { get { return boastReject; } }
            public int dormancygroupType { get { return ladderClassNo; } }
        }
        #endregion
        /// <summary>
        /// Returns the same count as friendNum.
        /// </summary>
        public int length { get { return friendNum; } }
    }
}
