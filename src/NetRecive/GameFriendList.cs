/*
 * Reads the friend list reply from jsonData: the gameFriends array, its count, and an
 * InGameFriendInfo wrapper for each entry. The wrappers read their fields using the enum member
 * names as keys. GetInGameFriendInfo returns null for an index below zero or at or past the count,
 * which covers a missing array, since the count is then 0. length and GetInfo are aliases for the
 * count and the lookup.
 */
using UnityEngine;

namespace NetRecive
{
	public class GameFriendList : NetReciveData
	{
		public enum eType
		{
			gameFriends,	//ゲームフレンド
			accountSeq,		//アカウントシーケンス
			nickName,		//ニックネーム
			pictureUrl,		//プロフィール画像URI
			lastLoginTime,	//最終ログイン日時
			isDelete,		//削除フラグ
			Count,
		};

		public GameFriendList ()
		{
		}

		public JSONObject[] gameFriends
		{
			get { return jsonData.GetJSONArray(eType.gameFriends.ToString()); }
		}

		public int gameFriendsCount
		{
			get
			{
				if (gameFriends != null)
				{
					return gameFriends.Length;
				}

				return 0;
			}
		}
	
		public InGameFriendInfo GetInGameFriendInfo(int index)
		{
			// With 2 friends, indexes 0 and 1 return wrappers, while -1 and 2 return null.
			if (index < 0 || index >= gameFriendsCount)
			{
				return null;
			}
			return new InGameFriendInfo(gameFriends[index]);
		}

		/// <summary>
		/// Holds one gameFriends element and reads each field from it on every property access.
		/// </summary>
		public class InGameFriendInfo
		{
			readonly JSONObject jsonObj;

			public InGameFriendInfo(JSONObject jObj)
			{
				this.jsonObj = jObj;
			}

			public long accountSeq
			{
				get
				{
					return jsonObj.GetLong(eType.accountSeq.ToString());
				}
			}

			public string nickName
			{
				get
				{
					return jsonObj.GetString(eType.nickName.ToString());
				}
			}


			public string pictureUrl
			{
				get
				{
					return jsonObj.GetString(eType.pictureUrl.ToString());
				}
			}


			public int lastLoginTime
			{
				get
				{
					return jsonObj.GetInt(eType.lastLoginTime.ToString());
				}
			}

			public bool isDelete
			{
				get
				{
					return jsonObj.GetBoolean(eType.isDelete.ToString());
				}
			}
			/// <summary>
			/// The lower-case nickname is an alias of nickName.
			/// </summary>
			public string nickname { get { return nickName; } }
		}
		public int length { get { return gameFriendsCount; } }
		public InGameFriendInfo GetInfo(int index) { return GetInGameFriendInfo(index); }
	}
}
