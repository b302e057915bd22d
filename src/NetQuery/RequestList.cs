/*
 * Builds the request body for the friend-recommendation list call and reads its reply. The
 * NetQuery class hands OnSetUp its path, a new NetRecive.RequestList and POST, and Build writes a
 * friendReq object holding the token and the account sequence. On the reply side, the
 * recommendFriends array is read by key, and each entry is wrapped in a RecommendListInfo whose
 * properties each look up one field.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	//친구추천 리스트
	public class RequestList : NetQueryData
	{
		public RequestList()
		{
            OnSetUp("/friend/request/list", new NetRecive.RequestList(), eHTTPMethodType.POST);
		}
		public void Build()
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("friendReq");
			writer.WriteObjectStart();

			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);

			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		
	}
}

namespace NetRecive
{
    // 친구추천 리스트
    public class RequestList : NetReciveData
    {
        public RequestList()
        {
        }

		/// <summary>
		/// Member names are turned into JSON keys with ToString, so renaming one changes the key
		/// read from the reply; Count is not looked up.
		/// </summary>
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

		public JSONObject[] recommendFriends {
			get
			{
				return jsonData.GetJSONArray( eType.recommendFriends.ToString());
			}
		}

		public int MaxCount
		{
			get
			{
				if (recommendFriends != null)
				{
					return recommendFriends.Length;
				}
				return 0;
			}
		}

		/// <summary>
		/// Returns null for any index below 0 or at or past MaxCount, so when the array is absent
		/// (MaxCount 0) every index yields null.
		/// </summary>
		public RecommendListInfo GetInGameFriendInfo( int index)
		{
			if (index < 0 || index >= MaxCount)
			{
				return null;
			}
			return new RecommendListInfo( recommendFriends[index]);
		}

		public class RecommendListInfo
		{
			private readonly JSONObject _recommendFriendInfo;

			public RecommendListInfo( JSONObject _source)
			{
				this._recommendFriendInfo = _source;
			}

			public long targetAccountSeq
			{
				get { return _recommendFriendInfo.GetLong( eType.targetAccountSeq.ToString()); }
			}

			public string nickName
			{
				get { return _recommendFriendInfo.GetString( eType.nickName.ToString()); }
			}
			
			public int lastLoginTime
			{
				get { return _recommendFriendInfo.GetInt( eType.lastLoginTime.ToString()); }
			}
			
			public int carNo
			{
				get { return _recommendFriendInfo.GetInt( eType.carNo.ToString()); }
			}
			
			public string carClass
			{
				get { return _recommendFriendInfo.GetString( eType.carClass.ToString()); }
			}
		}
	}
}
