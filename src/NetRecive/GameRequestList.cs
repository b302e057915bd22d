/*
 * Reads the pending friend request reply. It also uses the array key "recommendFriends", with the
 * same entry fields as the invite list. GetInGameRequestInfo wraps one entry, or returns null for
 * an index below zero or at or past the count. The wrapper's carNo is the server value minus one.
 */
using UnityEngine;

namespace NetRecive
{
	public class GameRequestList : NetReciveData
	{
		public enum eType
		{
			recommendFriends,	//フレンド申請中
			targetAccountSeq,	//対象アカウントシーケンス
			carNo,				//車No
			carClass,			//車クラス
			lastLoginTime,		//最終ログイン日時
			nickName,			//ニックネーム
			Count,
		};

		public GameRequestList ()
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
		/// With 3 entries, only indexes 0 to 2 return a wrapper. When the array is missing, every
		/// index returns null.
		/// </summary>
		public InGameRequestInfo GetInGameRequestInfo(int index)
		{
			if (index < 0 || index >= recommendFriendsCount)
			{
				return null;
			}
			return new InGameRequestInfo(recommendFriends[index]);
		}

		/// <summary>
		/// Wraps one array entry and reads fields from it on every access, using the enum member
		/// names as keys.
		/// </summary>
		public class InGameRequestInfo
		{
			readonly JSONObject jsonObj;

			public InGameRequestInfo(JSONObject jObj)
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
		}
	}
}
