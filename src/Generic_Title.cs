/*
 * Runs the title screen after the earlier phases: a white fade-in, then a per-frame state machine
 * in Update that waits for AssetBundleManager to finish checking and patching, then social
 * platform setup and login. The result of social initialization decides which of the guest and
 * social buttons appear. A successful login plays or skips the intro cutin, starts LoginManager's
 * social login and waits for HTTP.instance.isLogin before billing setup begins. The move to the
 * lobby is guarded by isMoveLobby and waits for LoginManager to report a finished login. State
 * shared across these steps is mPhase, the CRSystem guest flag that picks the login call, and the
 * intro counter in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Generic_Title : TitlePhase
{
    public ContentsGauge contentsGauge;

    public UIButton m_GuestPlayButton;
    public UIButton m_SocialPlayButton;
    public UIButton m_SocialLoginButton;

    public GameObject touchScreen;
    public GameObject IntroCutin;

    public AudioSource bgmSound;

    public bool AreadyLogin = false;

    private FadeEffect fade;
    private bool isMoveLobby;

    public UISlicedSprite RacerTitle;
    public UISprite CompanyLogo;
    public UISlicedSprite MainBG;

    public UILabel CopyrightLabel;

    public UILabel TitleLoadingLabel;

    protected override void Awake()
    {
        // Base Awake collects the child widgets and finds the enclosing UIPanel, which RunPhase
        // later uses as the fade target.
        base.Awake();
        AreadyLogin = false;
        NGUITools.SetActive(touchScreen, false);
        CRSystem.instance.isGuest = false; // not guest.
    }

    protected override void Start()
    {
        base.Start();
        // The guest button starts hidden. _SetVisibleSocialAndGuestPlayButton shows it again after
        // social initialization or a failed login, and _SetUserLoginInputPage(false) shows it when
        // guest mode is enabled.
        NGUITools.SetActive(m_GuestPlayButton.gameObject, false);

        AudioListener.volume = (float)CRSystem.instance.soundVolume;
        Input.multiTouchEnabled = false;
    }

    private void DisconnectReboot() // called from popup.
    {
        Application.LoadLevelAsync("Title");
    }

    public override void RunPhase()
    {
        base.RunPhase();

        // Starts a white fade on the enclosing panel. Update waits for its isEnded flag before
        // moving to Title_Anim.
        fade = FadeEffect.Shot(panel.gameObject, Color.white, 1f, 0f, 0.1f);
        mPhase = ePhase.Title_Fade;

        bg.enabled = false;

        RacerTitle.enabled = true;
        CompanyLogo.enabled = true;
        CopyrightLabel.enabled = true;
        TitleLoadingLabel.enabled = true;
        MainBG.enabled = true;

        bgmSound.Play();
        // Clears the stop flag so the state machine in Update runs. While the flag is true, Update
        // returns at once.
        AssetBundleManager.isStopTitle = false;

        // Loading text from the asset manager goes straight into TitleLoadingLabel. OnDestroy
        // removes this handler.
        AssetBundleManager.instance.Event_TitleLoadingStr += UpdateTitleLoadinLabel;
    }

    void OnDestroy()
    {
        // Unsubscribes only when IsMakeInstance reports an instance, so teardown does not go
        // through AssetBundleManager.instance otherwise.
        if(AssetBundleManager.IsMakeInstance())
        {
            AssetBundleManager.instance.Event_TitleLoadingStr -= UpdateTitleLoadinLabel;
        }
    }

    void UpdateTitleLoadinLabel(string str)
    {
        TitleLoadingLabel.text = str;
    }

    void StartIntro()
    {
        // PlayerPrefs counts how often the intro has played. Stored counts 0, 1 and 2 show the
        // cutin and save 1, 2 and 3. From the fourth call on, the count is above 2 and the intro
        // goes straight to OnFinishIntro.
        int introCount = PlayerPrefs.GetInt("IntroViewCount", 0);
        if( introCount > 2 )
        {
            OnFinishIntro();
        }
        else
        {
            NGUITools.SetActive(IntroCutin, true);
            PlayerPrefs.SetInt("IntroViewCount", ++introCount);
        }
    }

    void OnFinishIntro()
    {
        // Repeat calls, for example from StartIntro and then OnSkipIntro, return here, so only one
        // loading overlay and one StartMoveLobby coroutine are created.
        if(isMoveLobby == true)
        {
            return;
        }

        Loading.Create("Ready by enter Lobby");
        isMoveLobby = true;

        GameCenterManager.instance.GameCenterCheckLogin();

        StartCoroutine(StartMoveLobby());
    }

    IEnumerator StartMoveLobby()
    {
        while(true)
        {
            // Polls once per frame until LoginManager reports a finished login. The Lobby load is
            // requested before the loading overlay is released.
            if (LoginManager.instance.isCompletedLogin == true)
            {
                MoveLobbyScene();
                Loading.ReleaseObject();
                yield break;
            }

            yield return null;
        }
    }

    void OnSkipIntro()
    {
        OnFinishIntro();
        NGUITools.SetActive(IntroCutin, false);
    }

    void Update()
    {
        if (AssetBundleManager.isStopTitle == true)
            return;

        switch (mPhase)
        {
            case ePhase.Title_Fade:
            {
                // Once the fade reports isEnded, its object is destroyed immediately and the phase
                // moves on to Title_Anim.
                if (fade.isEnded == true)
                {
                    DestroyImmediate(fade.gameObject);
                    fade = null;
                    mPhase = ePhase.Title_Anim;
                }
            }
            break;
            case ePhase.Title_Anim:
            {
                // Init and the start breadcrumb run on every Title_Anim frame in which
                // IsMakeInstance returns true.
                if (AssetBundleManager.IsMakeInstance() == true)
                {
                    AssetBundleManager.instance.Init();
                    CrittercismManager.instance.SetBreadcrumb(this.name, "Title_Anim Start", string.Empty);
                }

                // Each flag is cleared as soon as it is handled, so each branch fires once. If
                // both flags are set in the same frame, the gauge is shown first and the patch
                // branch runs on the next frame.
                if (AssetBundleManager.instance.isCompleteCheckingAsset == true)
                {
                    AssetBundleManager.instance.isCompleteCheckingAsset = false;
                    NGUITools.SetActive(contentsGauge.gameObject, true);
                    contentsGauge.initContentsGauge();
                }
                else if (AssetBundleManager.instance.isCompletePatchResource == true)
                {
                    AssetBundleManager.instance.isCompletePatchResource = false;
                    NGUITools.SetActive(contentsGauge.gameObject, false);
                    mPhase = ePhase.Title_ContentsDown;
                }
            }
            break;

            case ePhase.Title_ContentsDown:
            {
                // This phase runs a single time. It switches to Title_MainInteractionProcess,
                // which has no case here, so Update does nothing more until mPhase changes.
                CrittercismManager.instance.SetBreadcrumb(this.name, "Title_Anim End", string.Empty);
                ThirdParytSDKManager.instance.GrowMobileAction(ThirdParytSDKManager.GrowMobileEvent.patch.ToString(), "true");
                mPhase = ePhase.Title_MainInteractionProcess;
                ModeSelectPageProcess();
            }
            break;
        }
    }

    /// <summary>
    /// Shows or hides the guest and social play buttons together. The social login button is
    /// handled on its own.
    /// </summary>
    protected void _SetVisibleSocialAndGuestPlayButton(bool visible)
    {
        NNUtil.SetActive(m_GuestPlayButton.gameObject,  visible);
        NNUtil.SetActive(m_SocialPlayButton.gameObject, visible);
    }

    protected void _SetOnlySocialButtonOn()
    {
        NNUtil.SetActive(m_GuestPlayButton.gameObject,    false);
        NNUtil.SetActive(m_SocialPlayButton.gameObject,   true);
    }

    void ModeSelectPageProcess()
    {
        // Releases any loading overlay still on screen before SocialInitializeProcess creates its
        // own.
        Loading.ReleaseObject();
        StartCoroutine(SocialInitializeProcess());
    }

    void OnClickSocialPlay()
    {
        // In offline mode this shows a popup and stops, leaving isGuest and the buttons unchanged.
        if ( OfflineManager.instance.isOfflineMode )
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        CRSystem.instance.isGuest = false;//  not Guest
        // Both play buttons are hidden while login runs. On failure, SocialLoginProcess shows one
        // or both of them again.
        _SetVisibleSocialAndGuestPlayButton(false);
        UserInputLoginProcess();
    }

    void OnClickGuestPlay()
    {
        if ( OfflineManager.instance.isOfflineMode )
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        // The flag must be set before SocialLoginProcess starts, because that coroutine uses it to
        // choose GuestLogin or Login.
        CRSystem.instance.isGuest = true; // isGuest
        StartCoroutine(SocialLoginProcess());
    }

    IEnumerator ShowNotice()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("Update Popup");
        }
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();

        DraveLioervice.instance.ShowNotice(Reciver.responseHandle);

        yield return StartCoroutine(Reciver.WaitForRecive());

        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();

        if (result.isSuccess == true)
        {
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("ShowNotice is Success");
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("ShowNotice is Success not");
                }
            }
        }
    }

    IEnumerator SocialInitializeProcess()
    {
        Loading.Create("SocialInitializeProcess");
        // Request pattern used here and in SocialLoginProcess: make a receiver, pass its
        // responseHandle to the async call, wait on its coroutine, then copy the result and
        // destroy the receiver before acting on it.
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
             
        SocialPlatform.instance.Initialize(Reciver.responseHandle, Glocalization.instance.spec.isDebugLog);

        yield return StartCoroutine(Reciver.WaitForReciveTimer());

        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();

        // On success, successType picks the next step. AreadyLogin goes straight to data loading,
        // DoLoginNoGuest shows only the social button, and any other type shows both play buttons.
        if(result.isSuccess == true)
        {
            var resultData = result.GetResultData<SocialPlatformResponseResult.Initialize>();
            if (resultData.successType == SocialPlatformResponseResult.eSuccessType.AreadyLogin)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("SocialInitializeProcess() eSuccessType.AreadyLogin");
                }
                SocialDataLoadingProcess();
            }

            else if (resultData.successType == SocialPlatformResponseResult.eSuccessType.DoLoginNoGuest)
            {
                _SetOnlySocialButtonOn();
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("SocialInitializeProcess() eSuccessType.DoLoginNoGuest");
                }
            }

            else
            {
               _SetVisibleSocialAndGuestPlayButton(true);
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("SocialInitializeProcess() eSuccessType.etc");
                }
            }

            CrittercismManager.instance.SetBreadcrumb(this.name, resultData.successType.ToString(), string.Empty);
        }
        else
        {
            // On failure, a YesNo popup is created with this object and the method name RebootApp,
            // and a breadcrumb records the failure code.
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "RebootApp", string.Empty, eStringCode.SystemInitFail, ".");
            CrittercismManager.instance.SetBreadcrumb(this.name, eStringCode.SystemInitFail.ToString(), string.Empty); 
        }
    }

    protected void UserInputLoginProcess()
    {
        // Both branches end in SocialLoginProcess. With agreement terms enabled, the path goes
        // through DoProcessAcceptTerms, which starts the same coroutine.
        if (Glocalization.instance.system.enableAgreementTermsProcess == true)
        {
            DoProcessAcceptTerms();
        }
        else
        {
            StartCoroutine(SocialLoginProcess());
        }
    }

    IEnumerator SocialLoginProcess()
    {
        NGUITools.SetActive(m_SocialLoginButton.gameObject, false);
        
        var stringCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString();
        Loading.Create(stringCode);
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();

        // Depends on callers setting isGuest first: OnClickGuestPlay sets it to true and
        // OnClickSocialPlay sets it to false.
        if (CRSystem.instance.isGuest==true)
        {
            SocialPlatform.instance.GuestLogin(Reciver.responseHandle);
        }
        else
        {
            SocialPlatform.instance.Login(Reciver.responseHandle);
        }

        yield return StartCoroutine(Reciver.WaitForRecive());

        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("SocialLoginProcess() eSuccessType.SuccessLogin");
            }
            SocialDataLoadingProcess();
        }
        else
        {
            // Even when login fails, the result data is read as a Login result, and its
            // successType decides whether guest play stays hidden.
            var resultData = result.GetResultData<SocialPlatformResponseResult.Login>();
            if (resultData.successType == SocialPlatformResponseResult.eSuccessType.DoLoginNoGuest)
            {
                _SetOnlySocialButtonOn();
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("SocialLoginProcess() eSuccessType.eSuccessType.DoLoginNoGuest");
                }
            }
            else
            {
                _SetVisibleSocialAndGuestPlayButton(true);
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("SocialLoginProcess() eSuccessType.etc");
              }
            }
        }
    }

    void SocialDataLoadingProcess()
    {
        // Shows or skips the intro, starts LoginManager's social login, then hides the login
        // buttons and begins waiting for HTTP.instance.isLogin.
        StartIntro();
        LoginManager.instance.SocialLogin();
        _SetUserLoginInputPage(true);
    }

    void ServerLoginProcess()
    {
        LoginManager.instance.GameServerLogin();
        _SetUserLoginInputPage(false);
    }

    // user input
    void OnClickSocialLoginButton()
    {
        // Starts billing platform setup and hides the guest, social play and social login buttons.
        LoginManager.instance.BillingPlatformInitialize();

        _SetVisibleSocialAndGuestPlayButton(false); 
        NNUtil.SetActive(m_SocialLoginButton.gameObject, false);
    }

    void SetNoticeNextStep()
    {
        if (Glocalization.instance.system.enableTitleADBanner == true)
        {
            DraveLioervice.instance.ShowBanner();
        }
    }

    IEnumerator WaitForScreenTouch()
    {
        // Clears the NGUI selection first, so a selection left over from earlier input does not
        // count as a touch on this object.
        UICamera.selectedObject = null;

        while (true)
        {
            if (UICamera.selectedObject == gameObject)
            {
                NGUITools.SetActive(touchScreen, false);
                OnClickSocialLoginButton();
                break;
            }

            yield return null;
        }
    }

    protected void _SetUserLoginInputPage(bool isLogin)
    {
        // true hides all three login buttons and waits for the HTTP login. false shows the social
        // login button, and also the guest button when guest mode is enabled and HTTP is not
        // logged in.
        if (isLogin)
        {
            NGUITools.SetActive(m_SocialLoginButton.gameObject, false);
            NGUITools.SetActive(m_SocialPlayButton.gameObject,  false);
            NNUtil.SetActive(m_GuestPlayButton.gameObject,  false);

            StartCoroutine(preprocessorScreenTouch());
        }
        else
        {
            NGUITools.SetActive(m_SocialLoginButton.gameObject, true);
            if (Glocalization.instance.spec.enableGuestMode == true &&
                HTTP.instance.isLogin == false)
            {
                NNUtil.SetActive(m_GuestPlayButton.gameObject,  true);
            }
        }
    }

    IEnumerator preprocessorScreenTouch()
    {
        while (true)
        {
            // Polls each frame. Once HTTP.instance.isLogin is true, billing setup starts through
            // OnClickSocialLoginButton and the coroutine ends.
            if (HTTP.instance.isLogin == true)
            {
                OnClickSocialLoginButton();
                yield break;
            }

            yield return null;
        }
    }

    void DoProcessAcceptTerms()
    {
        StartCoroutine( SocialLoginProcess());
    }

    //AcceptTerm
    void ViewTerm()
    {
        if (Glocalization.instance.system.enableTitleADBanner == true)
        {
            DraveLioervice.instance.HideBanner();
        }
    }

    protected void AcceptTermsResultHandle(PopupResult Result)
    {
        // Done from the terms popup continues to login. Any other result asks the OS platform to
        // restart.
        if(Result.resultType == PopupResult.eResultType.Done)
        {
            StartCoroutine(SocialLoginProcess());
        }
        else
        {
            OSPlatform.instance.OnRequestRestart(string.Empty);
        }
        
    }

    void OnGuestPlayOk()
    {
        // Counts guest plays in GamePrefs, sets the session to Normal level, Game mode, the AVEO
        // car and preset 0, and marks the player as a guest before the Game scene loads.
        ++GamePrefs.instance.guestPlayCount;

        if (Glocalization.instance.system.enableTitleADBanner == true)
        {
            DraveLioervice.instance.HideBanner();
        }

        CRSystem.instance.playLevel = CRSystem.ePlayLevel.Normal;
        CRSystem.instance.playMode = CRSystem.eMode.Game;
        CRSystem.instance.carName = "AVEO";
        Player.instance.presetValue = 0;
        CRSystem.instance.isGuest = true; // isGuest

        NGUITools.SetActive(m_GuestPlayButton.gameObject, false);

        GameObject popup = GameObject.FindGameObjectWithTag("Popup");
        // The black fade starts and the Game scene load is requested in the same step, without
        // waiting for the fade to finish.
        FadeEffect.ShotLoading(popup, gameObject,"OnFinishFadeEffect", Color.black, 0f, 1f, 0.5f, true);
        Application.LoadLevelAsync("Game");
    }

    void OnGuestPlayFail()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("////////////////////////////guestPlayNum <0  ");
        }
        NGUITools.SetActive(m_GuestPlayButton.gameObject, false);
    }

    void RebootApp() // called from popup.
    {
        OSPlatform.instance.RebootApplication();
    }

    void QuitApplication() // called from popup.
    {
        OSPlatform.instance.QuitApplication();
    }

    void RebootApplication()
    {
        // Done-style popup for a lost connection, created with this object and the method name
        // RebootApp.
        PopUp.Create(PopUp.eStyle.Done, gameObject, "RebootApp", string.Empty, eStringCode.disconnectNetwork);
    }

    void MoveLobbyScene()
    {
        // Clears the NGUI selection before the async load of the Lobby scene.
        UICamera.selectedObject = null;
        Application.LoadLevelAsync("Lobby");
    }

    IEnumerator MoveLobbySceneProcess()
    {
        UICamera.selectedObject = null;

        if (Glocalization.instance.system.enableTitleADBanner == true)
        {
            DraveLioervice.instance.HideBanner();
        }

        // Unlike MoveLobbyScene, this fades to black on the parent object and requests the Lobby
        // load only after the fade has ended.
        FadeEffect fade = FadeEffect.Shot(transform.parent.gameObject, Color.black, 0f, 1f, 0.3f);

        while (true)
        {
            if (fade.isEnded)
            {
                Application.LoadLevelAsync("Lobby");
                break;
            }

            yield return null;
        }
    }
}
