/*
 * Drives one row of the invite-friend list. Init binds a friend record, works out from stored
 * invite data whether the resend cool-down still applies, loads the profile picture and sets the
 * invite button. Pressing invite goes through the daily-cap check and the offline check to an
 * OK/Cancel popup. Its OK callback disables the button and starts the invite. Server callbacks
 * then either undo the sent flag on failure or update counters, achievements and the invite-count
 * events at 10 and 30.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SocialPlatformData;

public class InviteScrollUnit : MonoBehaviour
{
	public UILabel userIdLabel;
	public UILabel longNameLabel;		

    public UITexture userPicture;

    public UIButton inviteButton;

    public UISysFontLabel sysFontNameLabel;

    private SocialPlatformData.SocialPlatformNoneAppFriendData info;

	private Material defMaterial;

	private bool requestImgCount;

	/// <summary>
	/// Writes the name into both labels. The NGUI label is invisible (alpha is set to 0 in Awake)
	/// but is still compared with its processed text: when the two differ, the long-name marker is
	/// shown.
	/// </summary>
	public string userId
	{
		get
		{
			return userIdLabel.text;
		}
		set
		{

			sysFontNameLabel.Text = value;
			userIdLabel.text = value;

			if( userIdLabel.text != userIdLabel.processedText )
			{
				NGUITools.SetActive( longNameLabel.gameObject, true);
			}
			else
			{
				NGUITools.SetActive( longNameLabel.gameObject, false);
			}
		}
	}

	/// <summary>
	/// Reads info, so it only works after Init has run.
	/// </summary>
	public string user_Id
	{
		get
		{
			return info.userID;
		}
	}

    void Awake()
    {
        NGUITools.SetActive(sysFontNameLabel.gameObject, true);
        // The system-font label is the visible one. The NGUI label stays hidden and only serves
        // the processed-text check in the userId setter.
        userIdLabel.alpha = 0.0f;

		if( defMaterial == null )
		{
			// Caches the prefab's material once so it can be restored when a picture is missing or
			// fails to load.
			defMaterial = userPicture.material;
		}
    }

	/// <summary>
	/// The order matters: info must be set before CheckInviteList and SetUserPicture read it, and
	/// CheckInviteList must update isSentInvitMessage before SetEnableInviteButton reads it.
	/// </summary>
	public void Init( SocialPlatformData.SocialPlatformNoneAppFriendData _data )
	{
		info = _data;

		userId = _data.nickName;

		CheckInviteList();

		requestImgCount = false;
		
		// Stopping by name first keeps a reused row from finishing an earlier download and showing
		// the wrong friend's picture.
		StopCoroutine("SetUserPicture");
		StartCoroutine("SetUserPicture");

		SetEnableInviteButton();
	}

	void CheckInviteList()
	{
		CRSystem.InviteData data = CRSystem.instance.GetInviteData( info.GetInviteUserKey() );

		//같은 유저면.
		if (data != null)
		{
			//만약에 무료가 불가능하면
			if ( data.enable == false )
			{
				// A record with enable == false leaves isSentInvitMessage exactly as the record
				// already had it.
				return;
			}

			//date 는 서버로부터 은 UTC 상대시간. 현지시간으로 바뀌어야 한다. 리얼 데이트 타임
			int realDay = CheckInviteDate( data.inviteDate );

			if( Glocalization.instance.spec.isDebugLog )
			{
				Debug.Log("Invite Day =" + realDay );
			}

			//날짜가 2일 이상이 지나지 않았으면 클릭방지
			if (realDay < Glocalization.instance.spec.inviteFriendPosibleResendDay)
			{
				// For example, with a resend limit of 2, an invite sent 1 day ago sets the flag,
				// so the button is disabled.
				info.isSentInvitMessage = true;
			}
			else
			{
				info.isSentInvitMessage = false;
			}

			if( Glocalization.instance.spec.isDebugLog )
			{
				Debug.Log("info.isSentInvitMessage = " + info.isSentInvitMessage );
			}
		}
		else if( data == null)
		{
			if( Glocalization.instance.spec.isDebugLog )
			{
				Debug.Log("InviteData Is Null");
			}
			// With no stored record the flag is not touched, so the button state comes from the
			// friend data alone.
			return;
		}
	}

	/// <summary>
	/// 리스트 정보 상의 UTC 기준의 초대 시간 값으로부터
	/// 현재로부터 지난 날짜 정보를 리턴.
	/// 
	/// 커맨드로 들어온 글자를 `UTC`와 `.`을 기준으로 나누면 시간이 나온다.
	/// yyyy-MM-dd HH:mm:ss
	/// </summary>
	/// <param name="date">Date.</param>
	int CheckInviteDate( string date )
	{
		//오늘 날짜를 저장
		DateTime dayInfo = DateTime.Today;

		//date를 시간값과 nonUTC값으로 잘라서 저장
		char[] splitKey = new char[]{ 'U', 'T', 'C', '.' };

		// The string is split on each of the characters 'U', 'T', 'C' and '.', and only the first
		// piece is parsed. ParseExact throws if that piece does not match the format exactly.
		string[] wordBuf = date.Split(splitKey);

		//시간 값을 변형
		DateTime realDateTime = DateTime.ParseExact( wordBuf[0], "yyyy-MM-dd HH:mm:ss", null);

		//UTC -> 한국시간으로 변경
		realDateTime = realDateTime.AddHours(9);

		//오늘 날짜에서 받은 날짜를 빼서 날짜 간의 차이를 구함.
		TimeSpan totalDay = dayInfo - realDateTime;

		//차이를 DAY 단위로 반환
		int resultDay = totalDay.Days;
		// TimeSpan.Days drops the fraction and the start is today's midnight, so 1 day 20 hours
		// counts as 1.
		return resultDay;
	}

	void SetEnableInviteButton()
	{
		// With no bound data the button is left in whatever state it already had.
		if( info != null )
		{
			if( info.isMessageBlocked )
			{
				inviteButton.isEnabled = false;
			}
			else
			{
				if(info.isSentInvitMessage == true)
				{
					inviteButton.isEnabled = false;
				}
				else
				{
					inviteButton.isEnabled = true;
				}
			}
		}

	}
	/// <summary>
	/// Tries the download at most twice. The first error sets requestImgCount and loops again, a
	/// second error falls back to defMaterial, and an empty URL uses defMaterial without any
	/// request.
	/// </summary>
	private IEnumerator SetUserPicture()
	{
		while(true)
		{
			if( string.IsNullOrEmpty(info.profileImageUrl) )
			{
				userPicture.material = defMaterial;
				break;
			}
			
			WWW www = new WWW( info.profileImageUrl );			
			yield return www;
			
			if (www.error == null)
			{
				Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
				mat.mainTexture = www.texture;
				userPicture.material = mat;
				break;
			}
			else
			{
				if( requestImgCount == false )
				{
					requestImgCount = true;
				}
				else
				{
					userPicture.material = defMaterial;
					break;
				}
			}
		}
	}

	//초대하는 버튼
	private void OnInvite()
	{
		// The daily invite cap is checked before network state, so a capped player sees the cap
		// popup even when offline.
		if( PlayerDataBase.playerData.inviteCount >= PlayerDataBase.MAX_INVITE_COUNT_ONCE_A_DAY )
		{
			PopUp.Create( PopUp.eStyle.Done, gameObject, string.Empty, string.Empty , "OverInviteTire" );
			return;
		}
				
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return;
		}



		// The popup calls SendInviteOk on this object by name when OK is pressed.
		PopUp.Create( PopUp.eStyle.OkCancel, gameObject, "SendInviteOk", string.Empty, "InviteMessage", info.nickName );
	}
	
	private void SendInviteOk()
	{
		// Marking the row as sent before the request starts disables the button at once, so a
		// second press cannot send again.
		info.isSentInvitMessage = true;
		SetEnableInviteButton();
		
		StartCoroutine(DoInvite());
	}
	
	
	private IEnumerator DoInvite()
	{
		yield return null;
	}

	
	//에러이면
	void InviteRecvCompleteServerFail(string errorCode)
	{
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("[InviteUnit::InviteRecvCompleteServerFail] :" + errorCode);
		}
		
		PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, errorCode );
		
		// Clearing the flag re-enables the button so the player can try again.
		info.isSentInvitMessage = false;
		SetEnableInviteButton();
	}
	
	void InviteRecvCompleteServer(NetRecive.InviteFriend invite)
	{
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("[InviteUnit::InviteRecvCompleteServer]");
		}

		// The message template is filled in with the player's own nickname.
		string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage( ServerNotifyMsgData.eMsgType.InviteFriend );
		string sendMsg = string.Format(MsgCode, SocialPlatformDataBase.instance.userData.nickName);
		

		SocialPlatformData.InviteFriendData requestData = SocialPlatformFactory.instance.CreateInviteFriendData( sendMsg , info);
		
		//비동기로 SendMessage 요청


		SocialPlatform.instance.InviteFriend( null , requestData );

		//invite 에 관한 정보를 업데이트 합니다.
		if(invite != null)
		{
			//lastInviteCount + 1
			PlayerDataBase.playerData.inviteCount++;
			PlayerDataBase.playerData.achievementLastInviteCount = invite.achievementLastInviteCount;

			if(Glocalization.instance.spec.isDebugLog == true)
			{
				Debug.Log("Invite Count : " + invite.achievementLastInviteCount);
			}

			// CheckEvent runs only when the server returns a response packet.
			CheckEvent( invite.achievementLastInviteCount) ;


			inviteButton.isEnabled = false;

			CRSystem.InviteData data = new CRSystem.InviteData();
			data.userId = user_Id;
			data.enable = false;

			// game center 전송하기
			if( CRSystem.isSupportedGameCenter == true && invite.broadcastGcCnt > 0 )
			{
				GameCenterManager.instance.SendGameCenterAcive( invite.broadcastInvite );
			}

			if(invite.allClearAchivCnt != 0)
			{
				AchievementData data2 = new AchievementData();
				List< AchievementData > list = new List<AchievementData>();
				for(int i=0;i<invite.allClearAchivCnt;i++)
				{
					AchievementManager.UpdateAchievementData( invite.GetAchievementClearMstId(i) , invite.GetAchievementClearTargetVal(i) );

					data2.id = invite.GetAchievementClearMstId(i);
					data2.missionType = invite.GetAchievementClearMissionType(i);
					data2.cdnNo = invite.GetAchievementCdnNo(i);
					data2.target_val = invite.GetAchievementClearTargetVal(i);
					data2.cur_val = invite.GetAchievementClearTargetVal(i);

					list.Add( data2 );
				}

				AchievementAlarmPopup.Create( list.ToArray() );
			}
		}
	}

	/// <summary>
	/// 인자로 넘어온 데이터 값이 이벤트 획득 초대 수 일 경우 이벤트 내용을 처리할 곳으로 보내줌
	/// 유저의 User의 초대 횟수가 10회나 30회일때만 이벤트 획득이 됨
	/// </summary>
	/// <param name="inviteCnt"></param>
	private void CheckEvent( int inviteCnt )
	{
		if( OfflineManager.instance.isOfflineMode )
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

		// Only exact totals trigger events: 10 fetches the item list, 30 refreshes user info, and
		// 11 or 29 do nothing.
		if(inviteCnt == 10)
		{
			StartCoroutine( GetItemList() );
		}
		else if (inviteCnt == 30)
		{
			StartCoroutine( WaitForGetUserInfo() );
		}
	}

	IEnumerator GetItemList()
	{
		// The check is repeated inside the coroutine, so it returns without showing the loading
		// popup if the game is offline.
		if( OfflineManager.instance.isOfflineMode )			yield break;
		Loading.Create("GetItemList");
		NetQuery.ItemList query = new NetQuery.ItemList();
		query.OnQuery();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		if(netResult.isSuccess)
		{
			NetRecive.ItemList packet = netResult.GetReciveData<NetRecive.ItemList>();
			GetItemListCompleteServer(  packet );
		}
		// The loading popup is released whether the query succeeded or not.
		Loading.ReleaseObject();
	}

	IEnumerator WaitForGetUserInfo()
	{
		Loading.Create("WaitForGetUserInfo");
		NetQuery.UserInfo userInfo = new NetQuery.UserInfo();
		userInfo.OnQuery();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( userInfo, dispatcherResult, true ) );
		if( dispatcherResult.isSuccess )
		{
			NetRecive.UserInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.UserInfo>();
			CRSystem.instance.SetUserInfoData( recivePacket, false );
		}
		Loading.ReleaseObject();
	}

	
	private void InviteRecvFailServer()
	{
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("[InviteUnit::RecvFail]");
		}

		Loading.ReleaseObject();


	}
	
	void RetryNetworkErrorServer()
	{
		Loading.ReleaseObject();

		SendInviteOk();
	}


	void GetItemListCompleteServer( NetRecive.ItemList itemList)
	{

		if( itemList != null )
		{
			if(CRSystem.instance.userItemInfo == null)
			{
				CRSystem.instance.userItemInfo = new CRSystem.ItemInfo();
			}

			// The item info is cleared first, so it ends up holding exactly the server's list.
			CRSystem.instance.userItemInfo.ClearData();

			for (int i = 0; i < itemList.itemCount; i++)
			{
				List<CRSystem.eItemCode> _eItemCode;
				// One random index can map to several item codes, and each of them gets the same
				// item value.
				ItemDataBase.inst.GetItemIndexFromRandomIndex(itemList.GetItemIndex(i), out _eItemCode);

				for( int j = 0; j < _eItemCode.Count; j++ )
				{
					// 유저에 대한 데이터를 스태틱으로 저장해놓기때문에 아이템을 업데이트 시켜줌.
					CRSystem.eItemCode itemCode = _eItemCode[j];
					int itemValue = itemList.GetItemValue(i);

					
					CRSystem.instance.userItemInfo.SetItemCount( itemCode , itemValue );

					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log("GetItemListcompleteServer : " + itemCode.ToString());
					}

					//만약에 Special 일경우 ToolBox 가 나오게 되는 세팅.
					if( itemCode >= CRSystem.eItemCode.Special )
					{
						// Any code at or above Special also sets the ToolBox count to 1.
						CRSystem.instance.userItemInfo.SetItemCount( CRSystem.eItemCode.ToolBox, 1);
					}

				}			
			}
		}

		// The event popup is shown even when itemList is null. Its OK button chains to
		// EventViewOk.
		string viewStr1 = string.Format(Localization.instance.Get("Event1Achieve"), 10);
		string viewStr2 = string.Format(Localization.instance.Get("EventReward1"));
		string viewStr = viewStr1 + "\n" + viewStr2;

		PopUp.Create( PopUp.eStyle.Done, gameObject, "EventViewOk", string.Empty, viewStr);
	}

	void GetItemListFailServer()
	{
		Loading.ReleaseObject();
	}

	void EventViewOk()
	{
		PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvInviteComplete");
	}
}
