/*
 * Requests the current ranking for the player and their app friends, and wraps the reply. The
 * request is the same "rankReq" body with the "friendsUserIds" array that the previous-ranking
 * requests send. The reply adds a top-level resetTime string beside the "friends" array. friendNum
 * and friendAt guard access to the array, and FriendInfo exposes each entry's fields through
 * eType-named keys.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class RankList : NetQueryData
    {
        public RankList()
        {
            Init("/ranking/current/list/", new NetRecive.RankList(), eHTTPMethodType.POST);
        }

        public void writeData()
        {
            // A null friend list throws in the foreach; an empty one sends only the player's own
            // ID.
            var friendList = SocialPlatformDataBase.instance.friendDataList.appFriendList;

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
        /// <summary>
        /// SetRequestData and the parameterless Init both only call Build. This Init is an overload
        /// separate from the three-argument Init the constructor uses, so calling it does not
        /// change the path or the reply object.
        /// </summary>
        public void SetRequestData() { Build(); }
        public void Init() { Build(); }
    }
}

namespace NetRecive
{
    public class RankList : NetReciveData
    {
        public RankList()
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
            resetTime,

            Count,
        }

        #region Get

        public JSONObject[] friendList
        {
            get { return jsonData.GetJSONArray(eType.friends.ToString()); }
        }

        /// <summary>
        /// A missing "friends" array counts as zero, so loops bounded by friendNum run zero times.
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
        /// Out-of-range indexes, including negatives, give null; each valid call builds a new
        /// FriendInfo over the same JSON entry.
        /// </summary>
        public FriendInfo friendAt(int index)
        {
            if (index < 0 || index >= friendNum)
                return null;

            return new FriendInfo(this.friendList[index]);
        }

        public FriendInfo GetFriendInfo(int index) { return friendAt(index); }

        /// <summary>
        /// Kept as the raw string from the reply; no parsing happens here.
        /// </summary>
        public string resetTime
        {
            get { return jsonData.GetString(eType.resetTime.ToString()); }
        }

        /// <summary>
        /// Reads fields from the wrapped entry each time a property is used.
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
                // Shifted down by one as in PrevRankList, so a reply value of 1 is returned as 0.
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
            /// Alternate names that forward to userID, canPresent, sentPresent, boastReject and
            /// ladderClassNo.
            /// </summary>
            public string userId { get { return userID; } }
            public bool isDeposit { get { return canPresent; } }
            public bool isSentPresent { get { return sentPresent; } }
            public bool isBoastRejection { get { return boastReject; } }
            public int dormancygroupType { get { return ladderClassNo; } }
        }
        #endregion
        /// <summary>
        /// Returns the same value as friendNum.
        /// </summary>
        public int myFriendCount { get { return friendNum; } }
    }
}
