/*
 * Shows a lobby panel that lets a guest log in to a social account, or lets a logged-in player
 * invite friends for a tire reward. Awake and OnSocialLogin both branch on
 * CRSystem.instance.isNotLoggedIn. The invite runs as a chain of coroutines: OpenInvitePage checks
 * the server connection, OnInvitePage collects the chosen friends from the social platform,
 * DoInvite sends their IDs to the server, and InviteRecvCompleteServer applies the reply. A
 * loading overlay opened in OpenInvitePage stays up across this chain and is released at whichever
 * step ends it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SocialPlatformResponseResult;
using SocialPlatformData;

/// <summary>
/// SNS 계정이 없는 유저일 경우에 로그인하면 초대장을 주는 UI
/// </summary>
public class SocialLoginReq : MonoBehaviour
{
	public GameObject guestGroup;
	public GameObject loginGroup;
	public GameObject rewardGroup;
    public UILabel GetTrophyCountLabel;

    /// <summary>
    /// Guests see the guest group with an "x10" label. Logged-in players see the login group with
    /// "x5", and they see the reward group only when FriendInvite content is enabled. If
    /// GetTrophyCountLabel is unassigned, Awake returns before the label and the reward group are
    /// set.
    /// </summary>
    void Awake()
    {
        //!@ 일본에서 지인초대 보상 지급 정책 변경으로 10개로 변경
		if (CRSystem.instance.isNotLoggedIn == true)
		{
			NGUITools.SetActive(this.guestGroup, true);
			NGUITools.SetActive(this.loginGroup, false);

			if (this.GetTrophyCountLabel == null)
				return;

			this.GetTrophyCountLabel.text = string.Format("x10");
		}
		else
		{
			NGUITools.SetActive(this.guestGroup, false);
			NGUITools.SetActive(this.loginGroup, true);

			if (this.GetTrophyCountLabel == null)
				return;

			this.GetTrophyCountLabel.text = string.Format("x5");

            if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.FriendInvite))
            {
                NGUITools.SetActive(this.rewardGroup, true);
            }
            else
            {
                NGUITools.SetActive(this.rewardGroup, false);
            }
		}
    }

	// 버튼 클릭
	void OnSocialLogin()
	{
		// Guests go to the social login unless the network is flagged disconnected. Logged-in
		// players switch to the lobby invite tab when FriendInvite is enabled. Otherwise, outside
		// offline mode, they run the connection check and then the platform invite.
		if (CRSystem.instance.isNotLoggedIn == true)
		{
			if (OfflineManager.instance.isDisconnectNetWork == true)
			{	
				OfflineManager.instance.DisConnectPop();
         		return;
			}                        

			StartCoroutine(this.LoginProcess());
        }
		else 
        {
            if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.FriendInvite))
            {
                CRSystem.instance.AreYouGuest = true;
                GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.InvitePage);
            }
            else
            {
                //OHM 및 로그인 인증 처리에 대한 결과 오분류에 대한 처리
                if (OfflineManager.instance.isOfflineMode == true)
                {	
                    OfflineManager.instance.OfflineFailedPop();
                    return;
                }	
			    StartCoroutine(OpenInvitePage());
            }
		}
	}

    private IEnumerator OpenInvitePage()
    {
        // This overlay covers only the connection check and is released before the result is
        // examined.
        Loading.Create("OpenInvitePage");

        // 먼저 네트워크 상태를 확인하는 패킷을 보낸다.
        var query = new NetQuery.CheckServerConnect();
        query.Set();
        NetDispatcherResult netResult = new NetDispatcherResult();

        yield return StartCoroutine(NetDispatcher.instance.DispatchSyncIgnore(query, netResult));

        Loading.ReleaseObject();

        // 응답이 없는 경우 실패 팝업을 띄운다.
        if (netResult.isNetOverTime == true)
        {    
            OfflineManager.instance.OfflineFailedPop();
            yield break;
        }

        // 친구 초대장 작업페이지로 넘어감
        Loading.Create("OnInviteFacebook");
        // This second overlay is not released here. OnInvitePage, DoInvite or
        // InviteRecvCompleteServer releases it, depending on how the invite ends.
        StartCoroutine(this.OnInvitePage());
    }

    private IEnumerator LoginProcess()
    {

        Loading.Create("Loging...");

        // The receiver is created, its handle is passed to the platform call and the code waits on
        // it. Its result is copied to a local before DestroyInstance, the same order OnInvitePage
        // follows.
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();

        SocialPlatform.instance.Login(Reciver.responseHandle);

        yield return StartCoroutine(Reciver.WaitForRecive());

        ResponseResult result = Reciver.result;

        Reciver.DestroyInstance();

        Loading.ReleaseObject();

        // On success the guest flag is cleared and the application reboots. On failure only the
        // Social_LoginFail popup appears and the flag stays set.
        if (result.isSuccess == true)
        {
            CRSystem.instance.isNotLoggedIn = false; //혹시 모르니 게스트 상태를 해제 합니다.

            OSPlatform.instance.RebootApplication();
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "Social_LoginFail");
        }
    }

    private IEnumerator OnInvitePage()
    {
        SocialPlatformFriendData friendData = new SocialPlatformFriendData();


        // A random invite message template is filled with the player's nickname as argument {0}.
        string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.InviteFriend);
        string sendMsg = string.Format(MsgCode, SocialPlatformDataBase.instance.userData.nickName);
        InviteFriendData requestData = SocialPlatformFactory.instance.CreateInviteFriendData(sendMsg, friendData);
        ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();

        SocialPlatform.instance.InviteFriend(reciver.responseHandle, requestData);

        yield return StartCoroutine(reciver.WaitForRecive());

        ResponseResult result = reciver.result;
        reciver.DestroyInstance();

        if (result.isSuccess == true)
        {
            SendMessageResultData data = result.GetResultData<SendMessageResultData>();
            string rvdata = data.itemData.FBIDList;

            // The platform returns the chosen IDs as a JSON string, and its "FBID" entry is read
            // as a string array.
            JSONObject resultJson = new JSONObject(rvdata);
            string[] targetIDArray = resultJson.GetStringArray("FBID");

            StringBuilder strBuilder = new StringBuilder();
            int count = targetIDArray.Length;
			// When no friends were chosen it stops here and releases the loading overlay from
			// OpenInvitePage.
			if(count < 1) {
				Loading.ReleaseObject();
				yield break;
			}
            // The IDs are joined with commas, so ["a","b","c"] becomes "a,b,c". The count check
            // above keeps index 0 valid.
            strBuilder.Append(targetIDArray[0]);

            for (int i = 1; i < count; ++i)
            {
                strBuilder.Append(",");
				strBuilder.Append(targetIDArray[i]);
            }

            StartCoroutine(DoInvite(strBuilder.ToString(), count));
        }
        else
        {
            // A failed platform invite ends the chain here, so the overlay is released.
            Loading.ReleaseObject();
        }
    }

    private IEnumerator DoInvite(string targetID, int count)
    {
        var query = new NetQuery.InviteFriend();
        query.Set(targetID);
        NetDispatcherResult netResult = new NetDispatcherResult();

        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        // On success InviteRecvCompleteServer releases the overlay itself. On a failure that is
        // not a system error, the overlay is released and the disconnect popup is shown.
        if (netResult.isSuccess == true)
        {
            var packet = netResult.GetReciveData<NetRecive.InviteFriend>();
            this.InviteRecvCompleteServer(packet, targetID);
        }
        else
        {
			if(netResult.isSystemError) {
				yield break;
			}
            Loading.ReleaseObject();
            OfflineManager.instance.DisConnectPop();
        }
    }

    /// <summary>
    /// 서버에서 받은 초대 정보 처리
    /// </summary>
    private void InviteRecvCompleteServer(NetRecive.InviteFriend invite, string targetID)
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("[InviteUnit::InviteRecvCompleteServer]");

        if (invite != null)
        {
            // The reward is the server's new tire total minus the local one, taken before the
            // local count is overwritten. For example, money 8 against a local 5 gives 3, which
            // fills the Tire_Reward text.
            int nGetTrophyCount = invite.money - PlayerDataBase.instance.tireCount;
            //여기서 재화 처리
            PlayerDataBase.instance.tireCount = invite.money;

            PlayerDataBase.instance.inviteFriendCount = invite.invitecnt;

            if (CRSystem.enable && invite.isAchieve > 0)
                GameCenterManager.instance.SendGameCenterAcive(invite.uniqueNo);

            if (invite.missionCount != 0)
            {
                AchievementData curAchiveData = new AchievementData();
                List<AchievementData> achiveDatas = new List<AchievementData>();

                // Each mission updates the achievement manager with its ID and value, then is
                // added to the list shown by one alarm popup. Both the target and current values
                // take the mission value.
                for (int i = 0; i < invite.missionCount; ++i)
                {
                    AchievementManager.UpdateAchievementData(invite.GetMissionID(i), invite.GetMissionValue(i));

                    curAchiveData.id = invite.GetMissionID(i);
                    curAchiveData.missionType = invite.GetMissionType(i);
                    curAchiveData.cdnNo = invite.GetMissionProgress(i);
                    curAchiveData.target_val = invite.GetMissionValue(i);
                    curAchiveData.cur_val = invite.GetMissionValue(i);
                    achiveDatas.Add(curAchiveData);
                }
                AchievementAlarmPopup.Create(achiveDatas.ToArray());
            }

            string rvdata = Localization.instance.Get("Tire_Reward");
            rvdata = string.Format(rvdata, nGetTrophyCount);
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, rvdata);

            Generic_HTTP_Log.InviteFriend(invite.invitecnt, targetID, invite.money);

        }
		
		// This release runs even when no packet arrived, and it closes the overlay opened before
		// OnInvitePage.
		Loading.ReleaseObject();
    }
}
