/*
 * Runs the startup login sequence from a singleton that survives scene loads. One public entry
 * point loads social-platform user and friend data and then logs in to the game server. A second
 * entry point initializes billing and then loads the game-server data. Each step is a Unity
 * coroutine, and steps report success to their caller by filling a shared ResponseResult, because
 * coroutines cannot return values. The final data load starts its requests in parallel and tracks
 * them with two counters, one bumped when a request starts and one when its reply is applied; it
 * polls them each frame before setting isCompletedLogin.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Reached through the static instance property, so the prefab instance is the only one this class
/// creates itself; the pop-ups below name its private methods by string, so renaming RebootApp,
/// QuitApplication, BlockUserOpenURL, CancelWithdrawalOk or UnRegisterPopUpOk means updating those
/// strings too.
/// </summary>
public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Stays null until the first access to instance, and goes back to null after ReleaseObject.
    /// </summary>
    static LoginManager m_Instance = null;
    public static LoginManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Builds the object from the Resources prefab on first use; if the prefab lacks a
                // LoginManager component, GetComponent yields null and the getter returns null.
                GameObject obj = (GameObject)Instantiate(Resources.Load("System/LoginManager"));
                // Keeps the object alive across scene loads, so login state and running coroutines
                // are not lost when the title scene changes.
                DontDestroyOnLoad(obj);
                m_Instance = obj.GetComponent<LoginManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Destroys the whole prefab object and clears the cache, so a later access to instance builds
    /// a fresh one with counters and flags back at their defaults; does nothing when no instance
    /// exists.
    /// </summary>
    void ReleaseObject()
    {
        if (m_Instance == null)
        {
            return;
        }
        Destroy(m_Instance.gameObject);

        m_Instance = null;
    }
    //////////////////////////////////////////////////////////////////////////
    public bool isDirectLogin;          // 바로 로그인을 시작한다.
    public bool isCompletedLogin = false;     // 로그인이 완료 되었는지?

    public bool isNetworkSystemError = false;     // 네트워크에 위험이 있어 로그인 완료에 실패하면 살펴본다.

    /// <summary>
    /// Number of data requests started by GameServerDataLoadingProcess; it is incremented just
    /// before each request coroutine starts.
    /// </summary>
    int sendByLoginNet = 0;
    /// <summary>
    /// Number of data replies handled; each request coroutine increments it only on success, or on
    /// the no-change early return in GameServer_UpdateUserInfo, and the loader waits until it
    /// catches up with sendByLoginNet.
    /// </summary>
    int reciveByLoginNet = 0;

    void Awake()
    {
        // Creates the logout delegate once, so UnRegisterPopUpOk can hand the same handle to
        // SocialPlatform.Logout each time.
        m_SocialResponse_Logout = new ResponseHandle.Handle(SocialPlatformHandle_Logout);
    }

    /// <summary>
    /// Logout callback: the loading overlay is removed on either outcome, but the app reboots only
    /// when logout succeeded; on failure it keeps running on the current screen.
    /// </summary>
    void SocialPlatformHandle_Logout(ResponseResult result)
    {
        Loading.ReleaseObject();
        if (result.isSuccess)
        {
            OSPlatform.instance.RebootApplication();
        }
    }

    public void SocialLogin()
    {
        // Returns at once; the whole social data and server login chain runs as a coroutine on
        // this object.
        StartCoroutine(SocialDataLoadingProcess());
    }

    IEnumerator SocialDataLoadingProcess()
    {
        // The loop only serves as a block that break can leave early; every path leaves it after
        // one pass.
        while (true)
        {
            // Filled by the step coroutine it is passed to, and read here only after that
            // coroutine has finished.
            ResponseResult stepResult = new ResponseResult();

            // 유저 정보
            yield return StartCoroutine(SocialDataLoading_GetUserInfo(stepResult));
            if (false == stepResult.isSuccess)
            {
                break;
            }

            // auth계정이 아니면 서드파티 정보를 가져온다.
            if (false == CRSystem.instance.isAuthLogin)
            {
                // 앱친구 정보
                yield return StartCoroutine(SocialDataLoading_GetAppFriendsInfo(stepResult));
                if (false == stepResult.isSuccess)
                {
                    break;
                }
            }

            // Whether or not a step failed, control falls through to the game server login below;
            // a failed step has already shown its reboot pop-up.
            break;
        }

        // 게임서버로그인.
        StartCoroutine(GameServerLoginProcess());
    }

    /// <summary>
    /// Requests the social user profile and waits for the platform callback, then copies success or
    /// failure into stepResult for SocialDataLoadingProcess to check.
    /// </summary>
    IEnumerator SocialDataLoading_GetUserInfo(ResponseResult stepResult)
    {
        AssetBundleManager.instance.TitleLoadingStr = Localization.instance.Get("TitleLoadingText05");
        CrittercismManager.instance.SetBreadcrumb(name, "SocialDataLoading_GetUserInfo", string.Empty);

        // The receiver object owns the callback handle; the result is read before DestroyInstance,
        // because afterwards the receiver is gone.
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.GetUserInfo(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForReciveTimer());

        ResponseResult result = Reciver.result;

        Reciver.DestroyInstance();

        if (result.isSuccess)
        {
            stepResult.InitSuccess(null);
        }
        else
        {
            // Yes/No pop-up whose action is the RebootApp method of this class; the last argument
            // is a format parameter for the localized text.
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "RebootApp", string.Empty, "SystemInitFail", new object[] { ".." });
            stepResult.InitFail(string.Empty, null);
        }

        CrittercismManager.instance.SetBreadcrumb(name, "SocialDataLoading_GetUserInfo Result =", result.isSuccess.ToString());
    }

    /// <summary>
    /// Same request, wait and report pattern as SocialDataLoading_GetUserInfo, but for app friends
    /// and with its own loading text and pop-up argument.
    /// </summary>
    IEnumerator SocialDataLoading_GetAppFriendsInfo(ResponseResult stepResult)
    {
        AssetBundleManager.instance.TitleLoadingStr = Localization.instance.Get("TitleLoadingText06");
        CrittercismManager.instance.SetBreadcrumb(name, "SocialDataLoading_GetAppFriendsInfo", string.Empty);

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.GetAppFriends(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForReciveTimer());

        ResponseResult result = Reciver.result;

        Reciver.DestroyInstance();

        if (result.isSuccess)
        {
            stepResult.InitSuccess(null);
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "RebootApp", string.Empty, "SystemInitFail", new object[] { "..." });
            stepResult.InitFail(string.Empty, null);
        }
        CrittercismManager.instance.SetBreadcrumb(name, "SocialDataLoading_GetAppFriendsInfo Result =", result.isSuccess.ToString());
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public void GameServerLogin()
    {
        // Clears the flag that silences RebootApplication, so failures during this attempt show
        // the reboot pop-up again.
        isNetworkSystemError = false;
        StartCoroutine(GameServerLoginProcess());
    }

    /// <summary>
    /// Sends the game-server login built from the social user id, access token and locale. On
    /// success it stores the session, optionally runs the security token exchange, then sends the
    /// billing confirm query. On failure it passes the reply to _GameServerLoginFail.
    /// </summary>
    IEnumerator GameServerLoginProcess()
    {
        AssetBundleManager.instance.TitleLoadingStr = Localization.instance.Get("TitleLoadingText07");

        // Marked as not logged in until the server accepts the login below.
        HTTP.instance.isLogin = false;
        CrittercismManager.instance.SetBreadcrumb(name, "GameServerLoginProcess Start", string.Empty);

        NetQuery.Login login = new NetQuery.Login();
        SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;
        string _gameServerUserId = socialUserData.gameServerUserID;
        string lang = string.Empty;

        string accessToken = SocialPlatform.instance.GetAssessToken();
        // Joins language and country with a hyphen, for example "ko" and "KR" give "ko-KR".
        lang = SocialPlatformDataBase.instance.systemData.language + "-" + SocialPlatformDataBase.instance.systemData.country;
        login.Build(_gameServerUserId, accessToken, _gameServerUserId, true, lang);

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        // The coroutine waits here; dispatcherResult then carries the success flag and the
        // received packet.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(login, dispatcherResult, false));
        if (dispatcherResult.isSuccess)
        {
            HTTP.instance.isLogin = true;
            NetRecive.Login recivePacket = dispatcherResult.GetReciveData<NetRecive.Login>();
            // The session from the reply is stored before CRSystem takes the login data, so later
            // requests go out with it.
            recivePacket.SetSessionInfo();
            CRSystem.instance.UpdateLoginData(recivePacket);

            // The sign-in event sent to the third-party SDK depends on whether the account logged
            // in through auth.
            if (CRSystem.instance.isAuthLogin)
            {
                //로그인 그로우 모바일
                ThirdParytSDKManager.instance.GrowMobileAction(ThirdParytSDKManager.GrowMobileEvent.g_signin.ToString(), "true");
            }
            else
            {
                //로그인 그로우 모바일
                ThirdParytSDKManager.instance.GrowMobileAction(ThirdParytSDKManager.GrowMobileEvent.fb_signin.ToString(), "true");
            }
            #region 시큐리티
            // 시큐리티
            if (false == Glocalization.instance.spec.isNotDraveLioecurity)
            {
                // Login is marked off while the token exchange runs and set back on at the end of
                // the block, whatever the exchange's outcome.
                HTTP.instance.isLogin = false;
                string step0 = "step0 dravelioervice =" + HTTP.instance.accountSeq;
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log(step0);
                string securityResult = DraveLioervice.instance.SecurityInit(HTTP.instance.preSecurityToken.ToString());
                // Logs only whether SecurityInit returned anything, not the returned value itself.
                string step1 = "step1 dravelioervice =" + (string.IsNullOrEmpty(securityResult) ? "empty" : "received");
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log(step1);


                NetQuery.Verifytoken query = new NetQuery.Verifytoken();
                query.VerifytokenQuery(securityResult);

                // dispatcherResult is reused here, so when this block runs, the closing breadcrumb
                // reports the verify-token result instead of the login result.
                dispatcherResult = new NetDispatcherResult();
                yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, false));

                if (dispatcherResult.isSuccess)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("DraveLioecurity Process isSuccess");
                }
                else
                {
                    // A rejected token is reported through SendSecurityResult; the login itself
                    // still continues to the confirm query.
                    DraveLioervice.instance.SendSecurityResult();
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("DraveLioecurity Process fail");
                }

                HTTP.instance.isLogin = true;
            }// end (if false == Glocalization.instance.spec.isNotDraveLioecurity)
            #endregion 시큐리티
            //////////////////////////////////////////////////////////////////////

            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();
            // The outcome of this confirm query is only logged; it does not change the login state
            // or stop the flow.
            queryConfirm.Packet_BillingRavenConfirmQuery(null, "RM");

            NetDispatcherResult netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult, true));
            if (netResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("Login Review Confirnm success");
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("Login Review Confirnm fail");
            }
        }
        else
        {
            // On failure the reply may be absent, and _GameServerLoginFail treats null as a
            // network failure.
            NetRecive.Login recivePacket = dispatcherResult.GetReciveData<NetRecive.Login>();
            _GameServerLoginFail(recivePacket);
        }

        CrittercismManager.instance.SetBreadcrumb(name, "GameServerLoginProcess result", dispatcherResult.isSuccess.ToString());
    }

    /// <summary>
    /// Chooses the reaction to a rejected login from the reply's resultCode, which doubles as the
    /// localization key for the message.
    /// </summary>
    void _GameServerLoginFail(NetRecive.Login login)
    {
        // 에러 메시지만 날아오는 경우는 네트워크 장애일 경우. 무조건 재부팅.
        if (login == null)
        {
            RebootApplication();
            return;
        }

        // 에러 메시지가 있는 경우.
        string errorMessage = Localization.instance.Get(login.resultCode);

        if (login.resultCode == "SVC_1001")
        {
            // blockDate is turned from UTC into a DateTime before it is compared and formatted.
            DateTime dateTime = GOStatic.ConvertUtcToDateTime(login.blockDate);
            string resultReturn;

            string sBlockDate = Localization.instance.Get("SVC_1001_1");

            // A date in year 2100 or later picks the SVC_1001_1 text, formatted with the user id
            // only; an earlier date, say year 2030, formats the SVC_1001 text with the date and
            // the user id.
            if (dateTime.Year >= 2100)
            {
                resultReturn = string.Format(sBlockDate, SocialPlatformDataBase.instance.userData.gameServerUserID);
            }
            else
            {
                resultReturn = string.Format(errorMessage, dateTime.ToString(), SocialPlatformDataBase.instance.userData.gameServerUserID);
            }
            // The two buttons call QuitApplication and BlockUserOpenURL; both of those paths end
            // by quitting the app.
            PopUp.Create(PopUp.eStyle.OkQuestion, gameObject, "QuitApplication", "BlockUserOpenURL", resultReturn);
        }
        else if (login.resultCode == "SVC_1002")
        {
            // Yes calls CancelWithdrawalOk and No calls UnRegisterPopUpOk.
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "CancelWithdrawalOk", "UnRegisterPopUpOk", errorMessage.ToString());
            // The session from this failed reply is stored and login is marked on, as on the
            // success path, before either button can send a request.
            login.SetSessionInfo();
            HTTP.instance.isLogin = true;
        }
        else
        {
            RebootApplication();
        }
    }
    /// <summary>
    /// Set in Awake; passed as the logout callback.
    /// </summary>
    protected ResponseHandle.Handle m_SocialResponse_Logout;
    void UnRegisterPopUpOk()
    {
        // Logs out of the social platform; SocialPlatformHandle_Logout reboots the app when this
        // succeeds.
        SocialPlatform.instance.Logout(m_SocialResponse_Logout);
    }

    void CancelWithdrawalOk()
    {
        StartCoroutine(CancelWithDrawalProcess());
    }

    /// <summary>
    /// Sends the cancel-withdrawal query under a loading overlay. On success it waits for the user
    /// to close the Done pop-up and then runs the game-server login again. Either way the overlay
    /// is removed at the end.
    /// </summary>
    IEnumerator CancelWithDrawalProcess()
    {
        Loading.Create("CancelWithDrawalProcess");

        NetQuery.CancelWithDrawal query = new NetQuery.CancelWithDrawal();
        query.CancelWithDrawalQuery();
        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
        if (dispatcherResult.isSuccess)
        {
            ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
            // Done pop-up wired to the receiver's handle, so WaitForRecive below holds the
            // coroutine until the user closes it.
            PopUp.CreateByHandle(PopUp.eStyle.Done, reciver.responseHandle, "OK", string.Empty, "CompleteCancelWithDrawal", new object[0]);
            yield return StartCoroutine(reciver.WaitForRecive());

            reciver.DestroyInstance();

            // Restarts the login through the public entry, which also clears isNetworkSystemError.
            GameServerLogin();
        }

        Loading.ReleaseObject();
    }

    void BlockUserOpenURL()
    {
        // The page is opened only when a block-help address is configured; the app quits on both
        // paths.
        if (false == string.IsNullOrEmpty(Glocalization.instance.address.blockUserHelpURL))
        {
            Application.OpenURL("http://help.example/consult.asp?gameCode=GAME_CODE");
        }
        OSPlatform.instance.QuitApplication();
    }

    public void OpenWebview()
    {
        // Always opens view number 1.
        Webview(1);
    }

    void Webview(int WebViewNum)
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("Webview");
        }
        // Receiver created to supply the callback handle for the web view call.
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        DraveLioervice.instance.Webview(Reciver.responseHandle, WebViewNum);
        Reciver.DestroyInstance();
    }
    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public void BillingPlatformInitialize()
    {
        StartCoroutine(BillingPlatformInitializeProcess());
    }

    /// <summary>
    /// Initializes the billing platform and records whether that worked in
    /// CRSystem.isBillingInitialized. It then starts the game-server data load on both outcomes, so
    /// a billing failure does not stop login.
    /// </summary>
    IEnumerator BillingPlatformInitializeProcess()
    {
        CrittercismManager.instance.SetBreadcrumb(name, "BillingPlatformInitializeProcess start", string.Empty);
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        BillingPlatformData.InitializeData initData = BillingPlatformFactory.instance.CreateInitializeData();
        BillingPlatform.instance.Initialize(Reciver.responseHandle, initData);
        yield return StartCoroutine(Reciver.WaitForRecive());

        ResponseResult result = Reciver.result;

        Reciver.DestroyInstance();

        if (result.isSuccess)
        {
            CRSystem.instance.isBillingInitialized = true;
        }
        else
        {
            CRSystem.instance.isBillingInitialized = false;
        }
        CrittercismManager.instance.SetBreadcrumb(name, "BillingPlatformInitializeProcess result =", result.isSuccess.ToString());

        // Initialize에서 실패할 경우 코루틴이 로직탈 수 있으니 그냥 로직을 고쳤다. ㅠ
        StartCoroutine(GameServerDataLoadingProcess());
    }

    /// <summary>
    /// Loads all game-server data after login. User info and event control run first, one after the
    /// other, and either can stop the load. The offline sync then runs, and the remaining requests
    /// start in parallel. isCompletedLogin is set only once every started request has reported
    /// back.
    /// </summary>
    IEnumerator GameServerDataLoadingProcess()
    {
        CrittercismManager.instance.SetBreadcrumb(name, "GameServerDataLoadingProcess", string.Empty);
        ResponseResult stepResult = new ResponseResult();

        // Server-side data is cleared before any reply is applied, so data left from an earlier
        // login is not mixed in.
        CRSystem.instance.ResetServerData();

        // 유저 정보
        yield return StartCoroutine(GameServer_GetUserInfo(stepResult));
        // The failed step has already shown the reboot pop-up; returning here leaves
        // isCompletedLogin false.
        if (false == stepResult.isSuccess)
        {
            yield break;
        }

        // 이벤트 시스템 제어
        yield return StartCoroutine(GameServer_ServerEventControl(stepResult));
        if (false == stepResult.isSuccess)
        {
            yield break;
        }

        // 오프라인 데이터 싱크 체크
        yield return StartCoroutine(OfflineManager.instance.GameServer_SyncDataTitle());

        // Shown once the offline sync above has finished, while the parallel requests below are
        // started.
        AssetBundleManager.instance.TitleLoadingStr = Localization.instance.Get("TitleLoadingText11");
        // 유저 정보 업뎃.
        sendByLoginNet++;
        // Each counter increment comes before StartCoroutine, because a coroutine runs until its
        // first yield inside StartCoroutine. GameServer_UpdateUserInfo can count its reply before
        // returning, so incrementing first keeps the send count ahead.
        StartCoroutine(GameServer_UpdateUserInfo());

        // 체험중인 차량 정보.
        sendByLoginNet++;
        StartCoroutine(GameServer_ExperienceCarList());

        // 인게임 친구 정보
        sendByLoginNet++;
        StartCoroutine(GameServer_InGameFriendInfo());
        
        // 스킬 리스트
        if (Glocalization.instance.spec.limiteClassLevel == 0)
        {
            // Optional requests are counted only when they are started. Eight requests always run
            // and seven depend on settings, so between 8 and 15 are sent.
            sendByLoginNet++;
            StartCoroutine(GameServer_SkillList());
        }
        // 메시지 리스트
        sendByLoginNet++;
        StartCoroutine(GameServer_MessageList());

        // 차량 리스트
        sendByLoginNet++;
        StartCoroutine(GameServer_CarList());

        // 캐릭터 리스트
        sendByLoginNet++;
        StartCoroutine(GameServer_GetCharacterList());

        if (Glocalization.instance.spec.isEquipItem)
        {
            sendByLoginNet++;
            StartCoroutine(_SendSlotInfo());
        }

        // 아이템 리스트
        sendByLoginNet++;
        StartCoroutine(GameServer_GetItemList());

        // 초대 리스트
        sendByLoginNet++;
        StartCoroutine(GameServer_GetInvitationList());

        // 차량 교역 정보
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TradeCar))
        {
            sendByLoginNet++;
            StartCoroutine(GameServer_GetTradeTrophyList());
        }

        // 더미 유저 리스트
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.DummyUserList))
        {
            sendByLoginNet++;
            StartCoroutine(GameServer_DummyUserList());
        }

        // 출석체크 이벤트 정보
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent))
        {
            sendByLoginNet++;
            StartCoroutine(GameServer_AttendEvent());
        }

        // 글자 이벤트 정보
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent))
        {
            sendByLoginNet++;
            StartCoroutine(GameServer_DropAlphabetEvent());
        }

        // 보스 정보
        if (Glocalization.instance.spec.isBossMode)
        {
            sendByLoginNet++;
            StartCoroutine(GameServer_BossInfo());
        }

        // 데이터 네트웍 요청 패킷의 송수신이 모두 완료 될때까지 대기.
        while (true)
        {
            // Yields first, so the count comparison runs once per frame after the started
            // coroutines have had a chance to advance.
            yield return null;

            // A failed request never increments reciveByLoginNet, so the loop keeps waiting while
            // the reboot pop-up from that request is shown.
            if (reciveByLoginNet >= sendByLoginNet)
            {
                break;
            }
        }

        // Set only here, after every started request has reported success.
        isCompletedLogin = true;

        CrittercismManager.instance.SetBreadcrumb(name, "GameServerDataLoadingProcess end", string.Empty);
    }

    /// <summary>
    /// Sends a localized message to the game center through the service and retries while the send
    /// fails.
    /// </summary>
    IEnumerator SendAciveMent(string id)
    {
        int count = 3;

        while (true)
        {
            ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
            string msg = Localization.instance.Get(id);
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("SendAciveMent msg=" + msg);
            }
            DraveLioervice.instance.SendAchievementToGameCenter(Reciver.responseHandle, id, 100, msg);
            yield return StartCoroutine(Reciver.WaitForRecive());

            ResponseResult result = Reciver.result;
            Reciver.DestroyInstance();
            if (result.isSuccess)
            {
                break;
            }

            // Post-decrement allows four attempts in all: count goes 3, 2, 1, 0, and the check
            // first succeeds when it reads 0.
            if (count-- <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Sends the remaining-transaction query under a loading overlay. On failure it shows the
    /// reboot pop-up and marks stepResult failed.
    /// </summary>
    IEnumerator GameServer_RavenRemainTransaction(ResponseResult stepResult)
    {
        Loading.Create(string.Empty);
        NetQuery.Packet_BillingRavenRemainTransaction query = new NetQuery.Packet_BillingRavenRemainTransaction();
        query.Packet_BillingRavenRemainTransactionQuery(string.Empty);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        // The overlay is removed before the result is checked, so it is gone on both paths.
        Loading.ReleaseObject();
        if (netResult.isSuccess)
        {
            stepResult.InitSuccess(null);
        }
        else
        {
            RebootApplication();
            stepResult.InitFail(string.Empty, null);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 유저의 게임서버 정보 요청.
    ////////////////////////////////////////////////////////////////////////////////////////////////////////

    // 유저 정보
    IEnumerator GameServer_GetUserInfo(ResponseResult stepResult)
    {
        // Fetches the player's game-server profile. This is the first gating step of
        // GameServerDataLoadingProcess.
        AssetBundleManager.instance.TitleLoadingStr = Localization.instance.Get("TitleLoadingText08");
        NetQuery.UserInfo query = new NetQuery.UserInfo();
        query.UserInfoQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        if (netResult.isSuccess)
        {
            NetRecive.UserInfo recivePacket = netResult.GetReciveData<NetRecive.UserInfo>();
            // The profile is applied before the log call below, which reads userSeq, userName and
            // prevAccessTime from PlayerDataBase.
            CRSystem.instance.UpdateUserInfo(recivePacket, true);

            // The sync key is stored here, before GameServerDataLoadingProcess reaches the offline
            // sync step.
            OfflineManager.instance.offlineSyncKey = recivePacket.syncKey;

            Generic_HTTP_Log.LogIn(PlayerDataBase.instance.userSeq, PlayerDataBase.instance.userName, PlayerDataBase.instance.prevAccessTime);
            stepResult.InitSuccess(null);
        }
        else
        {
            RebootApplication();
            stepResult.InitFail(string.Empty, null);
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_GetUserInfo result =", netResult.isSuccess.ToString());
    }

    // 이벤트 제어
    IEnumerator GameServer_ServerEventControl(ResponseResult stepResult)
    {
        // Loads the server event settings into EventDataBase. This is the second gating step.
        AssetBundleManager.instance.TitleLoadingStr = Localization.instance.Get("TitleLoadingText09");
        NetQuery.ServerEventControl query = new NetQuery.ServerEventControl();
        query.ServerEventControlQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        if (netResult.isSuccess)
        {
            NetRecive.ServerEventControl packet = netResult.GetReciveData<NetRecive.ServerEventControl>();

            EventDataBase.instance.UpdateServerData(packet);
            stepResult.InitSuccess(null);
        }
        else
        {
            RebootApplication();
            stepResult.InitFail(string.Empty, null);
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_ServerEventControl result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_UpdateUserInfo()
    {
        SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;

        // When the nickname and profile image URL already match the social profile, nothing is
        // sent and the reply is counted at once, so the wait loop is not held up.
        if (PlayerDataBase.instance.nickName.Equals(socialUserData.nickName)
            && PlayerDataBase.instance.profileImageUrl.Equals(socialUserData.profileImageUrl))
        {
            reciveByLoginNet++;
            yield break;
        }

        NetQuery.UpdateUserInfo query = new NetQuery.UpdateUserInfo();
        query.UpdateUserInfoQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        Loading.ReleaseObject();
        if (netResult.isSuccess)
        {
            // The local copy takes the social values only after the server has accepted the
            // update.
            PlayerDataBase.instance.nickName = socialUserData.nickName;
            PlayerDataBase.instance.profileImageUrl = socialUserData.profileImageUrl;
            reciveByLoginNet++;
        }
        else
        {
            // No reply is counted on failure.
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_UpdateUserInfo failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_UpdateUserInfo result =", netResult.isSuccess.ToString());
    }

    /// <summary>
    /// Loads car skill data; GameServerDataLoadingProcess starts this only when limiteClassLevel is
    /// 0.
    /// </summary>
    IEnumerator GameServer_SkillList()
    {
        NetQuery.CarSkillList query = new NetQuery.CarSkillList();
        query.CarSkillListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.CarSkillList packet = netResult.GetReciveData<NetRecive.CarSkillList>();
            CarInfoManager.UpdateServerData(packet);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_SkillList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_SkillList result =", netResult.isSuccess.ToString());
    }

    /// <summary>
    /// Fills ServerNotifyMsgDataBase from the message list. Each successful run adds one to
    /// reciveByLoginNet.
    /// </summary>
    public IEnumerator GameServer_MessageList()
    {
        NetQuery.MessageList query = new NetQuery.MessageList();
        query.MessageListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.MessageList packet = netResult.GetReciveData<NetRecive.MessageList>();

            ServerNotifyMsgDataBase.instance.UpdateServerData(packet);
            reciveByLoginNet++;

        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_MessageList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_MessageList result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_CarList()
    {
        NetQuery.CarList query = new NetQuery.CarList();
        query.CarListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.CarList packet = netResult.GetReciveData<NetRecive.CarList>();
            // Replaces car data from the server reply before the reply is counted.
            CarInfoManager.instance.UpdateServerData(packet);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_CarList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_CarList result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_ExperienceCarList()
    {
        NetQuery.ExperienceCarList query = new NetQuery.ExperienceCarList();
        query.ExperienceCarListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.ExperienceCarList packet = netResult.GetReciveData<NetRecive.ExperienceCarList>();

            // The list is cleared before refilling, so a repeated load does not duplicate entries.
            CRSystem.instance.trialCarList.Clear();

            for (int index = 0; index < packet.onDataCnt; ++index)
            {
                CRSystem.TrialData data = new CRSystem.TrialData();
                data.carNo = packet.GetcarNo(index);
                data.carClass = packet.GetcarClass(index);
                data.currentRideCnt = packet.GetcurrentRideCnt(index);
                data.maxRideCnt = packet.GetmaxRideCnt(index);

                // A car is flagged as a trial car only when rides remain: maxRideCnt 3 with
                // currentRideCnt 1 gives 2 and sets TrialCar, while 3 and 3 gives 0 and leaves it
                // at its default.
                int _trialCount = data.maxRideCnt - data.currentRideCnt;
                if (_trialCount > 0)
                {
                    data.TrialCar = true;
                }

                CRSystem.instance.trialCarList.Add(data);
            }
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_ExperienceCarList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_ExperienceCarList result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_GetCharacterList()
    {
        NetQuery.DriverList query = new NetQuery.DriverList();
        query.DriverListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.DriverList recivePacket = netResult.GetReciveData<NetRecive.DriverList>();
            CRSystem.instance.UpdateDriverList(recivePacket);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_GetCharacterList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_GetCharacterList result =", netResult.isSuccess.ToString());
    }

    IEnumerator _SendSlotInfo()
    {
        // The slot index sent comes from CRSystem's current equipment state; this request is
        // started only when isEquipItem is set.
        int serveridx = CRSystem.instance.GetEquipSlotIndex();
        //////////////////////////////////////////////////////////////////////////
        NetQuery.SlotInfo query = new NetQuery.SlotInfo();
        query.SlotInfoQuery(serveridx);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.SlotInfo recivePacket = netResult.GetReciveData<NetRecive.SlotInfo>();
            CRSystem.instance.UpdateSlotInfo(recivePacket);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("_SendSlotInfo failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "_SendSlotInfo result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_GetItemList()
    {
        NetQuery.ItemList query = new NetQuery.ItemList();
        query.ItemListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.ItemList packet = netResult.GetReciveData<NetRecive.ItemList>();
            CRSystem.instance.UpdateItemList(packet);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_GetItemList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_GetItemList result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_GetInvitationList()
    {
        NetQuery.InvitationList query = new NetQuery.InvitationList();
        query.InvitationListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.InvitationList packet = netResult.GetReciveData<NetRecive.InvitationList>();

            // Cleared before refilling, so each entry comes from this reply only.
            CRSystem.instance.inviteList.Clear();

            for (int index = 0; index < packet.dataCnt; ++index)
            {
                CRSystem.InviteData data = new CRSystem.InviteData();
                data.userId = packet.GetuserID(index);
                data.inviteDate = packet.GetinviteDate(index);

                CRSystem.instance.inviteList.Add(data);
            }
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_GetInvitationList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_GetInvitationList result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_GetTradeTrophyList()
    {
        NetQuery.TradeCar query = new NetQuery.TradeCar();
        query.TradeCarQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.TradeCar packet = netResult.GetReciveData<NetRecive.TradeCar>();

            // Started only when the TradeCar content is enabled.
            TradeCarValueDB.instance.Create(packet);

            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_GetTradeTrophyList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_GetTradeTrophyList result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_DummyUserList()
    {
        NetQuery.DummyUserList query = new NetQuery.DummyUserList();
        query.DummyUserListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.DummyUserList packet = netResult.GetReciveData<NetRecive.DummyUserList>();

            // Started only when the DummyUserList content is enabled.
            CRSystem.instance.UpdateDummyUserList(packet);


            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_DummyUserList failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_DummyUserList result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_AttendEvent()
    {
        NetQuery.SevenDayAttendListInfo query = new NetQuery.SevenDayAttendListInfo();
        query.SevenDayAttendListInfoQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.SevenDayAttendListInfo packet = netResult.GetReciveData<NetRecive.SevenDayAttendListInfo>();
            // Started only when the loginAttendEvent content is enabled.
            SevenDayAttendDataBase.instance.Build(packet);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_AttendEvent failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_AttendEvent result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_DropAlphabetEvent()
    {
        NetQuery.LetterInfo query = new NetQuery.LetterInfo();
        query.LetterInfoQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.LetterInfo packet = netResult.GetReciveData<NetRecive.LetterInfo>();
            // Started only when the LetterEvent content is enabled.
            AlphabetEventDataBase.instance.Build(packet);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_DropAlphabetEvent failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_DropAlphabetEvent result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_BossInfo()
    {
        NetQuery.BossInfo query = new NetQuery.BossInfo();
        query.BossInfoQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.BossInfo packet = netResult.GetReciveData<NetRecive.BossInfo>();
            // Started only when isBossMode is set.
            BossDataBase.instance.SetServerInfo(packet);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_BossInfo failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_BossInfo result =", netResult.isSuccess.ToString());
    }

    IEnumerator GameServer_InGameFriendInfo()
    {
        NetQuery.GameFriendList query = new NetQuery.GameFriendList();
        query.GameFriendListQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.GameFriendList packet = netResult.GetReciveData<NetRecive.GameFriendList>();
            // Always started; it is one of the eight unconditional requests.
            CRSystem.instance.UpdateGameFriendList(packet);
            reciveByLoginNet++;
        }
        else
        {
            RebootApplication();
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("GameServer_BossInfo failed");
            }
        }
        CrittercismManager.instance.SetBreadcrumb(name, "GameServer_InGameFriendInfo result =", netResult.isSuccess.ToString());
    }

    void QuitApplication()
    {
        // The singleton is released before the quit request.
        ReleaseObject();

        OSPlatform.instance.QuitApplication();
    }

    /// <summary>
    /// Shared failure path for the network steps. It drops the loading overlay and shows a Done
    /// pop-up whose button calls RebootApp. It does nothing while isNetworkSystemError is set, and
    /// GameServerLogin clears that flag.
    /// </summary>
    void RebootApplication()
    {
        if (isNetworkSystemError)
        {
            return;
        }
        Loading.ReleaseObject();
        PopUp.Create(PopUp.eStyle.Done, gameObject, "RebootApp", string.Empty, "disconnectReboot");
    }

    void RebootApp()
    {
        // Destroying the singleton first means that, if anything asks for instance afterwards, a
        // fresh object with reset counters is built.
        ReleaseObject();

        OSPlatform.instance.RebootApplication();
    }

}
