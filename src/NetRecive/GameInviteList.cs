/*
 * Reads the recommended-friend reply: the recommendFriends array, its count, and an
 * InGameInviteInfo wrapper for each entry. GetInGameInviteInfo returns null for an index below
 * zero or at or past the count, so a missing array gives null for every index. The wrapper turns
 * the server's one-based carNo into a zero-based one. The properties and methods at the end are
 * aliases for the same values.
 */
using UnityEngine;

namespace NetRecive
{
	public class GameInviteList : NetReciveData
	{
		public enum eType
		{
			recommendFriends,	//推薦フレンド
			targetAccountSeq,	//対象アカウントシーケンス
			carNo,				//車No
			carClass,			//車クラス
			lastLoginTime,		//最終ログイン日時
			nickName,			//ニックネーム
			Count,
		};

		public GameInviteList ()
		{
		}


		public JSONObject[] recommendFriends
		{
			get { return jsonData.GetJSONArray(eType.recommendFriends.ToString()); }
		}

		public int recommendFriendsCount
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
		/// Bounds are checked against recommendFriendsCount, which is 0 when the array is null.
		/// </summary>
		public InGameInviteInfo GetInGameInviteInfo(int index)
		{
			if (index < 0 || index >= recommendFriendsCount)
			{
				return null;
			}
			return new InGameInviteInfo(recommendFriends[index]);
		}

		public class InGameInviteInfo
		{
			readonly JSONObject jsonObj;

			public InGameInviteInfo(JSONObject jObj)
			{
				this.jsonObj = jObj;
			}

			public long targetAccountSeq
			{
				get
				{
					return jsonObj.GetLong(eType.targetAccountSeq.ToString());
				}
			}

			/// <summary>
			/// Subtracting one undoes the +1 applied in NetQuery.GameStart, so a value read here
			/// can be passed back as is.
			/// </summary>
			public int carNo
			{
				get
				{
                    return (jsonObj.GetInt(eType.carNo.ToString()) - 1);     // サーバからのCarNoは1〜4 開発で扱いlは0〜3 
				}
			}

			public string carClass
			{
				get
				{
					return jsonObj.GetString(eType.carClass.ToString());
				}
			}

			public int lastLoginTime
			{
				get
				{
					return jsonObj.GetInt(eType.lastLoginTime.ToString());
				}
			}

			public string nickName
			{
				get
				{
					return jsonObj.GetString(eType.nickName.ToString());
				}
			}
			/// <summary>
			/// These four are aliases: accountSeq for targetAccountSeq, carType for carClass,
			/// dtLastLogin for lastLoginTime, nick for nickName.
			/// </summary>
			public long accountSeq { get { return targetAccountSeq; } }
			public string carType { get { return carClass; } }
			public int dtLastLogin { get { return lastLoginTime; } }
			public string nick { get { return nickName; } }
		}
		/// <summary>
		/// friendCount and GetFriendInfo forward to the count and the null-guarded lookup.
		/// </summary>
		public int friendCount { get { return recommendFriendsCount; } }
		public InGameInviteInfo GetFriendInfo(int index) { return GetInGameInviteInfo(index); }
	}
}
