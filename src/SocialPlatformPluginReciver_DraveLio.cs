/*
 * Turns JSON strings from the native plugin into the shared social data store and reports the
 * outcome to the platform. Each callback parses its argument with a nested wrapper class whose
 * properties read keys from a JSONObject on every access. It then copies the fields into
 * SocialPlatformDataBase.instance and builds a success ResponseResult. The user info and app
 * friend callbacks reset their part of the store first and pass the result to
 * SocialPlatform.instance. The non-app friend callback appends without resetting, so its entries
 * join whatever the list already holds.
 */
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;

public class SocialPlatformPluginReciver_DraveLio : SocialPlatformPluginReciver
{
	/// <summary>
	/// Resets the stored user record, then fills it from the parsed JSON; the platform is notified
	/// only after every field is written.
	/// </summary>
	public override void SucceedGetUserInfo(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log(name + "SucceedGetUserInfo :" + arg);
		}
		SocialPlatformPluginReciver_DraveLio.LocalUser localUser = new SocialPlatformPluginReciver_DraveLio.LocalUser(arg);
		SocialPlatformData.SocialPlatformUserData socialPlatformUserData = SocialPlatformDataBase.instance.userData;
		socialPlatformUserData.Reset();
		// LocalUser reads both user_id and cn from the same cn key, so userID and gameServerUserID
		// end up with equal values.
		socialPlatformUserData.userID = localUser.user_id;
		socialPlatformUserData.gameServerUserID = localUser.cn;
		socialPlatformUserData.nickName = localUser.nickname;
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
		SocialPlatformPluginReciver_DraveLio.FriendList friendList = new SocialPlatformPluginReciver_DraveLio.FriendList(arg);
		SocialPlatformData.SocialPlatformFriendDataList socialPlatformFriendDataList = SocialPlatformDataBase.instance.friendDataList;
		// The app friend list is reset here, so each call replaces the previous app friends rather
		// than adding to them.
		socialPlatformFriendDataList.Reset();
		for (int i = 0; i < friendList.appFriendList.Count; i++)
		{
			SocialPlatformPluginReciver_DraveLio.FriendInfo friendInfo = friendList.appFriendList[i];
			// Each entry becomes a DraveLio360 AppFriendData, with the friend's cn value filling
			// both the user ID and the game server ID.
			SocialPlatformData.DraveLio360.AppFriendData appFriendData = new SocialPlatformData.DraveLio360.AppFriendData();
			appFriendData.userID = friendInfo.user_id;
			appFriendData.gameServerUserID = friendInfo.user_id;
			appFriendData.nickName = friendInfo.nickname;
			if (Glocalization.instance.spec.isDebugLog)
			{
				UnityEngine.Debug.Log("appfriendlist nickname = " + friendInfo.nickname);
			}
			appFriendData.profileImageUrl = friendInfo.profile_image_url;
			// These flags are not read from the JSON; every app friend is stored as on a supported
			// device and not message blocked.
			appFriendData.isSupportedDevice = true;
			appFriendData.isMessageBlocked = false;
			// The first argument is true here and false in the non-app callback, which adds to the
			// same list.
			socialPlatformFriendDataList.AddFriendData(true, appFriendData);
		}
		socialPlatformFriendDataList.DebugPrint();
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		SocialPlatform.instance.GetAppFriends_Response(responseResult);
	}

	public override void SuccessNoneAppFriendList(string arg)
	{
		SocialPlatformPluginReciver_DraveLio.NonAppFriendList nonAppFriendList = new SocialPlatformPluginReciver_DraveLio.NonAppFriendList(arg);
		// No Reset here: non-app friends are appended after any entries already in the list.
		SocialPlatformData.SocialPlatformFriendDataList socialPlatformFriendDataList = SocialPlatformDataBase.instance.friendDataList;
		for (int i = 0; i < nonAppFriendList.nonfriendList.Count; i++)
		{
			SocialPlatformPluginReciver_DraveLio.NonFriendInfo nonFriendInfo = nonAppFriendList.nonfriendList[i];
			SocialPlatformData.DraveLio360.NoneAppFriendData noneAppFriendData = new SocialPlatformData.DraveLio360.NoneAppFriendData();
			noneAppFriendData.userID = nonFriendInfo.user_id;
			noneAppFriendData.nickName = nonFriendInfo.nickname;
			noneAppFriendData.phoneNumber = nonFriendInfo.phone;
			// Non-app friends get an empty image URL even though NonFriendInfo exposes one.
			noneAppFriendData.profileImageUrl = string.Empty;
			noneAppFriendData.isSupportedDevice = true;
			noneAppFriendData.isMessageBlocked = false;
			socialPlatformFriendDataList.AddFriendData(false, noneAppFriendData);
		}
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
	}

	/// <summary>
	/// Wraps the user info JSON; every property reads its key from the parsed object each time it
	/// is accessed.
	/// </summary>
	[Serializable]
	public class LocalUser
	{
		private readonly JSONObject mJson;

		public LocalUser(string jsonString)
		{
			// An empty string logs an error and asks the editor to pause, but construction
			// continues and still parses the string.
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("LocalUser jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
		}

		/// <summary>
		/// Reads the cn key, the same key as the cn property below.
		/// </summary>
		public string user_id
		{
			get
			{
				return mJson.GetString("cn");
			}
		}

		public string cn
		{
			get
			{
				return mJson.GetString("cn");
			}
		}

		/// <summary>
		/// Reads the same nickname key as the nickname property.
		/// </summary>
		public string name
		{
			get
			{
				return mJson.GetString("nickname");
			}
		}

		public string profile_image_url
		{
			get
			{
				return mJson.GetString("profileImageUrl");
			}
		}

		public string nickname
		{
			get
			{
				return mJson.GetString("nickname");
			}
		}

		public string introductryText
		{
			get
			{
				return mJson.GetString("introductryText");
			}
		}
	}

	/// <summary>
	/// Splits one JSON string into two lists: playedList entries go into appFriendList and
	/// unplayedList entries into nonfriendList, each wrapped as a FriendInfo.
	/// </summary>
	[Serializable]
	public class FriendList
	{
		private readonly JSONObject mJson;

		public List<FriendInfo> appFriendList = new List<FriendInfo>();

		public List<FriendInfo> nonfriendList = new List<FriendInfo>();

		public FriendList(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
			if (Glocalization.instance.spec.isDebugLog)
			{
				UnityEngine.Debug.Log("lss friendList = " + jsonString);
			}
			JSONObject[] playedArray = mJson.GetJSONArray("playedList");
			JSONObject[] unplayedArray = mJson.GetJSONArray("unplayedList");
			// Clearing first keeps each list limited to this JSON; when an array is missing its
			// list stays empty.
			appFriendList.Clear();
			if (playedArray != null)
			{
				foreach (JSONObject played in playedArray)
				{
					appFriendList.Add(new FriendInfo(played));
					if (Glocalization.instance.spec.isDebugLog)
					{
						UnityEngine.Debug.Log("appFriendList = " + played.ToString());
					}
				}
			}
			nonfriendList.Clear();
			// The played list is filled before this check, so a missing unplayedList still leaves
			// the app friends in place.
			if (unplayedArray == null)
			{
				return;
			}
			foreach (JSONObject unplayed in unplayedArray)
			{
				nonfriendList.Add(new FriendInfo(unplayed));
				if (Glocalization.instance.spec.isDebugLog)
				{
					UnityEngine.Debug.Log("nonfriendList = " + unplayed.ToString());
				}
			}
		}
	}

	/// <summary>
	/// Wraps one friend entry: the cn value sits at the top level, while the other fields come from
	/// a nested profile object.
	/// </summary>
	[Serializable]
	public class FriendInfo
	{
		private readonly JSONObject mJson;

		private readonly JSONObject profilemJson;

		public FriendInfo(JSONObject jsonObject)
		{
			if (jsonObject == null)
			{
				UnityEngine.Debug.LogError("jsonObject is null.");
				UnityEngine.Debug.Break();
			}
			mJson = jsonObject;
			// The profile object is fetched once here; every property except user_id reads from
			// it.
			profilemJson = mJson.GetJSONObject("profile");
		}

		public string user_id
		{
			get
			{
				return mJson.GetString("cn");
			}
		}

		public string introductryText
		{
			get
			{
				return profilemJson.GetString("introductryText");
			}
		}

		public string nickname
		{
			get
			{
				return profilemJson.GetString("nickname");
			}
		}

		public string profile_image_url
		{
			get
			{
				return profilemJson.GetString("profileImageUrl");
			}
		}

		public string phone
		{
			get
			{
				return profilemJson.GetString("phoneNumber");
			}
		}
	}

	/// <summary>
	/// Same layout as FriendInfo (top-level cn, nested profile), used for entries of the non-app
	/// friend JSON.
	/// </summary>
	public class NonFriendInfo
	{
		private readonly JSONObject mJson;

		private readonly JSONObject profilemJson;

		public NonFriendInfo(JSONObject jsonObject)
		{
			if (jsonObject == null)
			{
				UnityEngine.Debug.LogError("jsonObject is null.");
				UnityEngine.Debug.Break();
			}
			mJson = jsonObject;
			profilemJson = mJson.GetJSONObject("profile");
		}

		public string user_id
		{
			get
			{
				return mJson.GetString("cn");
			}
		}

		public string phone
		{
			get
			{
				return profilemJson.GetString("phoneNumber");
			}
		}

		public string nickname
		{
			get
			{
				return profilemJson.GetString("nickname");
			}
		}

		public string profile_image_url
		{
			get
			{
				return profilemJson.GetString("profileImageUrl");
			}
		}

		public string introductryText
		{
			get
			{
				return profilemJson.GetString("introductryText");
			}
		}
	}

	/// <summary>
	/// Reads the data array of the non-app friend JSON and wraps each element as a NonFriendInfo;
	/// with no array, the list stays empty.
	/// </summary>
	public class NonAppFriendList
	{
		private readonly JSONObject mJson;

		public List<NonFriendInfo> nonfriendList = new List<NonFriendInfo>();

		public NonAppFriendList(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
			JSONObject[] dataArray = mJson.GetJSONArray("data");
			if (Glocalization.instance.spec.isDebugLog)
			{
				// Logs the array reference itself, not the JSON text of its elements.
				UnityEngine.Debug.Log("lss nonappfriends =" + dataArray);
			}
			nonfriendList.Clear();
			if (dataArray == null)
			{
				return;
			}
			foreach (JSONObject jsonObject in dataArray)
			{
				nonfriendList.Add(new NonFriendInfo(jsonObject));
			}
		}
	}
}
