/*
 * Hosts the lobby invite page and swaps between two child pages built from prefabs, one for a
 * social-platform invite and one for in-game invites. m_CurrentTab records which child exists;
 * ReleaseObj destroys it before another is built and when the page deactivates. When social invite
 * content is disabled, the platform tab opens the platform's invite dialog instead. The chosen ids
 * are joined with commas and sent to the server, and the reply updates tier, tier exp and
 * achievements, then shows a reward popup. The m_isIngameFriend flag blocks both tabs: silently
 * for one, with a popup for the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyInvitePage : NNTabDialogPage
{
	#region TAB이넘
	private enum eTabState
	{
		Facebook,
		InGame,
		None
	}
	#endregion
	
	#region 멤버변수
	protected LobbyMain m_MainMenu = null;
	public GameObject[] m_TabObj;
	
	
	/// <summary>
	/// The single live child instance; its component is kept in m_InvitePage or m_IngamePage
	/// according to m_CurrentTab.
	/// </summary>
	private GameObject m_PrefabObject = null;
	private LobbyInvite_FacebookPage m_InvitePage = null;
	private LobbyInvite_IngamePage m_IngamePage = null;
	/// <summary>
	/// None means no child exists; both create methods compare against this to avoid rebuilding the
	/// tab already shown.
	/// </summary>
	private eTabState m_CurrentTab = eTabState.None;
	#endregion

	#region 접근자
	public LobbyMain mainMenu
	{
		get { return m_MainMenu; }
	}
	#endregion
	
	#region 유니티 함수
	public override void OnInitialize()
	{
		base.OnInitialize();

	}

	public override void OnActive()		// 느낌상 페이지가 옯겨진다는건 초기화가 되었다고 봐도 무방할듯
	{
		base.OnActive();
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Invite");
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.InviteFriend);
		
		// One-shot flag: it is consumed here, so only the next activation after it is set opens
		// the platform tab.
		if (CRSystem.UserData.isSetFriendPage)
		{
			CRSystem.UserData.isSetFriendPage = false;
			OnCreateFacebookPage();
		}
		else
		{
			OnCreateInGamePage();
		}
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
		ReleaseObj();
	}
	#endregion
	
	#region 일반 함수
	public void OnCreateFacebookPage()
	{
		if(CRSystem.UserData.m_isIngameFriend)
			return;

		if(m_CurrentTab == eTabState.Facebook) { return; }
		
		// When enabled, the child page is built; when disabled, the tab does not change and the
		// platform invite dialog runs instead.
		if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.FriendInvite))
		{
			ReleaseObj();
			
			// Any existing child was destroyed just above, so only one instance exists at a time.
			m_PrefabObject = Instantiate(Resources.Load("UI/Prefabs/LobbyPage/LobbyInvite_FacebookPage")) as GameObject;
			
			if(gameObject != null)
			{
				m_PrefabObject.transform.parent = this.gameObject.transform;
				m_PrefabObject.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
				m_PrefabObject.transform.localRotation = Quaternion.identity;
				m_PrefabObject.transform.localScale = Vector3.one;
			}
			
			m_CurrentTab = eTabState.Facebook;
			m_InvitePage= m_PrefabObject.GetComponent<LobbyInvite_FacebookPage>();
			SetTabObj();
		}
		else
		{
            if (OfflineManager.instance.isOfflineMode)
            {
                OfflineManager.instance.OfflineFailedPop();
                return;
            }
			
			// This loading overlay is released on platform failure, in InviteRecvCompleteServer,
			// on a server error, or on zero selected ids.
			Loading.Create("OnInviteFacebook");
						
			StartCoroutine(OnInvitePage());
		}
	}
	
	public void OnCreateInGamePage()
	{
		// The current-tab check comes before the flag and offline checks, so pressing the active
		// tab again shows no popup.
		if(m_CurrentTab == eTabState.InGame) { return; }
		
		if(CRSystem.UserData.m_isIngameFriend)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "GuestLogin_UnusableFunction");
			return;
		}				
	    if (OfflineManager.instance.isOfflineMode)
	    {
	        OfflineManager.instance.OfflineFailedPop();
	        return;
	    }

		ReleaseObj();
		
		m_PrefabObject = Instantiate(Resources.Load("UI/Prefabs/LobbyPage/LobbyInvite_IngamePage")) as GameObject;
		
		if(gameObject != null)
		{
			m_PrefabObject.transform.parent = this.gameObject.transform;
			m_PrefabObject.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
			m_PrefabObject.transform.localRotation = Quaternion.identity;
			m_PrefabObject.transform.localScale = Vector3.one;
		}
		
		m_CurrentTab = eTabState.InGame;
		m_IngamePage = m_PrefabObject.GetComponent<LobbyInvite_IngamePage>();
		SetTabObj();
	}
	
	private void SetTabObj()
	{
		if (m_CurrentTab == eTabState.Facebook)
		{
			NGUITools.SetActive(m_TabObj[0], true);
			NGUITools.SetActive(m_TabObj[1], false);
		}
		else
		{
			NGUITools.SetActive(m_TabObj[0], false);
			NGUITools.SetActive(m_TabObj[1], true);
		}
	}
	
	private void ReleaseObj()
	{
		switch(m_CurrentTab)
		{
		case eTabState.InGame:
			{
				// Returning here skips the reset to None at the end, so m_CurrentTab keeps its old
				// value.
				if(m_IngamePage == null) { return; }
				
				// DestroyImmediate removes the child at once, so a new one can be built in the
				// same frame without both existing.
				DestroyImmediate(m_IngamePage.gameObject);
				m_IngamePage = null;
			}
			break;
			
		case eTabState.Facebook:
			{
				if(m_InvitePage == null) { return; }
				
				DestroyImmediate(m_InvitePage.gameObject);
				m_InvitePage = null;
			}
			break;
		}
		
		m_CurrentTab = eTabState.None;
	}
	#endregion
	
	#region 초대 이벤트 함수
	IEnumerator OnInvitePage()
	{
		SocialPlatformData.SocialPlatformFriendData friendData = new SocialPlatformData.SocialPlatformFriendData();
		
		string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.InviteFriend);
		// The random message template receives the user's nickname as its first format argument.
		string sendMsg = string.Format(MsgCode, SocialPlatformDataBase.instance.userData.nickName);

		//Prepare Method (외부에서 사용법)
		SocialPlatformData.InviteFriendData requestData = SocialPlatformFactory.instance.CreateInviteFriendData(sendMsg, friendData);
		ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.InviteFriend(reciver.responseHandle, requestData);
		
		yield return StartCoroutine(reciver.WaitForRecive());
		ResponseResult result = reciver.result;
		reciver.DestroyInstance();

		if (result.isSuccess) {			
			SocialPlatformResponseResult.SendMessageResultData data = result.GetResultData<SocialPlatformResponseResult.SendMessageResultData>();

			// used facebook id
			string rvdata = data.itemData.FBIDList;
				
			JSONObject resultJson = new JSONObject(rvdata);
			// Example: ids a, b and c become "a,b,c" with count 3; no ids releases the overlay and
			// stops.
			string[] targetIDArray = resultJson.GetStringArray("FBID");
				
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			int count = targetIDArray.Length;
				
			if(count < 1)
			{
				Loading.ReleaseObject();
				yield break;
			}
				
			strBuilder.Append(targetIDArray[0]);
			for (int i = 1; i < count; ++i)
			{
				strBuilder.Append(",");
				strBuilder.Append(targetIDArray[i]);
			}
		
			// Started without waiting; from here DoInvite and InviteRecvCompleteServer own the
			// overlay release.
			StartCoroutine(DoInvite(strBuilder.ToString(), count));
		}
		else {
			Loading.ReleaseObject();
		}
	}
	
	IEnumerator DoInvite(string targetID, int count)
	{
		NetQuery.InviteFriend query = new NetQuery.InviteFriend();
		query.SetRequestData(targetID);
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		if (netResult.isSuccess)
		{
			NetRecive.InviteFriend packet = netResult.GetReciveData<NetRecive.InviteFriend>();
			InviteRecvCompleteServer(packet, targetID);
		}
		else
		{
			// The overlay is released before any popup; system errors show nothing further.
			Loading.ReleaseObject();
			if (!netResult.isSystemError)
			{
				OfflineManager.instance.DisConnectPop();
			}
		}
	}

	private void InviteRecvCompleteServer(NetRecive.InviteFriend invite, string targetID)
	{
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("[InviteUnit::InviteRecvCompleteServer]");
		// A null reply skips all updates but still reaches the overlay release below.
		if (invite != null) 
		{
			// Computed before the tier is overwritten, e.g. tier 3 to 5 gives 2, which the reward
			// popup shows.
			int increaseTier = invite.tier- PlayerDataBase.userInfo.userTier;
			
			PlayerDataBase.userInfo.userTier = invite.tier;
			PlayerDataBase.userInfo.userTierExp   = invite.exp;
			
			// 2015.11 - GameCenter 미션 업적 액티브 처리
			if(CRSystem.isPluginIOSBilling)
			{
				if(invite.rewardTier > 0)
				{
					GameCenterManager.instance.SendGameCenterAcive(invite.gcTierRewardID);
				}
			}			
						
			// achievement is the entry count; each entry updates AchievementManager and is
			// collected for one alarm popup.
			if(invite.achievement != 0)
			{
				AchievementData newdata = new AchievementData();
				
				List<AchievementData> achievedatalist = new List<AchievementData>();
				for(int i = 0; i < invite.achievement; i++)
				{
					AchievementManager.UpdateAchievementData(invite.GetAchivementID(i), invite.GetTargetVal(i));
					
					newdata.id = invite.GetAchivementID(i);
					newdata.missionType = invite.GetMissionType(i);
					newdata.cdnNo = invite.GetCDNNumber(i);
					newdata.target_val = invite.GetTargetVal(i);
					newdata.cur_val = invite.GetTargetVal(i);
					achievedatalist.Add(newdata);
				}
				
				AchievementAlarmPopup.Create(achievedatalist.ToArray());
			}
			
			
			string sGetTier = string.Format(Localization.instance.Get("Tire_Reward"), increaseTier);
			string err = sGetTier;
			
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, err);
			
			Generic_HTTP_Log.InviteFriend(invite.exp, targetID, invite.tier);
		}
		
		Loading.ReleaseObject();
	}
		#endregion
}
