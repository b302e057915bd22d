/*
 * Fetches recommended friends. The request holds only the token and account sequence under
 * "friendReq". The reply's "recommendFriends" array is read through friendNum and recommendAt, and
 * RecommendListInfo turns one entry into typed properties.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class RecommendList : NetQueryData
    {
        public RecommendList()
        {
            Init("/friend/recommend/list", new NetRecive.RecommendList(), eHTTPMethodType.POST);
        }

        public void writeData()
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("friendReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void Build()
        {
            this.writeData();
        }
    }
}

namespace NetRecive
{
    public class RecommendList : NetReciveData
    {
        #region Get
        public RecommendList()
        {
        }

        public enum eType
        {
            recommendFriends,
            targetAccountSeq,
            nickName,
            lastLoginTime,
            carNo,
            carClass,
            Count,
        }

        public JSONObject[] recommendFriends
        {
            get { return jsonData.GetJSONArray(eType.recommendFriends.ToString()); }
        }

        /// <summary>
        /// A missing array counts as zero entries.
        /// </summary>
        public int friendNum
        {
            get
            {
                if (recommendFriends != null)
                    return recommendFriends.Length;

                return 0;
            }
        }

        /// <summary>
        /// Returns null for indexes below 0 or at or past friendNum; GetInGameFriendInfo forwards
        /// here.
        /// </summary>
        public RecommendListInfo recommendAt(int index)
        {
            if (index < 0 || index >= friendNum)
                return null;

            return new RecommendListInfo(this.recommendFriends[index]);
        }

        public RecommendListInfo GetInGameFriendInfo(int index) { return recommendAt(index); }

        public class RecommendListInfo
        {
            readonly JSONObject data;

            public RecommendListInfo(JSONObject data)
            {
                this.data = data;
            }

            /// <summary>
            /// The property names differ from their keys: accountSeq reads "targetAccountSeq" and
            /// userName reads "nickName".
            /// </summary>
            public long accountSeq
            {
                get { return data.GetLong(eType.targetAccountSeq.ToString()); }
            }

            public string userName
            {
                get { return data.GetString(eType.nickName.ToString()); }
            }

            /// <summary>
            /// lastLoginTime is read as an int and returned without conversion.
            /// </summary>
            public int LastLoginTime
            {
                get { return data.GetInt(eType.lastLoginTime.ToString()); }
            }

            /// <summary>
            /// Returned as sent, without the -1 shift the ranking replies apply.
            /// </summary>
            public int carNo
            {
                get { return data.GetInt(eType.carNo.ToString()); }
            }

            public string carClass
            {
                get { return data.GetString(eType.carClass.ToString()); }
            }
        }
        #endregion
    }
}
