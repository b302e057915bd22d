/*
 * Runs the invite page in the lobby. OnActive sets the page title, runs notify popups and
 * refreshes achievement tiers. The invite button first checks offline mode, then pings the server.
 * If the connection is up, it opens the platform invite dialog and waits for the reply through a
 * sync receiver. It then joins the returned friend IDs and reports them to the server, whose
 * response updates invite counts, achievements and the reward popup. The loading popup created
 * before the dialog is released on every exit path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SocialPlatformResponseResult;



public class LobbyInvite_FacebookPage : MonoBehaviour {

	protected PopupStd.ResultHandle m_PopupResultHandle;

	public InvitePage_AchievementInfo m_AchievementInfo;
	// Use this for initialization
	void Start () {
		// The handle is built before OnActive so the tutorial popup can report back to it.
		m_PopupResultHandle = new PopupStd.ResultHandle( ResultHandle );
		OnActive();
	}
	
	void ResultHandle(PopupResult Result)
	{

	}




	// 튜토리얼
	private void OnTutorial(){
		Tutorial_Page_Invite.Create( m_PopupResultHandle );
	}
	void OnInitialize()
	{
	}
	
	public void OnActive()
	{
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Invite");
		NotifyPopupManager.instance.Execute( NotifyPopupDatabase.eStageType.InviteFriend );
		m_AchievementInfo.SetAchievement();
	}

	public void OnDeactive ()
	{
		
	}

	private void OnInviteFacebook()
	{
		if( OfflineManager.instance.isOfflineMode )
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}
		StartCoroutine( OpenInvitePage() );

	}

	IEnumerator OpenInvitePage()
	{
		Loading.Create("OpenInvitePage");
		NetQuery.CheckServerConnect query = new NetQuery.CheckServerConnect();
		query.OnQuery();
		NetDispatcherResult netResult = new NetDispatcherResult();
		// DispatchSyncIgnore is used, so only a timeout (isNetOverTime) is treated as a lost
		// connection here.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSyncIgnore(query, netResult));
		Loading.ReleaseObject();
		
		// 에러가 발생하지 않았다면 연결중
		if( netResult.isNetOverTime == true)
		{
			// 끊김 팝업 ...
			OfflineManager.instance.OfflineFailedPop();
		}
		else
		{
			// This loading popup stays open across OnInvitePage and DoInvite and is released in
			// whichever branch ends the flow.
			Loading.Create("OnInviteFacebook");
			StartCoroutine( OnInvitePage() );
		}
	}

	IEnumerator OnInvitePage()
	{		
		// An empty friend record is passed, so the platform dialog picks the recipients.
		SocialPlatformData.SocialPlatformFriendData friendData = new SocialPlatformData.SocialPlatformFriendData();


		// 메세지 처리.
		string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage( ServerNotifyMsgData.eMsgType.InviteFriend );
		string sendMsg = string.Format(MsgCode, SocialPlatformDataBase.instance.userData.nickName);

		SocialPlatformData.InviteFriendData requestData = SocialPlatformFactory.instance.CreateInviteFriendData( sendMsg , friendData );

		// 리시버 만들기.
		ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();

		// 메세지를 페이스북으로 보내고,
		SocialPlatform.instance.InviteFriend( reciver.responseHandle , requestData );

		// 결과가 올때까지 기다린다.
		yield return StartCoroutine( reciver.WaitForRecive() );
		
		// 결과를 가져오고.
		ResponseResult result = reciver.result;
		
		// 리시버를 삭제한다.
		reciver.DestroyInstance();
		
		// A failed platform send only closes the loading popup.
		if( result.isSuccess)
		{
			// 페이스북에 보냈다면...
			SendMessageResultData data = result.GetResultData<SendMessageResultData>();
			// The reply carries a JSON object whose FBID field is an array of IDs.
			string rvdata = data.itemData.FBIDList;
			
			JSONObject resultJson = new JSONObject(rvdata);
			
			string[] targetIDArray = resultJson.GetStringArray("FBID");
			
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			
			int count = targetIDArray.Length;
	
			if( count < 1 )
			{				
				Loading.ReleaseObject();
				yield break;
			}
			
			strBuilder.Append( targetIDArray[0] );
			
			// Joins the IDs with commas, for example ["a","b","c"] becomes "a,b,c" with count 3.
			// An empty array returned earlier, before any server call.
			for( int i=1; i<count; i++ )
			{
				// 나눠준다. 
				strBuilder.Append(",");
				strBuilder.Append( targetIDArray[i] );				
			}
	
			StartCoroutine( DoInvite( strBuilder.ToString( ) , count ) );
		}
		else
		{
			Loading.ReleaseObject();
		}
	}


	IEnumerator DoInvite( string targetID , int count )
	{
		NetQuery.InviteFriend query = new NetQuery.InviteFriend();
		query.OnQuery(targetID);
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		// 에러가 발생하지 않았다면 연결중
		if( netResult.isSuccess == true)
		{
			// 친구에게 보내주는 값.
			NetRecive.InviteFriend packet = netResult.GetReciveData<NetRecive.InviteFriend>();			
			InviteRecvCompleteServer( packet , targetID );
		}
		else if( netResult.isSystemError == false )
		{
			Loading.ReleaseObject();
			OfflineManager.instance.DisConnectPop();
		}
		else
		{
			Loading.ReleaseObject();
		}
	}
	

	void InviteRecvCompleteServer( NetRecive.InviteFriend invite , string targetID )
	{
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("[InviteUnit::InviteRecvCompleteServer]");
		}
		
		if( invite != null )
		{
			// This must be computed before the next line overwrites the local count. For example,
			// a local 2 and a server 5 give a reward of 3.
			int addVip = invite.curInviteCount - PlayerDataBase.playerData.inviteCount;

			PlayerDataBase.playerData.inviteCount = invite.curInviteCount;
			// Invite 에 관한 정보만 업데이트 합니다.
			PlayerDataBase.playerData.achievementLastInviteCount = invite.achievementLastInviteCount;


			// 게임센터 전송하기 
			if(CRSystem.isSupportedGameCenter == true && invite.broadcastGcCnt > 0)
			{
				GameCenterManager.instance.SendGameCenterAcive( invite.broadcastInvite );
			}
			
			// 업적에 관련된 패킷이면...
			if( invite.allClearAchivCnt != 0 )
			{
				AchievementData data = new AchievementData();
				List< AchievementData > list = new List<AchievementData>();
				for(int i=0;i<invite.allClearAchivCnt;i++)
				{
					AchievementManager.UpdateAchievementData( invite.GetAchievementClearMstId(i) , invite.GetAchievementClearTargetVal(i) );

					data.id = invite.GetAchievementClearMstId(i);
					data.missionType = invite.GetAchievementClearMissionType(i);
					data.cdnNo = invite.GetAchievementCdnNo(i);
					data.target_val = invite.GetAchievementClearTargetVal(i);
					data.cur_val = invite.GetAchievementClearTargetVal(i);
					
					list.Add( data );
				}
				
				AchievementAlarmPopup.Create( list.ToArray() );
			}
			
			
			// Tire 를 늘려준다.
			string viewStr = string.Format( Localization.instance.Get("Tire_Reward") , addVip );
			// The reward popup shows the count difference computed above.
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, viewStr );
			
			Generic_HTTP_Log.InviteFriend( invite.achievementLastInviteCount, targetID, invite.curInviteCount );
		}
		
		// The loading popup is released even when the packet is null.
		Loading.ReleaseObject();
	}
}
