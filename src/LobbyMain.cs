/*
 * Runs the lobby's tabbed main screen. OnInitialize builds the shared popup handle and calls
 * Create, which picks the starting tab from the tab CRSystem remembers and falls back to RankPage.
 * Start subscribes to tab-change requests and runs the social-web step, which is guarded by a
 * flag. It then starts PrepareLobbyData, which waits for Init and then sets
 * m_IsInitializeComplete; that flag lets Update call OnUpdate. Init resets player and mode state,
 * then, when online, fetches user info, optional pre-driver slot info, the gift list and any
 * pending event car in that order. Offline mode or a failed user-info request switches
 * offlineSignal to offline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class LobbyMain : NNTabDialog
{
    public Startup_Lobby m_StartupLobby;

    /// <summary>
    /// Set to true only at the end of PrepareLobbyData, after Init has finished; until then Update
    /// skips OnUpdate.
    /// </summary>
    private bool m_IsInitializeComplete = false;

    private CRSystem.eLobbyTabPage _currentMenu;

    protected static bool m_isFirstInit = true;

    private bool m_IsComplateRecive;

    public LobbyRankingButton m_HomeRankButton;

    public GameObject buyCarNewMark;

    /// <summary>
    /// Indexed by the integer value of CRSystem.eLobbyTabPage, so it needs an entry for every tab
    /// index that currentMenu can take.
    /// </summary>
    public GameObject[] m_TabSelectObj;

    /// <summary>
    /// Built once in OnInitialize and reused for AchievementPopup; the other popups opened here get
    /// a fresh handle each time.
    /// </summary>
    private PopupStd.ResultHandle m_PopResultHandle;

    public OfflineSignal offlineSignal;

    /// <summary>
    /// Every assignment, even of the same value, copies the tab into
    /// CRSystem.instance.lastLobbyTabPage so a later Create can restore it, then refreshes the rank
    /// button and the tab highlight.
    /// </summary>
    public CRSystem.eLobbyTabPage currentMenu
    {
        get
        {
            return this._currentMenu;
        }
        set
        {
            this._currentMenu = value;
            CRSystem.instance.lastLobbyTabPage = this._currentMenu;
            this.m_HomeRankButton.SetRankBtn();
            this.SetTabSelectObject();
        }
    }

    /// <summary>
    /// Counts lobby initialisations on CRSystem, turns off automatic root-dialog activation and
    /// lets Create choose the first visible tab.
    /// </summary>
    public override void OnInitialize()
    {
        base.OnInitialize();
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu OnInitialize in");
        }
        CRSystem.instance.initLobbyCount++;
        this.isRootDialogAutoActive = false;
        this.m_PopResultHandle = new PopupStd.ResultHandle(this.PopUpResult);
        this.Create();
    }

    protected override void Start()
    {
        base.Start();
        // Removed again in OnDestroy; C# delegate removal matches on target and method, so the new
        // delegate built there unsubscribes this one.
        GameEventSystem.instance.EventHandle_RequestChangeLobbyMainTab += new GameEventSystem.EventHandle_ParamInt(this.OnRequestChangeLobbyMainTab);
        AssetBundleManager.instance.UnloadAssetResourceAll();
        this.OnSocialWebProcess();
        base.StartCoroutine(this.PrepareLobbyData());
    }

    /// <summary>
    /// AssetBundleManager.isProcessSocialWeb is set here and never cleared in this class, so the
    /// notice and the webview open once while the flag stays set, even if the lobby is entered
    /// again.
    /// </summary>
    private void OnSocialWebProcess()
    {
        if (AssetBundleManager.instance.isProcessSocialWeb)
        {
            return;
        }
        AssetBundleManager.instance.isProcessSocialWeb = true;
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.MarblePop))
        {
            this.ShowNotice();
        }
        LoginManager.instance.OpenWebview();
    }

    /// <summary>
    /// The receiver is created, its handle is passed to ShowNotice and it is destroyed straight
    /// away, without waiting for a response.
    /// </summary>
    private void ShowNotice()
    {
        ResponseSyncReciver responseSyncReciver = ResponseSyncReciver.MakeInstance();
        DraveLioervice.instance.ShowNotice(responseSyncReciver.responseHandle);
        responseSyncReciver.DestroyInstance();
    }

    private void OnDestroy()
    {
        GameEventSystem.instance.EventHandle_RequestChangeLobbyMainTab -= new GameEventSystem.EventHandle_ParamInt(this.OnRequestChangeLobbyMainTab);
    }

    /// <summary>
    /// The int is cast to eLobbyTabPage with no range check, and the currentMenu setter also
    /// indexes m_TabSelectObj with it, so an out-of-range index throws there.
    /// </summary>
    protected void OnRequestChangeLobbyMainTab(int tabIndex)
    {
        this.currentMenu = (CRSystem.eLobbyTabPage)tabIndex;
        base.SetActiveTab(tabIndex);
        this.m_HomeRankButton.SetRankBtn();
        this.SetTabSelectObject();
    }

    /// <summary>
    /// The loop body runs once: it yields until the Init coroutine has completed, then marks
    /// initialisation done and calls OnActive.
    /// </summary>
    protected IEnumerator PrepareLobbyData()
    {
        while (true)
        {
            yield return base.StartCoroutine(this.Init());
            break;
        }

        m_IsInitializeComplete = true;
        OnActive();
    }

    public override void OnActive()
    {
        base.OnActive();
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu OnActive in");
        }
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu OnDeactive in");
        }
    }

    /// <summary>
    /// Turns off multi-touch and sets the master volume from CRSystem.soundOption before choosing
    /// the tab.
    /// </summary>
    public void Create()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu Create in");
        }
        Input.multiTouchEnabled = false;
        AudioListener.volume = (float)CRSystem.instance.soundOption;
        // MaxCount marks that no tab is remembered; for example, on a first visit lastLobbyTabPage
        // == MaxCount, so RankPage is used, and on a return from the shop ShopPage is restored.
        if (CRSystem.instance.lastLobbyTabPage != CRSystem.eLobbyTabPage.MaxCount)
        {
            this.currentMenu = CRSystem.instance.lastLobbyTabPage;
        }
        else
        {
            this.currentMenu = CRSystem.eLobbyTabPage.RankPage;
        }
        // The base tab dialog receives the chosen tab as an integer index.
        this.m_FirstVisibleTabIndex = (int)this.currentMenu;
    }

    /// <summary>
    /// Frees unused assets and forces a garbage collection before fetching any data. The while loop
    /// runs once and ends at its break.
    /// </summary>
    protected IEnumerator Init()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu Init in");
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
        while (true)
        {
            Player.instance.Clear();
            Player.instance.ReleasePlayerModel();
            CRSystem.instance.m_Mode = CRSystem.eMode.Lobby;
            GlobalRankingDataBase.instance.ResetUpdateTime();
            // The flag is consumed: it is reset to false, so the new-car mark appears only on the
            // first lobby load after a class-up mission is completed.
            if (MissionDataBase.instance.isCompletedClassUpCarMission)
            {
                MissionDataBase.instance.isCompletedClassUpCarMission = false;
                NGUITools.SetActive(this.buyCarNewMark, true);
            }
            else
            {
                NGUITools.SetActive(this.buyCarNewMark, false);
            }
            // The tire recovery coroutine finishes before any network request is sent.
            yield return base.StartCoroutine(Timer.instance.StartGenerateTireRemainRecovery());

            // Online order matters: user info must succeed before slot info, the gift list and the
            // event car are requested. A failed gift-list request is ignored, but a failed
            // user-info request switches to the offline signal.
            if (!OfflineManager.instance.isOfflineMode)
            {
                MissionDataBase.instance.NoticeCompletedMission();
                NetQuery.UserInfo userQuery = new NetQuery.UserInfo();
                userQuery.SetNo();
                Loading.Create("LobbyMain Userinfo", new object[0]);
                NetDispatcherResult userResult = new NetDispatcherResult();
                yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(userQuery, userResult, true));
                Loading.ReleaseObject();
                if (userResult.isSuccess)
                {
                    NetRecive.UserInfo recivePacket = userResult.GetReciveData<NetRecive.UserInfo>();
                    CRSystem.instance.LobbySetUserInfo(recivePacket, false);
                    if (Glocalization.instance.spec.isEquipItem)
                    {
                        // Runs only when the spec enables equipped items, and uses the driver
                        // selection from the user info just received.
                        yield return base.StartCoroutine(this.CheckPredriverSlotinfo(recivePacket));
                    }
                    NetQuery.GiftList giftQuery = new NetQuery.GiftList();
                    giftQuery.SetNo();
                    NetDispatcherResult giftResult = new NetDispatcherResult();
                    yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(giftQuery, giftResult, true));
                    if (giftResult.isSuccess)
                    {
                        NetRecive.GiftList giftRecivePacket = giftResult.GetReciveData<NetRecive.GiftList>();
                        this.GiftListCompleteServer(giftRecivePacket);
                    }
                    yield return base.StartCoroutine(this.CheckReciveEventCar());
                }
                else
                {
                    this.offlineSignal.OnChagedOfflineState(true);
                }
            }
            else
            {
                this.offlineSignal.OnChagedOfflineState(true);
            }

            // Set to true on every path, including offline mode and a failed user-info request.
            CRSystem.instance.m_ReceiveUserInfo = true;
            NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Lobby);
            Loading.ReleaseObject();
            break;
        }
        yield break;
    }

    /// <summary>
    /// m_ReciveEventCarNo holds the car index plus one, so 0 means there is none; for example, 3
    /// selects car index 2. The field is cleared before the lookup, so the event car is handled
    /// only once, even if the index is invalid.
    /// </summary>
    private IEnumerator CheckReciveEventCar()
    {
        if (CRSystem.instance.m_ReciveEventCarNo > 0)
        {
            int _updateCarNo = CRSystem.instance.m_ReciveEventCarNo - 1;
            CRSystem.instance.m_ReciveEventCarNo = 0;
            CarDynamicData carDynamicData = CarInfoManager.instance.GetCarDataByIndex(_updateCarNo);
            if (carDynamicData == null)
            {
                Debug.LogWarning("Fail invalid ReciveEventCar ID");
            }
            else
            {
                // The server car-list refresh is started without waiting for it, so the local
                // update and the popup run while it may still be in progress.
                base.StartCoroutine(this.GameServer_CarList(_updateCarNo, carDynamicData));
                CarInfoManager.UpdateServerData(_updateCarNo, carDynamicData);
                ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
                // The car name always comes from the CarName_Pony key, whatever the car index.
                string popStr = string.Format(Localization.instance.Get("Getting_EventCar"), Localization.instance.Get("CarName_Pony"));
                PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, string.Empty, string.Empty, popStr, new object[0]);
                // Waits until the popup reports a response, then destroys the receiver.
                yield return StartCoroutine(popupReciver.WaitForRecive());
                popupReciver.DestroyInstance();                
            }
        }
    }

    /// <summary>
    /// Shows the loading indicator around a CarList request; when the request fails, the car data
    /// is left unchanged.
    /// </summary>
    private IEnumerator GameServer_CarList(int updateCarNo, CarDynamicData carDynamicData)
    {
        Loading.Create("GameServer_CarList(L)", new object[0]);
        NetQuery.CarList query = new NetQuery.CarList();
        query.SetNo();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.CarList packet = netResult.GetReciveData<NetRecive.CarList>();
            CarInfoManager.instance.UpdateServerData(packet);
        }
        Loading.ReleaseObject();
        yield break;
    }

    /// <summary>
    /// Checks the flag only after yielding a frame, so it waits at least one frame even if
    /// m_IsComplateRecive is already true.
    /// </summary>
    protected IEnumerator WaitForReciveComplete()
    {
        while (true)
        {
            yield return null;
            if (m_IsComplateRecive)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Raises the new-mail event only when the gift count is positive; a count of zero leaves the
    /// mailbox state unchanged.
    /// </summary>
    public void GiftListCompleteServer(NetRecive.GiftList packet)
    {
        if (packet.giftListCount > 0)
        {
            GameEventSystem.instance.OnMailBoxNewItem(true);
        }
    }

    /// <summary>
    /// Releases the loading indicator, then asks the platform layer to reboot the application.
    /// </summary>
    public void FailGiftList()
    {
        Loading.ReleaseObject();
        OSPlatform.instance.RebootApplication();
    }

    /// <summary>
    /// Nothing runs in OnUpdate until PrepareLobbyData has finished.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (m_IsInitializeComplete)
        {
            this.OnUpdate();
        }
    }

    protected void OnUpdate()
    {
    }

    protected void OnClickOption()
    {
        OptionMain.Create(new PopupStd.ResultHandle(this.PopUpResult));
    }

    /// <summary>
    /// In offline mode the offline failure popup is shown and the inbox does not open.
    /// </summary>
    private void OnClickInbox()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        InboxPop.Create(new PopupStd.ResultHandle(this.PopUpResult));
    }

    protected void OnClickWeeklyRank()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        WeeklyRankPopup.Create(new PopupStd.ResultHandle(this.PopUpResult));
    }

    public void PopUpResult(PopupResult Result)
    {
    }

    /// <summary>
    /// Raises the tab-change request through GameEventSystem, then sets currentMenu directly.
    /// </summary>
    public void OnRequestChangeToShopPage()
    {
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.ShopPage);
        this.currentMenu = CRSystem.eLobbyTabPage.ShopPage;
    }

    public void OnRequestChangeToMyCarHousePage()
    {
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.MyCarHousePage);
        this.currentMenu = CRSystem.eLobbyTabPage.MyCarHousePage;
    }

    public void OnRequestChangeToDriverPage()
    {
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.DriverPage);
        this.currentMenu = CRSystem.eLobbyTabPage.DriverPage;
    }

    /// <summary>
    /// The guest-login check comes before the offline check, so a guest who is also offline sees
    /// only the guest popup.
    /// </summary>
    public void OnRequestChangeToMailInvitePage()
    {
        if (CRSystem.instance.m_IsGuestLogin)
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "GuestLogin_UnusableFunction", new object[0]);
            return;
        }
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.InvitePage);
        this.currentMenu = CRSystem.eLobbyTabPage.InvitePage;
    }

    public void OnAchievementPopup()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        // Passes the first LobbyShopPage component found under this object to the achievement
        // popup.
        LobbyShopPage lobbyShopPage = base.gameObject.GetComponentInChildren<LobbyShopPage>();
        AchievementPopup.Create(this.m_PopResultHandle, lobbyShopPage);
    }

    /// <summary>
    /// A selectNum of 0 means the master driver number is used as it is; otherwise selectNum is
    /// one-based, so 3 selects driver index 2. Random drivers skip the SlotInfo request.
    /// </summary>
    public IEnumerator CheckPredriverSlotinfo(NetRecive.UserInfo userInfo)
    {
        Loading.Create("CheckPredriverSlotinfo", new object[0]);
        int selectedDriver;
        if (userInfo.selectNum == 0)
        {
            selectedDriver = (int)userInfo.selectMasterNum;
        }
        else
        {
            selectedDriver = (int)(userInfo.selectNum - 1);
        }
        DriverData data = DriverDataBase.inst.GetDriverDataFromServerIndex(selectedDriver);
        if (!data.isRandom)
        {
            while (true)
            {
                NetQuery.SlotInfo query = new NetQuery.SlotInfo();
                query.SetNo(selectedDriver);
                NetDispatcherResult result = new NetDispatcherResult();
                yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, result, true));
                Loading.ReleaseObject();
                // Network errors and server failures are only logged, and the pre-driver slot info
                // stays as it was.
                if (result.isNetError)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log("NetQuery.SlotInfo networkError");
                    }
                }
                else if (!result.isSuccess)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log("NetQuery.SlotInfo Fail : " + result.errorCode);
                    }
                }
                else
                {
                    NetRecive.SlotInfo recivePacket = result.GetReciveData<NetRecive.SlotInfo>();
                    CRSystem.instance.UpdatePreDriverSlotInfo(recivePacket);
                }
                break;
            }
        }
        yield break;
    }

    /// <summary>
    /// Starts the request without waiting for it; the caller gets no result.
    /// </summary>
    public void GameServer_SelectCar(int carNo, long carSeq)
    {
        base.StartCoroutine(this.ReqSelectCar(carNo, carSeq));
    }

    /// <summary>
    /// In offline mode the choice is saved locally. Online, a failed SelectCar request also falls
    /// back to the local save.
    /// </summary>
    private IEnumerator ReqSelectCar(int carNo, long carSeq)
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.SaveSelectCar(carNo);
        }
        else
        {
            Loading.Create("CheckPredriverSlotinfo", new object[0]);
            NetQuery.SelectCar query = new NetQuery.SelectCar();
            query.SetNo(carNo, carSeq);
            NetDispatcherResult result = new NetDispatcherResult();
            yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, result, true));
            if (!result.isSuccess)
            {
                OfflineManager.instance.SaveSelectCar(carNo);
            }
            Loading.ReleaseObject();
        }
        yield break;
    }

    /// <summary>
    /// Does nothing while the guide runs. Otherwise it turns off every highlight, then turns on the
    /// one at the currentMenu index.
    /// </summary>
    private void SetTabSelectObject()
    {
        if (CRSystem.instance.m_IsGuide)
        {
            return;
        }
        for (int i = 0; i < this.m_TabSelectObj.Length; i++)
        {
            NGUITools.SetActive(this.m_TabSelectObj[i], false);
        }
        NGUITools.SetActive(this.m_TabSelectObj[(int)this.currentMenu], true);
    }
}
