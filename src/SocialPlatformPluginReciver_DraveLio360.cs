/*
 * Handles the 360 variant's plugin callbacks with its own wrappers for a flatter JSON layout,
 * where keys such as id, nick, avatar and qid sit directly on each entry instead of under a
 * profile object. The three overrides follow the base flow: parse, write into
 * SocialPlatformDataBase.instance, then build a success ResponseResult. The user info and app
 * friend overrides then pass that result to SocialPlatform.instance. Unlike the base receiver, the
 * app friend override adds to the friend list without resetting it first.
 */
using System.Collections.Generic;
using Network;
using UnityEngine;

public class SocialPlatformPluginReciver_DraveLio360 : SocialPlatformPluginReciver_DraveLio
{
	public override void SucceedGetUserInfo(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log(name + "SucceedGetUserInfo :" + arg);
		}
		// Parses with LocalUser_360, whose keys (id, cn, name, avatar) differ from the base
		// LocalUser.
		SocialPlatformPluginReciver_DraveLio360.LocalUser_360 localUser = new SocialPlatformPluginReciver_DraveLio360.LocalUser_360(arg);
		SocialPlatformData.SocialPlatformUserData socialPlatformUserData = SocialPlatformDataBase.instance.userData;
		socialPlatformUserData.Reset();
		// userID comes from the id key and gameServerUserID from cn, so the two can differ here,
		// unlike in the base receiver.
		socialPlatformUserData.userID = localUser.user_id;
		socialPlatformUserData.gameServerUserID = localUser.cn;
		// The nickname field takes the name property (key name), not the nickname property (key
		// nick).
		socialPlatformUserData.nickName = localUser.name;
		socialPlatformUserData.profileImageUrl = localUser.profile_image_url;
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		SocialPlatform.instance.GetUserInfo_Response(responseResult);
	}

	public override void SuccessAppFriendList(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log(name + "SuccessAppFriendList :" + arg);
		}
		// FriendList_360 flattens grouped data arrays, so friendList.appFriendList may combine
		// entries from several groups.
		SocialPlatformPluginReciver_DraveLio360.FriendList_360 friendList = new SocialPlatformPluginReciver_DraveLio360.FriendList_360(arg);
		SocialPlatformData.SocialPlatformFriendDataList socialPlatformFriendDataList = SocialPlatformDataBase.instance.friendDataList;
		// No Reset before this loop: app friends are added to whatever the list already holds.
		for (int i = 0; i < friendList.appFriendList.Count; i++)
		{
			SocialPlatformPluginReciver_DraveLio360.FriendInfo_360 friendInfo = friendList.appFriendList[i];
			SocialPlatformData.DraveLio360.AppFriendData appFriendData = new SocialPlatformData.DraveLio360.AppFriendData();
			appFriendData.userID = friendInfo.user_id;
			// server_id reads the cn key, giving a game server ID separate from the id-based user
			// ID.
			appFriendData.gameServerUserID = friendInfo.server_id;
			appFriendData.nickName = friendInfo.nickname;
			appFriendData.profileImageUrl = friendInfo.profile_image_url;
			appFriendData.isSupportedDevice = true;
			appFriendData.isMessageBlocked = false;
			socialPlatformFriendDataList.AddFriendData(true, appFriendData);
		}
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		SocialPlatform.instance.GetAppFriends_Response(responseResult);
	}

	public override void SuccessNoneAppFriendList(string arg)
	{
		SocialPlatformPluginReciver_DraveLio360.NonAppFriendList_360 nonAppFriendList = new SocialPlatformPluginReciver_DraveLio360.NonAppFriendList_360(arg);
		SocialPlatformData.SocialPlatformFriendDataList socialPlatformFriendDataList = SocialPlatformDataBase.instance.friendDataList;
		for (int i = 0; i < nonAppFriendList.nonfriendList.Count; i++)
		{
			SocialPlatformPluginReciver_DraveLio360.NonFriendInfo_360 nonFriendInfo = nonAppFriendList.nonfriendList[i];
			SocialPlatformData.DraveLio360.NoneAppFriendData noneAppFriendData = new SocialPlatformData.DraveLio360.NoneAppFriendData();
			// Non-app friends are keyed by the qid value rather than id.
			noneAppFriendData.userID = nonFriendInfo.user_id;
			noneAppFriendData.nickName = nonFriendInfo.nickname;
			noneAppFriendData.phoneNumber = nonFriendInfo.phone;
			// The image URL is always empty; NonFriendInfo_360 has no avatar property.
			noneAppFriendData.profileImageUrl = string.Empty;
			noneAppFriendData.isSupportedDevice = true;
			noneAppFriendData.isMessageBlocked = false;
			socialPlatformFriendDataList.AddFriendData(false, noneAppFriendData);
		}
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
	}

	/// <summary>
	/// Wraps the 360 user info JSON with flat keys; user_id reads id, while cn is a separate key.
	/// </summary>
	public class LocalUser_360
	{
		private readonly JSONObject mJson;

		public LocalUser_360(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("LocalUser jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
		}

		public string user_id
		{
			get
			{
				return mJson.GetString("id");
			}
		}

		public string cn
		{
			get
			{
				return mJson.GetString("cn");
			}
		}

		public string name
		{
			get
			{
				return mJson.GetString("name");
			}
		}

		public string profile_image_url
		{
			get
			{
				return mJson.GetString("avatar");
			}
		}

		public string nickname
		{
			get
			{
				return mJson.GetString("nick");
			}
		}
	}

	/// <summary>
	/// Parses a single app friend from its own JSON string, reading flat keys id, cn, nick, phone
	/// and avatar.
	/// </summary>
	public class AppFriendInfo
	{
		private readonly JSONObject mJson;

		public AppFriendInfo(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("AppFriendInfo jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
		}

		public string user_id
		{
			get
			{
				return mJson.GetString("id");
			}
		}

		public string server_id
		{
			get
			{
				return mJson.GetString("cn");
			}
		}

		public string nickname
		{
			get
			{
				return mJson.GetString("nick");
			}
		}

		public string phone
		{
			get
			{
				return mJson.GetString("phone");
			}
		}

		public string face
		{
			get
			{
				return mJson.GetString("avatar");
			}
		}
	}

	/// <summary>
	/// Parses a single non-app friend from its own JSON string; is_invited is returned as a string,
	/// not a boolean.
	/// </summary>
	public class NoneAppFriendInfo
	{
		private readonly JSONObject mJson;

		public NoneAppFriendInfo(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("NoneAppFriendInfo jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
		}

		public string user_id
		{
			get
			{
				return mJson.GetString("qid");
			}
		}

		public string phone
		{
			get
			{
				return mJson.GetString("phone");
			}
		}

		public string is_invited
		{
			get
			{
				return mJson.GetString("is_invited");
			}
		}

		public string nickname
		{
			get
			{
				return mJson.GetString("nick");
			}
		}
	}

	/// <summary>
	/// Flattens a two-level layout: app_friends_info is an array of groups, each with its own data
	/// array. For example, groups holding 2 and 3 entries yield 5 FriendInfo_360 items in group
	/// order.
	/// </summary>
	public class FriendList_360
	{
		private readonly JSONObject mJson;

		public List<FriendInfo_360> appFriendList = new List<FriendInfo_360>();

		public FriendList_360(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
			JSONObject[] friendsInfoArray = mJson.GetJSONArray("app_friends_info");
			appFriendList.Clear();
			if (friendsInfoArray == null)
			{
				return;
			}
			foreach (JSONObject friendsInfo in friendsInfoArray)
			{
				JSONObject[] dataArray = friendsInfo.GetJSONArray("data");
				// A group with no data array is skipped, and the remaining groups are still read.
				if (dataArray == null)
				{
					continue;
				}
				foreach (JSONObject jsonObject in dataArray)
				{
					appFriendList.Add(new FriendInfo_360(jsonObject));
				}
			}
		}
	}

	/// <summary>
	/// Reads the top-level data array and wraps each element as a NonFriendInfo_360; with no array,
	/// the list stays empty.
	/// </summary>
	public class NonAppFriendList_360
	{
		private readonly JSONObject mJson;

		public List<NonFriendInfo_360> nonfriendList = new List<NonFriendInfo_360>();

		public NonAppFriendList_360(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
			JSONObject[] dataArray = mJson.GetJSONArray("data");
			nonfriendList.Clear();
			if (dataArray == null)
			{
				return;
			}
			foreach (JSONObject jsonObject in dataArray)
			{
				nonfriendList.Add(new NonFriendInfo_360(jsonObject));
			}
		}
	}

	/// <summary>
	/// Wraps one app friend entry whose fields are read directly from the element, with no nested
	/// profile object.
	/// </summary>
	public class FriendInfo_360
	{
		private readonly JSONObject mJson;

		public FriendInfo_360(JSONObject jsonObject)
		{
			// A null entry logs an error and requests an editor pause, but it is still stored.
			if (jsonObject == null)
			{
				UnityEngine.Debug.LogError("jsonObject is null.");
				UnityEngine.Debug.Break();
			}
			mJson = jsonObject;
		}

		public string user_id
		{
			get
			{
				return mJson.GetString("id");
			}
		}

		public string phone
		{
			get
			{
				return mJson.GetString("phone");
			}
		}

		public string nickname
		{
			get
			{
				return mJson.GetString("nick");
			}
		}

		public string profile_image_url
		{
			get
			{
				return mJson.GetString("avatar");
			}
		}

		public string server_id
		{
			get
			{
				return mJson.GetString("cn");
			}
		}
	}

	/// <summary>
	/// Wraps one non-app friend entry keyed by qid, with phone and nick on the same object.
	/// </summary>
	public class NonFriendInfo_360
	{
		private readonly JSONObject mJson;

		public NonFriendInfo_360(JSONObject jsonObject)
		{
			if (jsonObject == null)
			{
				UnityEngine.Debug.LogError("jsonObject is null.");
				UnityEngine.Debug.Break();
			}
			mJson = jsonObject;
		}

		public string user_id
		{
			get
			{
				return mJson.GetString("qid");
			}
		}

		public string phone
		{
			get
			{
				return mJson.GetString("phone");
			}
		}

		public string nickname
		{
			get
			{
				return mJson.GetString("nick");
			}
		}

		/// <summary>
		/// Reads the is_invited key as a boolean through GetBoolean.
		/// </summary>
		public bool message_blocked
		{
			get
			{
				return mJson.GetBoolean("is_invited");
			}
		}
	}
}
