/*
 * Turns callback strings from the Kakao plugin into entries in SocialPlatformDataBase, then
 * reports to SocialPlatform.instance. SucceedGetUserInfo refills the user record and saves the
 * nickname to PlayerPrefs. SuccessAppFriendList rebuilds the friend list from the played and
 * unplayed arrays. The two send-message callbacks route one result to either the message or the
 * invite response, depending on the current request command. The nested LocalUser, FriendList and
 * FriendInfo classes keep the parsed JSONObject and read a field from it on each property access.
 */
using UnityEngine;
using System.Collections.Generic;
using SocialPlatformData;

public class SocialPlatformPluginReciver_Kakao : SocialPlatformPluginReciver
{
	public SocialPlatformPluginReciver_Kakao()
	{
	}

	#region SocialPlatformPluginReciver implement.

	public override void SucceedGetUserInfo(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log (base.name + "SucceedGetUserInfo :" + arg); }

		LocalUser localUser = new LocalUser(arg);
		
		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;
		// Clears the previous user's ID, nickname and image URL first. The game-server ID is set
		// right below, while messageUserKey and pinID keep whatever they held.
		userData.Reset();
		userData.userID = localUser.user_id;
		// The game-server user ID gets the same Kakao user ID string, so both IDs match for this
		// user.
		userData.gameServerUserID = localUser.user_id;
		userData.nickName = localUser.nickname;
		userData.profileImageUrl = localUser.profile_image_url;

		// Passed on before GetUserInfo_Response is called below.
		DraveLioervice.instance.SetUserid (userData.userID);

