/*
 * Popup for one friend row that offers to send a trophy present or to ask the friend for one.
 * rankData must be set before Init. Init enables the ask button only when no earlier ask for this
 * user is stored in PlayerPrefs, or when the stored one is at least a full day old. The confirm
 * handlers either open the trophy shop for that friend, or record the ask time, send a social
 * message and close.
 */
using UnityEngine;
using System;

public class SendOrPleaseTrophy : MonoBehaviour
{
	public CRSystem.RankData rankData;

	public UIButton pleaseButton;

	public void Init()
	{
		if ( CheckPleasePresentDate() )
		{
			pleaseButton.isEnabled = true;
		}
		else
		{
			pleaseButton.isEnabled = false;
		}
	}

	void OnSendTrophy()
	{		
		PopUp.Create( PopUp.eStyle.YesNo, gameObject, "SendPresentOk", string.Empty, "SendPresentMent", new object[] { rankData.nickname } );
	}

	void OnPleaseTrophy()
	{		
		// 노티팝
		PopUp.Create( PopUp.eStyle.OkCancel, gameObject, "SendPleasePresentOk", string.Empty, "PleaseMessage", new object[] { rankData.nickname } );
	}

	void OnExit()
	{
		// DestroyImmediate removes the popup at once rather than at the end of the frame.
		DestroyImmediate( gameObject );
	}
	
	void SendPresentOk()
	{
		// Offline, the popup stays open and the shop is not created.
		if(OfflineManager.instance.isOfflineMode == true)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

		// 렌더링 문제로 인한 수정
		ShopTrophy sh = ShopTrophy.Create( rankData.accountSeq );
		sh.transform.localPosition = new Vector3( 0, 0, -5 );
		OnExit();
	}
	
	void SendPleasePresentOk()
	{
		// 한번 선물을 조르면 하루뒤에 다시 보낼 수 있다.
		string userId = "PP_" + rankData.userId;
		PlayerPrefs.SetString( userId, System.DateTime.Now.ToString() );
		pleaseButton.isEnabled = false;
		
		string msg = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.PleaseTrophy);
		string msgFormat = Localization.instance.Get(msg);		
		// The sender's nickname is passed twice, filling both the first and the second format
		// argument.
		string sendMsg = string.Format(msgFormat, SocialPlatformDataBase.instance.userData.nickName, SocialPlatformDataBase.instance.userData.nickName);

		SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData( rankData.userId );
		SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData( sendMsg , friendData);

		if ( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log( sendMsg );
		}
		
		// With a null handler, no reply is waited for before the confirmation popup appears.
		SocialPlatform.instance.SendMessage(null, requestData);
		
		PopUp.Create( PopUp.eStyle.Done, gameObject, "OnExit", string.Empty, "PleaseSendMessageOk", new object[0] );
	}
	
	private bool CheckPleasePresentDate()
	{
		string userId = "PP_" + rankData.userId;		
		string presentDate = PlayerPrefs.GetString( userId, "Empty" );
		
		// The Empty default means no ask was ever stored for this user.
		if ( presentDate == "Empty" )
		{
			return true;
		}
		
		// 하루 이상되었는지 체크 한다.
		DateTime dateTime = Convert.ToDateTime( presentDate );
		TimeSpan timeSpan = System.DateTime.Now - dateTime;
		
		// Days counts whole days only; for example, 23 hours gives 0 and keeps the button
		// disabled, while 25 hours gives 1 and enables it.
		if ( timeSpan.Days <= 0 )
		{
			return false;
		}
		
		return true;
	}
}
