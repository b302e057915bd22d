/*
 * Drives the time-attack ranking tab of the lobby. OnInitialize looks up the reset-timer label and
 * shows or hides the side buttons by content flags. OnActive starts InitCoroutine, which on the
 * first successful activation fetches the ranking list, stores it in TimeAttackRankingDataBase and
 * starts the scroll list's CreateRank. The packet's reset time is kept in CRSystem.eej.eev, and
 * while the page is active Update refreshes the countdown label from it about once a second. The
 * private On... handlers open popups or switch tabs, and some refuse in offline mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyRank_TimeAttackRankPage : NNTabDialogPage
{
    public GameObject timeAttackScrollList_Obj;
    public UIGrid menuGrid;
    /// <summary>
    /// Seconds left until the next countdown refresh. It is not reset on deactivation, so the
    /// remainder carries over to the next activation.
    /// </summary>
    private float timer = 1f;
    private UILabel endTime;
    private bool isEndTime;
    /// <summary>
    /// Stays true until the rank list has been built once, so a failed load is tried again on the
    /// next activation.
    /// </summary>
    private bool isFirstActive = true;
    public TimeAttackRankScrollList timeAttackRankScrollList;
    /// <summary>
    /// Keeps a second InitCoroutine from starting while one is still running.
    /// </summary>
    private bool m_isDoingInit;

    protected PopupStd.ResultHandle m_PopupResultHandle;

    public GameObject m_AttendEventButton;
    public GameObject m_GatheringAlphabetButton;
	public GameObject m_EquipItemButton;

    public override void OnInitialize()
    {
        base.OnInitialize();

		// GameObject.Find searches the whole scene, so an active object named EndTimerGroup with a
		// UILabel child must exist when the page initializes.
		endTime = GameObject.Find("EndTimerGroup").GetComponentInChildren<UILabel>();

        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent))
            NNUtil.SetActive(m_AttendEventButton, true);
        else
            NNUtil.SetActive(m_AttendEventButton, false);

        if (ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.LetterEvent ) )
            NGUITools.SetActive(m_GatheringAlphabetButton, true);
        else
            NGUITools.SetActive(m_GatheringAlphabetButton, false);

		if ( Glocalization.instance.spec.isEquipItem)
			NGUITools.SetActive(m_EquipItemButton, true);
		else
			NGUITools.SetActive(m_EquipItemButton, false);

        // The grid is laid out again after the buttons are toggled, so it reflects their new
        // visibility.
        menuGrid.Reposition();

        // Stored so that popups opened from this page report back to PopupResultHandle.
        m_PopupResultHandle = PopupResultHandle;
    }

    public override void OnActive()
    {
        base.OnActive();

        LobbyTopBarContents.instance.pageName = Localization.instance.Get("TimeAttack");

        if (!m_isDoingInit)
        {
            StartCoroutine(InitCoroutine());
        }

        // Turns on the per-second countdown in Update.
        isEndTime = true;
    }

    IEnumerator InitCoroutine()
    {
        m_isDoingInit = true;
        bool isLoadFailed = false;

        while (true)
        {
            yield return null;

            // Later activations skip the fetch and keep the data and the list already built.
            if (isFirstActive)
            {
                if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TimeAttackMode))
                {
                    NetQuery.TimeAttackRankingList Query_TimeRankingList = new NetQuery.TimeAttackRankingList();
                    Query_TimeRankingList.bes();

                    NetDispatcherResult DispatchResult = new NetDispatcherResult();
                    // Waits for the request to finish. A network error or a server failure sets
                    // isLoadFailed, which leaves isFirstActive true.
                    yield return StartCoroutine(NetDispatcher.instance.DispatchSync(Query_TimeRankingList, DispatchResult, true));

                    if (DispatchResult.isNetError)
                    {
                        isLoadFailed = true;
                        break;
                    }

                    if (!DispatchResult.isSuccess)
                    {
                        // A server-side failure shows its error code in a popup, while a network
                        // error breaks out without one.
                        PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, DispatchResult.errorCode);
                        isLoadFailed = true;
                        break;
                    }

                    NetRecive.TimeAttackRankingList Packet_RankingList = DispatchResult.GetReciveData<NetRecive.TimeAttackRankingList>();
                    TimeAttackRankingDataBase.instance.UpdateGroupData(Packet_RankingList);
                    CRSystem.eej.eev = Packet_RankingList.resetTime;
                    NotifyPopupManager.instance.PopupLastWeekTimeAttack();     
                }
                else
                {
                    // When the mode is disabled, the data comes from CreateEditorMode instead of
                    // the server.
                    TimeAttackRankingDataBase.instance.CreateEditorMode();
                }
            }

            break;
        }

        // Every path reaches this line, including the two failure breaks.
        Loading.ReleaseObject();

        // The list is built only once. Clearing isFirstActive here stops later activations from
        // fetching again.
        if (isFirstActive && !isLoadFailed)
        {
            StartCoroutine(timeAttackRankScrollList.CreateRank());
            isFirstActive = false;
        }        

        m_isDoingInit = false;
    }

    public override void OnDeactive()
    {
        base.OnDeactive();

        isEndTime = false;
    }

    private void OnPlusFriend()
    {
        Application.OpenURL("http://plusfriend.example/");
    }

    void OnAlertPop()
    {
    }

    private void OnSendTireEventScore()
    {
        SendTireEvent.Create( null );        
    }

    private void OnChaChaAwardsEvent()
    {
        ChaChaAwardsPop.Create( m_PopupResultHandle );
    }

	private void OnEquipmentPage()
	{
		GameEventSystem.instance.RequestChangeLobbyMainTab( CRSystem.eLobbyTabPage.EquipmentPage );
	}

    private void OnGatheringAlphabet()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        GatheringAlphabetEventPopup.Create(m_PopupResultHandle);
    }

    private void OnFortune()
    {
        StartCoroutine(CheckFortune());               
    }

    /// <summary>
    /// The loading indicator stays up for the whole request and is released whether or not the
    /// request succeeds.
    /// </summary>
    IEnumerator CheckFortune()
    {
        Loading.Create("OnFortune");

        NetQuery.FortuneEvent query = new NetQuery.FortuneEvent();
        query.bac();

        NetDispatcherResult Dispatch = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, Dispatch, true));

        if (Dispatch.isSuccess)
        {
            OnFortuneWebView();
        }

        Loading.ReleaseObject();
    }

    private void OnFortuneWebView()
    {
    }

    private void OnBuyTrophy()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        else
        {
            Vector3 popUpPos = new Vector3(0, 0, -150.0f);
            ShopTrophy.Create(popUpPos, HTTP.instance.accountSeq);
        }
    }

    private void OnAttendEvent()
    {
        SevenDayAttendEventPop.CreateAttendEventPop(m_PopupResultHandle, false);
    }

    private void OnGameCenter()
    {
    }

    private void PopupResultHandle(PopupResult Result)
    {

    }

    protected override void Update()
    {
        base.Update();

        if (isEndTime)
        {
            // Counts down by frame time. After about one second SetEndTimer runs and the countdown
            // restarts at 1.
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                timer = 1f;
                SetEndTimer();
            }
        }
        
    }

    void SetEndTimer()
    {
        // Does nothing until InitCoroutine has stored a reset time. The string must be in
        // yyyyMMddHHmm form, or ParseExact throws.
        string ResetTime = CRSystem.eej.eev;

        if (string.IsNullOrEmpty(ResetTime))
            return;

        System.DateTime nowTime = System.DateTime.Now;
        System.DateTime parseToTime = System.DateTime.ParseExact(ResetTime, "yyyyMMddHHmm", null);

        // DateTime.Now is local time, so the reset time is treated as local time.
        System.TimeSpan timeDiff = parseToTime - nowTime;
        // Each part is clamped at 0, so once the reset time has passed the text shows 0 days and
        // 00:00:00. A difference of 1 day 3 h 5 min 9 s gives 1, "03", "05" and "09". Days are not
        // zero-padded.
        int day = Mathf.Max(timeDiff.Days, 0);
        int hour = Mathf.Max(timeDiff.Hours, 0);
        int min = Mathf.Max(timeDiff.Minutes, 0);
        int sec = Mathf.Max(timeDiff.Seconds, 0);

        string tempTimerHour = hour.ToString();
        string tempTimerMin = min.ToString();
        string tempTimerSec = sec.ToString();

        if (hour < 10)
            tempTimerHour = "0" + tempTimerHour;

        if (min < 10)
            tempTimerMin = "0" + tempTimerMin;

        if (sec < 10)
            tempTimerSec = "0" + tempTimerSec;

        string resetText = string.Format(Localization.instance.Get("ResetTimeAttackRank"), day, tempTimerHour, tempTimerMin, tempTimerSec);
        endTime.text = resetText;
    }
}