		// The nickname is also saved under the PlayerPrefs key "nickname".
		PlayerPrefs.SetString ("nickname",userData.nickName);
		
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("user_id : " + userData.userID); }

		//User data를 받아 왔으니 성공했다고 보고한다.
		ResponseResult result = new ResponseResult();
		result.InitSuccess();

		SocialPlatform.instance.GetUserInfo_Response( result );
	}

	public override void SuccessAppFriendList(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log (base.name + "SuccessAppFriendList :" + arg); }
		
		FriendList friendList = new FriendList(arg);


		SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;
		// Empties the stored list before refilling, so it holds only this callback's data;
		// isRecivedAppFriendList is not touched here.
		friendDataList.Reset();
		
		for( int i = 0; i < friendList.appFriendList.Count; i++ )
		{
			FriendInfo friendInfo = friendList.appFriendList[i];
			
			SocialPlatformData.SocialPlatformFriendData newFriend = new SocialPlatformData.SocialPlatformFriendData();
			newFriend.userID = friendInfo.user_id;
			// Using the Kakao user ID as game-server ID lets GetAppFriendDataForGameServerID find
			// app friends by that same string.
			newFriend.gameServerUserID = friendInfo.user_id;
			newFriend.nickName = friendInfo.nickname;
			newFriend.profileImageUrl = friendInfo.profile_image_url;
            newFriend.isSupportedDevice = friendInfo.supported_device;
            newFriend.isMessageBlocked = friendInfo.message_blocked;
			
			friendDataList.AddFriendData( true, newFriend );
		}
		
		for( int i = 0; i < friendList.nonfriendList.Count; i++ )
		{
			FriendInfo kakaofriendInfo = friendList.nonfriendList[i];
			
			// Unplayed friends are built as SocialPlatformNoneAppFriendData, and their
			// gameServerUserID stays at the empty-string default.
			SocialPlatformData.SocialPlatformNoneAppFriendData newFriend = new SocialPlatformData.SocialPlatformNoneAppFriendData();
			newFriend.userID = kakaofriendInfo.user_id;
			newFriend.nickName = kakaofriendInfo.nickname;
			newFriend.profileImageUrl = kakaofriendInfo.profile_image_url;
			newFriend.isSupportedDevice = kakaofriendInfo.supported_device;
			newFriend.isMessageBlocked = kakaofriendInfo.message_blocked;
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("kakaofriendInfo.nickname =" + kakaofriendInfo.nickname + "kakaofriendInfo.supported_device =" + kakaofriendInfo.supported_device); }
			
			// With isAppFriend false, AddFriendData stores nothing, so after this loop the list
			// holds only the played friends.
			friendDataList.AddFriendData( false, newFriend );
		}

		// Prints only when the debug-log flag is on.
		friendDataList.DebugPrint ();
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();

		SocialPlatform.instance.GetAppFriends_Response( result );
	}	
	
	public override void SuccessSendMessage(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log (base.name + "SuccessSendMessage :" + arg); }
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();

		// The plugin reports invites and messages through the same callback, as the Android sender
		// calls "SendMessage" for both. So the pending command decides the target:
		// Command_SendMessage goes to SendMessage_Response, any other value to
		// InviteFriend_Response.
		if( SocialPlatform.instance.currentRequestCommand == SocialPlatform.eCurrnetRequestCommand.Command_SendMessage )
		{
			SocialPlatform.instance.SendMessage_Response( result );
		}
		else
		{
			SocialPlatform.instance.InviteFriend_Response( result );
		}
	}
	


	public override void FailSendMessage(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log (base.name + "FailSendMessage :" + arg); }

		ResponseResult result = new ResponseResult();
		// The failure carries an empty message; the arg text is only logged above.
		result.InitFail( string.Empty );


		if( SocialPlatform.instance.currentRequestCommand == SocialPlatform.eCurrnetRequestCommand.Command_SendMessage )
		{
			SocialPlatform.instance.SendMessage_Response( result );
		}
		else
		{
			SocialPlatform.instance.InviteFriend_Response( result );
		}
	}

	#endregion	

	#region Net And Json Data Extension.

	[System.Serializable]
	public class LocalUser
	{	
		private readonly JSONObject mJson;
		
		public LocalUser( string jsonString )
		{
			// An empty string logs an error and pauses the editor through Debug.Break, but the
			// constructor still goes on to parse it.
			if( string.IsNullOrEmpty( jsonString ) ) 
			{ 
				UnityEngine.Debug.LogError("jsonString is empty."); 
				UnityEngine.Debug.Break();
			} //if
			
			mJson = new JSONObject( jsonString );
		}
		
		public string user_id
		{
			get 
			{
				// Read as a long and turned into its decimal string, e.g. 12345 becomes "12345".
				return mJson.GetLong("user_id").ToString();
			}
		} //user_id

		public string nickname
		{
			get 
			{
				return mJson.GetString("nickname");
			}
		} //nickname
		
		public string profile_image_url
		{
			get 
			{
				return mJson.GetString("profile_image_url");
			}
		} //profile_image_url
	}


	[System.Serializable]
	public class FriendList
	{
		private readonly JSONObject mJson;
		
		public List<FriendInfo>	appFriendList = new List<FriendInfo>();
		public List<FriendInfo>	nonfriendList = new List<FriendInfo>();
		
		public FriendList( string jsonString )
		{
			if( string.IsNullOrEmpty( jsonString ) ) 
			{ 
				UnityEngine.Debug.LogError("jsonString is empty."); 
				UnityEngine.Debug.Break();
			} //if
			
			mJson = new JSONObject( jsonString );
			
			// Either key may be missing; a null array just leaves the matching list empty.
			JSONObject[] played_friends = mJson.GetJSONArray( "played_friends" );
			JSONObject[] unplayed_friends = mJson.GetJSONArray( "unplayed_friends" );
			appFriendList.Clear();
			
			if( played_friends != null )
			{
				foreach( JSONObject node in played_friends )
				{
					// Each node is wrapped as is; its fields are read only when a FriendInfo
					// property is accessed.
					appFriendList.Add( new FriendInfo( node ) );
				} //foreach
			} //if
			
			nonfriendList.Clear();
			
			if( unplayed_friends != null )
			{
				foreach( JSONObject node in unplayed_friends )
				{
					nonfriendList.Add( new FriendInfo( node ) );
				} //foreach
			} //if
		} //FriendList
	} //FriendList
	
	
	[System.Serializable]
	public class FriendInfo
	{
		private readonly JSONObject mJson;
		
		public FriendInfo( JSONObject jsonObject )
		{
			if( jsonObject == null ) 
			{ 
				UnityEngine.Debug.LogError("jsonObject is null."); 
				UnityEngine.Debug.Break();
			} //if
			
			mJson = jsonObject;
		}
		
		public string user_id
		{
			get 
			{
				return mJson.GetLong("user_id").ToString();	//카카오톡 ID.
			}
		} //user_id


		public string nickname
		{
			get 
			{
				return mJson.GetString("nickname");		// 유저 닉네임
			}
		} //nickname

		public string profile_image_url
		{
			get 
			{
				return mJson.GetString("profile_image_url");	// 유저 프로필사진 URL
			}
		} //profile_image_url

		public string friend_nickname
		{
			get 
			{
				return mJson.GetString("friend_nickname");	// 카카오톡 친구 닉네임
			}
		} //friend_nickname

		public bool supported_device
		{
			get 
			{
				// Read as a JSON boolean through GetBoolean each time the property is used.
				return mJson.GetBoolean("supported_device");	// 게임이 설치된 단말에서 메시지 수신 가능 여부
			}
		} //supported_device


		public bool message_blocked
		{
			get 
			{
				return mJson.GetBoolean("message_blocked");		// 메시지 차단 여부
			}
		} //message_blocked
	} //FriendInfo
	#endregion //Net And Json Data Extension
} //SocialPlatformPluginReciver_Kakao
