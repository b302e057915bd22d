/*
 * Decides which notices appear when the player enters the lobby, and shows them one after another.
 * The constructor fills the condition groups in m_PopupCondition. Most pop coroutines reset the
 * shared popup state, check one group, set the pass flag, open a popup bound to
 * m_PopupResultHandle and wait in the inherited PopupResultCheck coroutine. _Execute starts a
 * fixed subset of them by name and waits for each before starting the next. The hidden-driver
 * condition is switched on from outside through the in-game-complete event, which Awake subscribes
 * and OnDestroy removes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NotifyPopupStageLobby : NotifyPopupStage
{
    /// <summary>
    /// Holds one ConditionGroup per lobby notice; a coroutine opens its popup only when its group's
    /// Check passes.
    /// </summary>
    public class PopupCondition
    {
        public NotifyPopupCondition.ConditionGroup m_HiddenDriverBuyChance = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_LastWeekRank = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_NoneBuyUser = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_BuyUser = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_SendTireEvent = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_DormancyRewardUserEventNotify = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_NewPresent = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_DailyTrophyEvent = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_GlobalRankingReward = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_LastWeekTimeAttack = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_AttendEvent = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_UpdateNotifyPop = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_ChaChaRewardEvent = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_Intro_Lobby_Tutorial = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_Lobby_Tutorial = new NotifyPopupCondition.ConditionGroup();

    };
    private PopupCondition m_PopupCondition = new PopupCondition();

    private static NotifyPopupStageLobby ms_Instance = null;
    /// <summary>
    /// Creates a GameObject that survives scene loads and holds this stage. A repeated call
    /// overwrites ms_Instance, so DestroyInstance reaches only the latest object.
    /// </summary>
    public static NotifyPopupStageLobby MakeInstance()
    {
        GameObject kTempInstanceObject = new GameObject("Temp Instance of " + typeof(NotifyPopupStageLobby).ToString(), typeof(NotifyPopupStageLobby));
        ms_Instance = kTempInstanceObject.GetComponent<NotifyPopupStageLobby>();
        GameObject.DontDestroyOnLoad(kTempInstanceObject);
        return ms_Instance;
    }

    public static void DestroyInstance()
    {
        if (ms_Instance != null) { GameObject.DestroyImmediate(ms_Instance.gameObject); ms_Instance = null; }
    }

    /// <summary>
    /// Each builder writes to its own group, so changing the call order does not change any check.
    /// The play-count lookup in _BuildNoneBuyUserCondition runs here, during construction.
    /// </summary>
    public NotifyPopupStageLobby()
    {
        m_eStageType = NotifyPopupDatabase.eStageType.Lobby;

        _BuildNoneBuyUserCondition();
        _BuildBuyUserCondition();
        _BuildSendTireEventCondition();
        _BuildLastWeekRankCondition();
        _BuildNewPresentCondition();
        _BuildGlobalRankingRewardCondition();
        _BuildDailyTrophyEventCondition();
        _BuildHiddenDriverBuyChance();
        _BuildLastWeekTimeAttackCondition();
        _BuildAttendEvent();
        _BuildUpdateNotifyCondition();
        _BuildChaChaRewardEvent();
        _BuildLobbyIntroTutorial();
        _BuildLobbyTutorial();
    }

    void Awake()
    {
        // GameEventSystem.instance must already exist when this component wakes. The handler is
        // removed in OnDestroy so the event system keeps no handler that points at a destroyed
        // stage.
        GameEventSystem.instance.EventHandle_InGameCompleteFinish += OnEventInGameCompleteFinish;
    }

    void OnDestroy()
    {
        GameEventSystem.instance.EventHandle_InGameCompleteFinish -= OnEventInGameCompleteFinish;
    }
    

    protected void OnEventInGameCompleteFinish()
    {
        // Finds the HiddenDriverBuyChance condition inside its group by type and marks it active.
        // If the group holds no such condition, GetCondition's null result is skipped.
        NotifyPopupCondition.HiddenDriverBuyChance kCondition = m_PopupCondition.m_HiddenDriverBuyChance.GetCondition<NotifyPopupCondition.HiddenDriverBuyChance>();
        if (kCondition != null) kCondition.isActiveCondition = true;
    }

    
    /// <summary>
    /// The order is fixed, and each step finishes before the next begins: last-week rank, the
    /// no-purchase offer (only when FirstApproval content is enabled), the daily trophy event, the
    /// seven-day attendance event, then the tutorials. Steps are started by method-name strings, so
    /// renaming any of these private coroutines breaks this sequence.
    /// </summary>
    protected override IEnumerator _Execute()
    {
        // Last week rank popup
        yield return StartCoroutine("PopLastWeekRank");

        // First purchase special offer.
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.FirstApproval))
        {
            yield return StartCoroutine("PopNoneBuyUser");
        }

        // Daily trophy event
        yield return StartCoroutine("PopDailyTrophyEvent");
        
        //7일 출석Popup
        yield return StartCoroutine("PopSevenDayAttendEvent");

        //LobbyTutorial
        yield return StartCoroutine("LobbyIntroTutorial");

        // Free Resource
        Resources.UnloadUnusedAssets();
    } 

    //Kakao 차차차 보상 출력//
    private IEnumerator ChaChaRewardEvent()
    {
        // Follows the common pop pattern, gated by the ChaCha reward-result condition; _Execute
        // does not start it.
        ResetPopupStateData();

        if (m_PopupCondition.m_ChaChaRewardEvent.Check())
        { 
            m_PopupStateData.isPassCondition = true;
            ChaChaAwardsResultPop.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }  
    }

    /// <summary>
    /// Shows at most one tutorial. The intro reward tutorial has priority, and the lobby tutorial
    /// group is checked only when the intro group fails. Unlike the other pop coroutines, neither
    /// branch sets isPassCondition.
    /// </summary>
    private IEnumerator LobbyIntroTutorial()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_Intro_Lobby_Tutorial.Check())
        {
           Tutorial_Reward.Create(m_PopupResultHandle, Tutorial_Reward.eTutorialState.Start);
           yield return StartCoroutine("PopupResultCheck");
        }
        else if (m_PopupCondition.m_Lobby_Tutorial.Check())
        {
            Tutorial_Lobby.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    //Notify popup//
    private IEnumerator PopupUpdateNotifyPop()
    {
        // Gated by its own LobbyFirstEnter instance, separate from the one in the tire-event
        // group.
        ResetPopupStateData();

        if (m_PopupCondition.m_UpdateNotifyPop.Check())
        {
            m_PopupStateData.isPassCondition = true;
            UpdateNotifyPop.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    // 지난주 순위 팝업
    private IEnumerator PopLastWeekRank()
    {
        // This is the first step of _Execute, so it runs before every other lobby notice.
        ResetPopupStateData();

        if (m_PopupCondition.m_LastWeekRank.Check())
        {
            m_PopupStateData.isPassCondition = true;
            LastWeekRankBG.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    // 전역 랭킹 보상 완료 팝업
    private IEnumerator PopGlobalRankingRewardComplete()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_GlobalRankingReward.Check())
        {
            m_PopupStateData.isPassCondition = true;
            UIGlobalRankingResultPopup.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
                
    }

    // 지난 주 타임어택 기록 종료
    public void PopupLastWeekTimeAttack()
    {
        StartCoroutine(PopLastWeekTimeAttack());
    }

    private IEnumerator PopLastWeekTimeAttack()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_LastWeekTimeAttack.Check())
        {
            m_PopupStateData.isPassCondition = true;
            LastWeekTimeAttackBG.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    // Offer for users who have not bought yet.
    private IEnumerator PopNoneBuyUser()
    {
        ResetPopupStateData();

        // Has two gates: the group (non-buyer, once-per-day and play-count conditions) and a
        // direct read of CRSystem.userInfo.isBuyUser. Because of &&, the user flag is read only
        // after the group passes.
        if (m_PopupCondition.m_NoneBuyUser.Check() && CRSystem.userInfo.isBuyUser == false)
        {
            m_PopupStateData.isPassCondition = true;
            NoneBuyUser.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private IEnumerator PopBuyUserRebuy()
    {
        ResetPopupStateData();

        // The counterpart for users who have already bought, with a fixed play-count threshold of
        // 2 set in _BuildBuyUserCondition.
        if (m_PopupCondition.m_BuyUser.Check())
        {
            m_PopupStateData.isPassCondition = true;
            BuyUserRebuy.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private IEnumerator PopDormancyRewardUserEventNotify()
    {
        ResetPopupStateData();

        // The constructor does not fill this group; it is filled only by
        // _BuildDormancyRewardUserEventNotifyCondition.
        if (m_PopupCondition.m_DormancyRewardUserEventNotify.Check())
        {
            m_PopupStateData.isPassCondition = true;
            ComeBackUserEventNotify.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }         
    }

    // Give tire event before Pop
    private IEnumerator PopSendTireEvent()
    {
        ResetPopupStateData();

        // Gated by a LobbyFirstEnter condition instance owned only by this group.
        if (m_PopupCondition.m_SendTireEvent.Check())
        {
            m_PopupStateData.isPassCondition = true;
            SendTireEvent.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    // New present notify popup
    private IEnumerator PopNewPresent()
    {
        ResetPopupStateData();

        if( m_PopupCondition.m_NewPresent.Check() )
        {
            m_PopupStateData.isPassCondition = true;
            RecvGiftNotify.Create( m_PopupResultHandle );
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private IEnumerator PopDailyTrophyEvent()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_DailyTrophyEvent.Check())
        {
            m_PopupStateData.isPassCondition = true;
            // Uses the generic PopUp, not m_PopupResultHandle. The result returns through the
            // method named "OnResultCheckDailyTrophEvent" on this gameObject, so this string must
            // keep matching that method's name.
            PopUp.Create(PopUp.eStyle.Done, gameObject, "OnResultCheckDailyTrophEvent", string.Empty, "TakeTrophy");
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    /// <summary>
    /// Hidden driver buy chance pops up
    /// </summary>
    private IEnumerator PopHiddenDriverBuyChance()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_HiddenDriverBuyChance.Check())
        { 
            m_PopupStateData.isPassCondition = true;
            // Shown only after OnEventInGameCompleteFinish has marked its condition active and the
            // group's other checks pass.
            HiddenCharacterPop.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }  
    }

    private IEnumerator PopAttendEvent()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_AttendEvent.Check())
        {
            m_PopupStateData.isPassCondition = true;
            // The true argument is passed straight to the popup factory; its meaning is defined by
            // AttendEventPop.
            AttendEventPop.CreateAttendEventPop(m_PopupResultHandle, true);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private IEnumerator PopSevenDayAttendEvent()
    {
        ResetPopupStateData();

        // Reuses the m_AttendEvent group from PopAttendEvent and also requires the seven-day
        // attendance result code to equal 0, so both checks share the same attendance condition.
        if (m_PopupCondition.m_AttendEvent.Check() && SevenDayAttendDataBase.instance.m_AttendResultCode == 0)
        {
            m_PopupStateData.isPassCondition = true;
            SevenDayAttendEventPop.CreateAttendEventPop(m_PopupResultHandle, true);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    /// <summary>
    /// Writes the received flag and a Done result straight into m_PopupStateData, because the daily
    /// trophy popup reports through a method name and never calls m_PopupResultHandle.
    /// </summary>
    private void OnResultCheckDailyTrophEvent()
    {
        m_PopupStateData.isRecive = true;
        m_PopupStateData.result = new PopupResult();
        m_PopupStateData.result.resultType = PopupResult.eResultType.Done;

    }

    private void _BuildLastWeekRankCondition()
    {
        NotifyPopupCondition.LastWeekRank kLastWeekRankCondition = new NotifyPopupCondition.LastWeekRank();
        // Init takes no arguments here, unlike the keyed once-per-day conditions elsewhere.
        kLastWeekRankCondition.Init();
        m_PopupCondition.m_LastWeekRank.AddCondition(kLastWeekRankCondition);
    }

    private void _BuildLastWeekTimeAttackCondition()
    {
        // Added to the group without an Init call.
        NotifyPopupCondition.LastWeekTimeAttack kLastWeekRankCondition = new NotifyPopupCondition.LastWeekTimeAttack();
        m_PopupCondition.m_LastWeekTimeAttack.AddCondition(kLastWeekRankCondition);
    }

    private void _BuildNoneBuyUserCondition()
    {
        NotifyPopupCondition.NoneBuyUser kNoneBuyUserCondition = new NotifyPopupCondition.NoneBuyUser();

        NotifyPopupCondition.OneDay kOneDayCondition = new NotifyPopupCondition.OneDay();
        kOneDayCondition.Init("OpenedNoneBuyUserBuyPop");

        NotifyPopupCondition.PlayCount kConditionCount = new NotifyPopupCondition.PlayCount();
        // The play-count threshold comes from the localization entry "NoneBuyUserPlayCount".
        // Convert.ToInt32 throws FormatException for non-numeric text and returns 0 for a null
        // string, and since this runs during construction a bad entry fails the whole stage.
        kConditionCount.Init(System.Convert.ToInt32((Localization.instance.Get("NoneBuyUserPlayCount"))));


        // The group receives three conditions in this order: non-buyer, once per day (key
        // "OpenedNoneBuyUserBuyPop"), play count.
        m_PopupCondition.m_NoneBuyUser.AddCondition(kNoneBuyUserCondition);
        m_PopupCondition.m_NoneBuyUser.AddCondition(kOneDayCondition);
        m_PopupCondition.m_NoneBuyUser.AddCondition(kConditionCount);
    }

    private void _BuildBuyUserCondition()
    {
        NotifyPopupCondition.BuyUser kBuyUserCondition = new NotifyPopupCondition.BuyUser();

        NotifyPopupCondition.OneDay kOneDayCondition = new NotifyPopupCondition.OneDay();
        kOneDayCondition.Init("OpenedBuyUserRebuyPop");

        NotifyPopupCondition.PlayCount kConditionCount = new NotifyPopupCondition.PlayCount();
        // Fixed threshold of 2, unlike the non-buyer group, which reads its threshold from
        // localization.
        kConditionCount.Init(2);

        m_PopupCondition.m_BuyUser.AddCondition(kBuyUserCondition);
        m_PopupCondition.m_BuyUser.AddCondition(kOneDayCondition);
        m_PopupCondition.m_BuyUser.AddCondition(kConditionCount);
    }

    private void _BuildSendTireEventCondition()
    {
        NotifyPopupCondition.LobbyFirstEnter kCondition = new NotifyPopupCondition.LobbyFirstEnter();
        m_PopupCondition.m_SendTireEvent.AddCondition(kCondition);
    }

    private void _BuildDormancyRewardUserEventNotifyCondition()
    {
        NotifyPopupCondition.DormancyUserEnter kCondition = new NotifyPopupCondition.DormancyUserEnter();
        // Keyed "OpenDormancyUserRewardNotify", which differs from the "OpenDormancyUserReward"
        // key in the car-house stage.
        kCondition.Init("OpenDormancyUserRewardNotify");

        m_PopupCondition.m_DormancyRewardUserEventNotify.AddCondition(kCondition);
    }


    private void _BuildNewPresentCondition()
    {
        NotifyPopupCondition.NewPresent kCondition = new NotifyPopupCondition.NewPresent();
        m_PopupCondition.m_NewPresent.AddCondition(kCondition);
    }

    private void _BuildGlobalRankingRewardCondition()
    {
        NotifyPopupCondition.GlobalRankingRewardComplete kCondition = new NotifyPopupCondition.GlobalRankingRewardComplete();
        m_PopupCondition.m_GlobalRankingReward.AddCondition(kCondition);
    }

    private void _BuildDailyTrophyEventCondition()
    {
        NotifyPopupCondition.DailyTrophyEvent kCondition = new NotifyPopupCondition.DailyTrophyEvent();
        m_PopupCondition.m_DailyTrophyEvent.AddCondition(kCondition);
    }
    
    private void _BuildHiddenDriverBuyChance()
    {
        NotifyPopupCondition.HiddenDriverBuyChance HiddenDriverBuyChanceCondition = new NotifyPopupCondition.HiddenDriverBuyChance();
        NotifyPopupCondition.CarClassCondition CarClassCondition = new NotifyPopupCondition.CarClassCondition();
        // The three Init arguments are passed through as given. The group pairs this condition,
        // which OnEventInGameCompleteFinish later finds by type, with a car-class condition set to
        // class R.
        HiddenDriverBuyChanceCondition.Init(20, 1, 35);
        CarClassCondition.init(CRSystem.eCarClassType.R);        
        m_PopupCondition.m_HiddenDriverBuyChance.AddCondition(HiddenDriverBuyChanceCondition);
        m_PopupCondition.m_HiddenDriverBuyChance.AddCondition(CarClassCondition);
    }

    private void _BuildAttendEvent()
    {
        NotifyPopupCondition.AttendEvent kAttendEvent = new NotifyPopupCondition.AttendEvent();
        // The same group also gates PopSevenDayAttendEvent.
        m_PopupCondition.m_AttendEvent.AddCondition(kAttendEvent);
    }

    private void _BuildChaChaRewardEvent()
    {
        NotifyPopupCondition.ChaChaRewardResult kChaChaRewardResult = new NotifyPopupCondition.ChaChaRewardResult();
        m_PopupCondition.m_ChaChaRewardEvent.AddCondition(kChaChaRewardResult);
    }

    private void _BuildLobbyIntroTutorial()
    {
        NotifyPopupCondition.LobbyIntroTutorialCheck kLobbyIntroTutorialCheck = new NotifyPopupCondition.LobbyIntroTutorialCheck();
        // The intro and lobby tutorial checks live in separate groups so LobbyIntroTutorial can
        // test them one after the other.
        m_PopupCondition.m_Intro_Lobby_Tutorial.AddCondition(kLobbyIntroTutorialCheck);
    }

    private void _BuildLobbyTutorial()
    {
        NotifyPopupCondition.LobbyTutorialCheck kLobbyTutorialCheck = new NotifyPopupCondition.LobbyTutorialCheck();
        m_PopupCondition.m_Lobby_Tutorial.AddCondition(kLobbyTutorialCheck);

    }


    private void _BuildUpdateNotifyCondition()
    {
        // A separate LobbyFirstEnter object from the tire-event group's, so the two groups never
        // hold the same condition instance.
        NotifyPopupCondition.LobbyFirstEnter kUpdateNotifyCondition = new NotifyPopupCondition.LobbyFirstEnter();
        m_PopupCondition.m_UpdateNotifyPop.AddCondition(kUpdateNotifyCondition);      
    }
}
