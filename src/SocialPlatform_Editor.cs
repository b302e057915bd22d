/*
 * Answers every social-platform request locally for editor runs. Each override calls the base
 * method, then at once reports to SocialPlatform.instance through the matching _Response method,
 * with no native call. Login, guest login, register, logout, unregister and send-message always
 * succeed. GetUserInfo and GetAppFriends fill SocialPlatformDataBase from ChaConfiguration's
 * edit-mode login settings. InviteFriend replies as if every stored app friend had been picked.
 */
using UnityEngine;
using System;
using SocialPlatformData;
using static ResponseHandle;

public class SocialPlatform_Editor : SocialPlatform
{
	public SocialPlatform_Editor()
	{
	}

	#region IChasinPlatform 구현.
	public override void Initialize( Handle handle, bool isLogOn )
	{
		base.Initialize( handle, isLogOn );
		
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.Initialize"); }
		
		ResponseResult result = new ResponseResult();
		// Initialize reports success with the DoLogin success type attached.
		SocialPlatformResponseResult.Initialize initSuccess = new SocialPlatformResponseResult.Initialize( SocialPlatformResponseResult.eSuccessType.DoLogin );
		result.InitSuccess( initSuccess );
		
		SocialPlatform.instance.Initialize_Response( result );
	}

	public override void Login(Handle handle)
	{
		base.Login( handle );
		
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.Login"); }
        
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.Login_Response( result );
	}

	public override void GuestLogin(Handle handle)
	{
		base.GuestLogin( handle );
        
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.GuestLogin"); }
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.GuestLogin_Response( result );
	}

	public override void Register(Handle handle)
	{
		base.Register( handle );
		
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.Register"); }
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.Register_Response( result );
	}

	public override void Logout(Handle handle)
	{
		base.Logout( handle );
		
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.Logout"); }
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.Logout_Response( result );
	}

	public override void GetUserInfo(Handle handle)
	{
		base.GetUserInfo( handle );

		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.GetUserInfo"); }
        
		// User data setting.
		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;
		// The edit-mode login ID serves as both user ID and game-server ID.
		userData.userID = ChaConfiguration.instance.editModeLoginID;
		userData.gameServerUserID = ChaConfiguration.instance.editModeLoginID;
		// The nickname is the fixed text followed by the login index, e.g. index 2 appends "2".
		userData.nickName = "Me EM_Me EM_Me EM_Me EM_Me EM_" + ChaConfiguration.instance.m_EditModeLoginIndex;
		userData.profileImageUrl = string.Empty;

		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.GetUserInfo_Response( result );
	}

	public override void GetAppFriends(Handle handle)
	{
		base.GetAppFriends( handle );

		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.GetFriends"); }
		
		// Add friend data
		SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;
		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;

		// Each configured login ID other than the current user's becomes an app friend. Empty
		// slots and the ID equal to userData.userID are skipped.
		for( int i = 0; i < ChaConfiguration.instance.m_EditModeLoginIDArray.Length; i++ )
		{
			// 로그인 되지 않은 친구 아이디는 넘김.
			string gameServerID = ChaConfiguration.instance.m_EditModeLoginIDArray[i];
			if( string.IsNullOrEmpty( gameServerID ) ) { continue; }

			// 내 아이디는 넘김.
			if( gameServerID == userData.userID ) { continue; }

			// 친구데이터 추가.
			SocialPlatformData.SocialPlatformFriendData newFriend = new SocialPlatformData.SocialPlatformFriendData();
			newFriend.userID = gameServerID;
			newFriend.gameServerUserID = gameServerID;
			// The nickname uses the array index, so the entry from slot 3 is "EM_3" even when
			// earlier slots were skipped.
			newFriend.nickName = "EM_" + i;
			newFriend.profileImageUrl = string.Empty;
			// Entries are appended without clearing the list, so a second call adds the same IDs
			// again; lookups then return the first copy.
			friendDataList.AddFriendData( true, newFriend );
		}

		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.GetAppFriends_Response( result );
	}

	public override void Unregister(Handle handle )
	{
		base.Unregister( handle );
		
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.Unregister"); }
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.Unregister_Response( result );
	}

	public override string GetAssessToken()
	{
		return base.GetAssessToken();
	}

	public override string GetClientID()
	{
		return base.GetClientID();
	}

	/// <summary>
	/// Builds a three-character name from one first-name syllable and two different second-name
	/// syllables, picked at random.
	/// </summary>
	public string _GetRandomName()
	{
		string[] firstNames = new string[] { "이", "김", "윤", "박", "홍", "유", "장", "노", "강", "최", "우", "정", "하", "민", "임" };
		string[] secondNames = new string[] { "수", "화", "준", "인", "정","술", "경", "옥", "민", "주", "현", "찬", "상", "섭", "종", "환" };

		// Random.Range with int arguments excludes the upper bound, so both indices stay inside
		// their arrays.
		int firstNameIndex = UnityEngine.Random.Range( 0, firstNames.Length );
		int secondNameIndex1 = UnityEngine.Random.Range( 0, secondNames.Length );

		// 이름의 마지막 자릿수가 중복되지 않도록 처리
		int secondNameIndex2 = 0;
		while( true )
		{
			// The exclusive bound here is Length - 1, so only indices 0 to Length - 2 come out.
			// The loop retries until the pick differs from the second character's index; e.g. if
			// both come out 4, it draws again.
			secondNameIndex2 = UnityEngine.Random.Range( 0, secondNames.Length - 1 );
			if( secondNameIndex2 != secondNameIndex1 )
			{
				break;
			}
		}

		string newName = string.Format( "{0}{1}{2}", firstNames[firstNameIndex], secondNames[secondNameIndex1], secondNames[secondNameIndex2] );

		return newName;
	}	
	
	
	public override void SendMessage( Handle handle, SendMessageData data )
	{
		base.SendMessage( handle, data );
		
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("SocialPlatform_Editor.SendMessage"); }
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		SocialPlatform.instance.SendMessage_Response( result );		
	}	

	/// <summary>
	/// Answers as the platform's friend picker would: every known app friend picked, their ids under "FBID".
	/// </summary>
	public override void InviteFriend( Handle handle, InviteFriendData data )
	{
		base.InviteFriend( handle, data );

		var ids = new System.Collections.Generic.Dictionary<string, string[]>();
		// ConvertAll keeps list order, so the array follows the stored friend order, and an empty
		// friend list gives an empty array.
		ids["FBID"] = SocialPlatformDataBase.instance.friendDataList.appFriendList.ConvertAll( friend => friend.userID ).ToArray();
		SocialPlatformResponseResult.SendMessageResultData picked = new SocialPlatformResponseResult.SendMessageResultData();
		// LitJson turns the dictionary into a JSON object; e.g. friends "a" and "b" give
		// {"FBID":["a","b"]}, which is stored in itemData.FBIDList.
		picked.itemData.FBIDList = LitJson.JsonMapper.ToJson( ids );

		ResponseResult result = new ResponseResult();
		result.InitSuccess( picked );
		SocialPlatform.instance.InviteFriend_Response( result );
	}
	#endregion
}
