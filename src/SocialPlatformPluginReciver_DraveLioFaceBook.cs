/*
 * Handles callbacks for the FaceBook variant, whose JSON is flat with keys such as user_id,
 * nickname, profile_image_url and messageUserKey. User info also stores a pin ID and message user
 * key. App friends are stored as plain SocialPlatformFriendData records carrying the
 * messageUserKey that the DraveLio Android sender passes to the plugin. Message-send results,
 * success or failure, go through SocialPlatform.instance.SendMessage_Response. Non-app friend
 * handling is inherited from the base receiver.
 */
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;

public class SocialPlatformPluginReciver_DraveLioFaceBook : SocialPlatformPluginReciver_DraveLio
{
	public override void SucceedGetUserInfo(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log(name + "SucceedGetUserInfo :" + arg);
		}
		SocialPlatformPluginReciver_DraveLioFaceBook.LocalUser_FaceBook localUser_FaceBook = new SocialPlatformPluginReciver_DraveLioFaceBook.LocalUser_FaceBook(arg);
		SocialPlatformData.SocialPlatformUserData socialPlatformUserData = SocialPlatformDataBase.instance.userData;
		socialPlatformUserData.Reset();
		socialPlatformUserData.userID = localUser_FaceBook.user_id;
		// The same user_id value fills both the platform user ID and the game server ID.
		socialPlatformUserData.gameServerUserID = localUser_FaceBook.user_id;
		socialPlatformUserData.nickName = localUser_FaceBook.nickname;
		socialPlatformUserData.profileImageUrl = localUser_FaceBook.profile_image_url;
		socialPlatformUserData.pinID = localUser_FaceBook.pin_id;
		socialPlatformUserData.messageUserKey = localUser_FaceBook.messageUserKey;
		// Logs the user record on every call, regardless of the debug flag.
		UnityEngine.Debug.Log("socialUserData =" + socialPlatformUserData.ToString());
		// Hands the user ID to CrittercismAndroid.SetUsername once the store is filled and before
		// the platform is notified.
		CrittercismAndroid.SetUsername(localUser_FaceBook.user_id);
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
		SocialPlatformPluginReciver_DraveLioFaceBook.FriendList friendList = new SocialPlatformPluginReciver_DraveLioFaceBook.FriendList(arg);
		SocialPlatformData.SocialPlatformFriendDataList socialPlatformFriendDataList = SocialPlatformDataBase.instance.friendDataList;
		// Resets the whole friend list, then adds only the played friends parsed from this JSON.
		socialPlatformFriendDataList.Reset();
		for (int i = 0; i < friendList.appFriendList.Count; i++)
		{
			SocialPlatformPluginReciver_DraveLioFaceBook.FriendInfo friendInfo = friendList.appFriendList[i];
			// A plain SocialPlatformFriendData is used, so only the fields set below are filled;
			// device and block flags keep the class defaults.
			SocialPlatformData.SocialPlatformFriendData socialPlatformFriendData = new SocialPlatformData.SocialPlatformFriendData();
			socialPlatformFriendData.userID = friendInfo.user_id;
			socialPlatformFriendData.gameServerUserID = friendInfo.user_id;
			socialPlatformFriendData.nickName = friendInfo.nickname;
			socialPlatformFriendData.profileImageUrl = friendInfo.profile_image_url;
			// messageUserKey is what the DraveLio Android sender later passes to the plugin's
			// SendMessage call for this friend.
			socialPlatformFriendData.messageUserKey = friendInfo.messageUserKey;
			socialPlatformFriendDataList.AddFriendData(true, socialPlatformFriendData);
		}
		socialPlatformFriendDataList.DebugPrint();
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		SocialPlatform.instance.GetAppFriends_Response(responseResult);
	}

	/// <summary>
	/// Stores the raw callback argument as the FBIDList of the result data, wraps it in a success
	/// result and forwards it.
	/// </summary>
	public override void SuccessSendMessage(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log(name + "SuccessSendMessage :" + arg);
		}
		SocialPlatformResponseResult.SendMessageResultData sendMessageResultData = new SocialPlatformResponseResult.SendMessageResultData();
		sendMessageResultData.itemData.FBIDList = arg;
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(sendMessageResultData);
		// Reads the data back out of the result only to log it; the forwarded result is the same
		// object.
		SocialPlatformResponseResult.SendMessageResultData resultData = responseResult.GetResultData<SocialPlatformResponseResult.SendMessageResultData>();
		string fbIdList = resultData.itemData.FBIDList;
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log("rvdata=" + fbIdList);
		}
		SocialPlatform.instance.SendMessage_Response(responseResult);
	}

	public override void FailSendMessage(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log(name + "FailSendMessage :" + arg);
		}
		ResponseResult responseResult = new ResponseResult();
		// The plugin's argument becomes the failure message, with no result data attached.
		responseResult.InitFail(arg, null);
		SocialPlatform.instance.SendMessage_Response(responseResult);
	}

	/// <summary>
	/// Wraps the FaceBook user JSON; note the pin ID key is pinid and the phone key is PhoneNumber.
	/// </summary>
	public class LocalUser_FaceBook
	{
		private readonly JSONObject mJson;

		public LocalUser_FaceBook(string jsonString)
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
				return mJson.GetString("user_id");
			}
		}

		public string messageUserKey
		{
			get
			{
				return mJson.GetString("messageUserKey");
			}
		}

		public string pin_id
		{
			get
			{
				return mJson.GetString("pinid");
			}
		}

		public string nickname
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
				return mJson.GetString("profile_image_url");
			}
		}

		public string phonenumber
		{
			get
			{
				return mJson.GetString("PhoneNumber");
			}
		}
	}

	/// <summary>
	/// Reads only the played_friends array; with no array, appFriendList stays empty.
	/// </summary>
	[Serializable]
	public class FriendList
	{
		private readonly JSONObject mJson;

		public List<FriendInfo> appFriendList = new List<FriendInfo>();

		public FriendList(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				UnityEngine.Debug.LogError("jsonString is empty.");
				UnityEngine.Debug.Break();
			}
			mJson = new JSONObject(jsonString);
			JSONObject[] playedFriends = mJson.GetJSONArray("played_friends");
			appFriendList.Clear();
			if (playedFriends == null)
			{
				return;
			}
			foreach (JSONObject jsonObject in playedFriends)
			{
				appFriendList.Add(new FriendInfo(jsonObject));
			}
		}
	}

	/// <summary>
	/// Wraps one played friend entry, reading flat keys including messageUserKey used for later
	/// message sends.
	/// </summary>
	[Serializable]
	public class FriendInfo
	{
		private readonly JSONObject mJson;

		public FriendInfo(JSONObject jsonObject)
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
				return mJson.GetString("user_id");
			}
		}

		public string messageUserKey
		{
			get
			{
				return mJson.GetString("messageUserKey");
			}
		}

		public string nickname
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
				return mJson.GetString("profile_image_url");
			}
		}

		public string friend_phonenumber
		{
			get
			{
				return mJson.GetString("PhoneNumber");
			}
		}
	}
}
