/*
 * Runs the achievement popup: one live instance loaded from a prefab, four tabs (daily, weekly,
 * continue, event) whose buttons and new-reward markers it toggles, and a claim-all flow. Tab
 * handlers record the previous and current tab, refill the list held by m_mainUI, then swap the
 * button states. OnAcceptAll blocks offline use and double sends, then the SendAllGetReward
 * coroutine posts every claimable mission id of the current tab, applies the returned rewards and
 * player totals, opens AchievementRewardsPopup, and may fetch the tab list again. When that reward
 * popup reports Done, ResultHandle shows any unexpected mission it received as a two-second
 * banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AchievementPopup : PopupBase
{
    /// <summary>
    /// Handle passed on to AchievementRewardsPopup; Create sets it to this instance's ResultHandle,
    /// so closing the reward popup calls back into this class.
    /// </summary>
    protected PopupStd.ResultHandle m_PopupResultHandle;
    /// <summary>
    /// Unexpected mission waiting to be shown after the reward popup closes; set by
    /// SendAllGetReward or SetUnexceptedMissionData and read by ResultHandle.
    /// </summary>
    AchievementData m_unexceptedData;
    public LobbyShopPage m_shoppage;
    /// <summary>
    /// True while a claim-all request may be in flight; SetAllGetRewardButton keeps it as the
    /// inverse of the button state, and OnAcceptAll returns early while it is set.
    /// </summary>
    private bool m_IsSendPacket = false;

    public AchievementListUI m_mainUI;

    // public
    public enum AchievementTab
    {
        /// <summary>
        /// Tab values index newImgIcon, normalButton and selectedButton, so each of those arrays
        /// needs at least eMax (4) entries in this order.
        /// </summary>
        eDaily = 0,
        eWeekly,
        eContinue,
        eEvent,
        eMax,
    }
    private AchievementTab _currTabState;
    /// <summary>
    /// Static access to the tab state of the live instance; it dereferences ms_Instance, so it can
    /// only be used between Create and ReleaseObject.
    /// </summary>
    public static AchievementTab CurTabState { set { ms_Instance._currTabState = value; } get { return ms_Instance._currTabState; } }
    private AchievementTab _preTabState;
    public static AchievementTab PreTabState { set { ms_Instance._preTabState = value; } get { return ms_Instance._preTabState; } }

    public UISprite[] newImgIcon;
    public GameObject[] selectedButton;
    public UIButton[] normalButton;
    public UIButton QuitButton;
    public UIButton AcceptAllButton;

    public GameObject UnexpectedMissionGO;
    public UILabel UnexpectedMissionLabel; 

    //---------------------------------------------------------------
    // 싱글톤 패턴을 사용하기 때문에 instance 사용
    protected static AchievementPopup ms_Instance = null;
    /// <summary>
    /// Drops any previous popup first, so only one exists. The throwaway instance only serves to
    /// call SetPopup, which loads the prefab; ms_Instance is then replaced by the component on the
    /// loaded object, and Init runs before the handles are assigned.
    /// </summary>
    public static AchievementPopup Create(PopupStd.ResultHandle resultHandle
        ,LobbyShopPage shoppage)
    {
        ReleaseObject();

        ms_Instance = new AchievementPopup();
        GameObject popupObject = ms_Instance.SetPopup("UI/Prefabs/AchievementPopup");
        ms_Instance = popupObject.GetComponent<AchievementPopup>();
        ms_Instance.Init();

        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.m_shoppage = shoppage;
        ms_Instance.m_PopupResultHandle = ms_Instance.ResultHandle;
        return ms_Instance;
    }

    /// <summary>
    /// Item count is kept twice in IntCrypto; the second copy is written with an extra argument
    /// taken from the clock ticks plus a random salt from 0 to 999.
    /// </summary>
    private IntCrypto _itemcnt = new IntCrypto(0);
    private IntCrypto _itemcntVerify = new IntCrypto(0);
    public int itemcnt
    {
        get
        {
            // If the two copies disagree, the count is reset to 0 through the setter, which
            // rewrites both copies, and 0 is returned.
            if (_itemcnt.Get() != _itemcntVerify.Get())
            {
                // reset item count
                itemcnt = 0;
            }

            return _itemcnt.Get();
        }
        set
        {
            _itemcnt.Set(value);
            long ticks = System.DateTime.Now.Ticks;
            int salt = CustomRandom.Range(0, 1000);
            ticks += salt;
            _itemcntVerify.Set(value, ticks);
        }
    }

    void Init()
    {
        // Hides every tab's new marker; UpdateSetNewMark turns them back on where rewards exist.
        for (int i = 0; i < (int)AchievementTab.eMax; ++i)
        {
            NGUITools.SetActive(newImgIcon[i].gameObject, false);
        }

        // scroll리스트 초기화
        m_mainUI.Init();
    }

    //---------------------------------------------------------------
    // 팝업을 해제하고 싶을 때 ReleaseObject호출
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    /// <summary>
    /// The event tab fetches its list from the server through m_mainUI.SendAchievementList instead
    /// of rebuilding rows locally; the buttons switch at once, without waiting for that coroutine.
    /// </summary>
    protected void OnSelectEvent()
    {
        _preTabState = _currTabState;
        _currTabState = AchievementTab.eEvent;

        StartCoroutine(m_mainUI.SendAchievementList(AchievementManager.GetMissionType(AchievementManager.eMissionType.eEvent)));
        UpdateUI();
    }

    /// <summary>
    /// Daily, weekly and continue tabs rebuild their rows from data already held, through
    /// InitAchievementScrollUnit.
    /// </summary>
    protected void OnSelectDaily()
    {
        _preTabState = _currTabState;
        _currTabState = AchievementTab.eDaily;

        m_mainUI.InitAchievementScrollUnit(_currTabState);
        UpdateUI();
    }

    protected void OnSelectWeekly()
    {
        _preTabState = _currTabState;
        _currTabState = AchievementTab.eWeekly;

        m_mainUI.InitAchievementScrollUnit(_currTabState);
        UpdateUI();
    }

    protected void OnSelectContinue()
    {
        _preTabState = _currTabState;
        _currTabState = AchievementTab.eContinue;

        m_mainUI.InitAchievementScrollUnit(_currTabState);
        UpdateUI();
    }

    /// <summary>
    /// The previous tab's button returns to normal, then the current one becomes selected.
    /// Reselecting the same tab leaves previous and current equal, and the later pair of calls
    /// wins, so that tab stays selected.
    /// </summary>
    void UpdateUI()
    {
        NGUITools.SetActive(normalButton[(int)_preTabState].gameObject, true);
        NGUITools.SetActive(selectedButton[(int)_preTabState], false);

        NGUITools.SetActive(normalButton[(int)_currTabState].gameObject, false);
        NGUITools.SetActive(selectedButton[(int)_currTabState], true);
    }

    public void UpdateSetNewMark()
    {
        // 바운티퀘스트 새로고침
        bool isNoti = false;
        // isNeedNoti becomes true once any tab has a claimable reward and then stays true; for
        // example daily false, weekly true, continue false and event false ends true.
        CRSystem.isNeedNoti = false;

        // 데일리 퀘스트
        isNoti = AchievementManager.IsRewardExist(AchievementTab.eDaily);
        NGUITools.SetActive(newImgIcon[(int)AchievementTab.eDaily].gameObject, isNoti);
        if (CRSystem.isNeedNoti == false)
        {
            CRSystem.isNeedNoti = isNoti;
        }

        // 위클리 퀘스트
        isNoti = AchievementManager.IsRewardExist(AchievementTab.eWeekly);
        NGUITools.SetActive(newImgIcon[(int)AchievementTab.eWeekly].gameObject, isNoti);
        if (CRSystem.isNeedNoti == false)
        {
            CRSystem.isNeedNoti = isNoti;
        }

        // 지속 퀘스트
        isNoti = AchievementManager.IsRewardExist(AchievementTab.eContinue);
        NGUITools.SetActive(newImgIcon[(int)AchievementTab.eContinue].gameObject, isNoti);
        if (CRSystem.isNeedNoti == false)
        {
            CRSystem.isNeedNoti = isNoti;
        }

        // 이벤트 퀘스트
        isNoti = AchievementManager.IsRewardExist(AchievementTab.eEvent);
        NGUITools.SetActive(newImgIcon[(int)AchievementTab.eEvent].gameObject, isNoti);
        if (CRSystem.isNeedNoti == false)
        {
            CRSystem.isNeedNoti = isNoti;
        }

        // Reports the combined flag so the lobby can show or hide its new-reward notice.
        GameEventSystem.instance.OnAwardNewItem(CRSystem.isNeedNoti);
    }

    public void ShowUnexceptedMission(AchievementData unexceptedmission)
    {
        StartCoroutine(ShowUnexceptedMissionOnOff(unexceptedmission));
    }
    /// <summary>
    /// The title comes from the key "Name_" plus cdnNo. With a nonzero missionLV, " ({0})" is
    /// appended to the localized title, that combined text is looked up again, and the result is
    /// formatted with the level. The time-limit text receives endDatetime parsed as an int and
    /// divided by 60 with integer division, so "150" gives 2. The banner stays visible for two
    /// seconds.
    /// </summary>
    IEnumerator ShowUnexceptedMissionOnOff(AchievementData unexceptedmission)
    {
        NNUtil.SetActive(UnexpectedMissionGO, true);

        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("Name_");
        strBuilder.Append(unexceptedmission.cdnNo.ToString());
        string strmissionContents = string.Empty;

        if (unexceptedmission.missionLV != 0)
        {
            strmissionContents = string.Format(Localization.instance.Get(strBuilder.ToString()));
            strBuilder.Length = 0;
            strBuilder.Append(strmissionContents);
            strBuilder.Append(" ({0})");
            strmissionContents = string.Format(Localization.instance.Get(strBuilder.ToString()), unexceptedmission.missionLV);
        }
        else
        {
            strmissionContents = string.Format(Localization.instance.Get(strBuilder.ToString()));
        }

        strBuilder.Length = 0;
        strBuilder.Append(strmissionContents);
        int remaintime = System.Convert.ToInt32(unexceptedmission.endDatetime) / 60;
        strBuilder.Append(string.Format(Localization.instance.Get("UnexpectedMission_TimeLimit"), remaintime));

        UnexpectedMissionLabel.text = strBuilder.ToString();

        yield return new WaitForSeconds(2.0f);

        NNUtil.SetActive(UnexpectedMissionGO, false);
    }

    bool isallgetrewardbutton = false;
    /// <summary>
    /// m_IsSendPacket is set to the inverse of isstate, so disabling the button also blocks a
    /// resend until the button is enabled again.
    /// </summary>
    public void SetAllGetRewardButton(bool isstate)
    {
        if (isallgetrewardbutton != isstate)
        {
            isallgetrewardbutton = isstate;
        }
        m_IsSendPacket = !isstate;
        AcceptAllButton.isEnabled = isallgetrewardbutton;
    }

    protected void OnQuit()
    {
        ReleaseObject();
    }

    /// <summary>
    /// The checks run in order: offline mode shows a failure popup, while a disabled button or a
    /// pending send returns silently. Disabling before the coroutine starts makes a second tap stop
    /// at the m_IsSendPacket check.
    /// </summary>
    protected void OnAcceptAll()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        if (!isallgetrewardbutton)
        {
            return;
        }

        if (m_IsSendPacket)
        {
            // 중복 전송은 하지 않는다.
            return;
        }

        SetAllGetRewardButton(false);
        StartCoroutine("SendAllGetReward");
    }

    /// <summary>
    /// Claims the rewards of the current tab in one request, using the ids of missions that are
    /// complete and not yet rewarded. The loading overlay is released after the request, whatever
    /// its result.
    /// </summary>
    IEnumerator SendAllGetReward()
    {
        Loading.Create("SendAllGetReward");

        List<int> idList = new List<int>();

        AchievementData[] achievementarray = AchievementManager.GetAchievementDataListtoTab(CurTabState);

        if (achievementarray.Length != 0)
        {
            for (int i = 0; i != achievementarray.Length; ++i)
            {
                if (achievementarray[i].IsCompleteMission && !achievementarray[i].IsGetedReward)
                {
                    idList.Add(achievementarray[i].id);
                }
            }
        }

        if (idList.Count == 0)
        {
            yield return null;
        }

        // packet send
        NetQuery.AchievementList_RewardAll query = new NetQuery.AchievementList_RewardAll();
        query.SetRewardIdList(idList.ToArray());
        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        // DispatchSync runs as a nested coroutine, so the code below runs only after
        // dispatcherResult holds the response or the failure.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

        Loading.ReleaseObject();

        // On success the ids are marked rewarded locally before anything is shown, and each
        // returned entry becomes a RewardData for the reward popup.
        if (dispatcherResult.isSuccess)
        {
            NetRecive.AchievementList_RewardAll recivePacket = dispatcherResult.GetReciveData<NetRecive.AchievementList_RewardAll>();
            // achievementList update
            foreach (int id in idList)
            {
                AchievementManager.UpdateGetRewarded(id);
            }

            // reward data 추가
            List<RewardData> rewardlist = new List<RewardData>();
            for (int i = 0; i < recivePacket.rewardListLength; i++)
            {
                RewardData rewarddata = new RewardData();

                rewarddata.reward_type = recivePacket.rewardType(i);
                rewarddata.reward_itemNo = recivePacket.rewardCode(i);
                rewarddata.reward_qty = recivePacket.rewardQrt(i);

                rewardlist.Add(rewarddata);
            }

            // Uses the multi-reward layout unless exactly one reward came back; the single layout
            // reads only the first entry.
            AchievementRewardsPopup.Create((recivePacket.rewardListLength == 1) ? false : true, rewardlist.ToArray(), m_PopupResultHandle);
            // 현재 tire, gold, trophy
            PlayerDataBase.currentTire = recivePacket.nowTire;
            PlayerDataBase.instance.gold = recivePacket.nowGold;
            PlayerDataBase.instance.trophy = recivePacket.nowTrophy;

            // 상점에 접속했다면..갱신...
            for (int i = 0; i < recivePacket.rewardListLength; i++)
            {
                // Only type "004" rewards change item counts here, and only while the shop tab is
                // the current lobby page. The stored count is read, raised by the reward quantity
                // through the checked itemcnt property, written back, and the shop row is
                // refreshed; for example 3 held plus 2 rewarded stores 5.
                if (CRSystem.eLobbyTabPage.ShopPage == CRSystem.currentTabPage && recivePacket.rewardType(i).Equals("004"))
                {
                    CRSystem.eItemCode itemcode = (CRSystem.eItemCode)recivePacket.rewardCode(i);
                    itemcnt = (int)CRSystem.playerdata.GetItemCount(itemcode);

                    //증가된 개수만큼 증가시킨다.
                    itemcnt += recivePacket.rewardQrt(i);

                    CRSystem.playerdata.SetItemCount(itemcode, (uint)itemcnt);
                    
                    // 상점 갱신...
                    m_shoppage.ResetItemCountUI(itemcode);
                }
            }

            // 돌발 미션등록
            bool updatemission = false;

            if (recivePacket.exceptedMissionListLength > 0)
            {
                for (int i = 0; i < recivePacket.exceptedMissionListLength; ++i)
                {
                    // Entries of the unexpected mission type are kept in m_unexceptedData, where
                    // the last one wins, for display once the reward popup closes; any other type
                    // means the current tab's list changed and must be fetched again.
                    if (recivePacket.missionType(i).Equals(
                        AchievementManager.GetMissionType(AchievementManager.eMissionType.eUnexcepted)))
                    {
                        m_unexceptedData = new AchievementData();
                        m_unexceptedData.cdnNo = recivePacket.missionName(i);
                        m_unexceptedData.missionNo = recivePacket.missionId(i);
                        m_unexceptedData.missionType = recivePacket.missionType(i);
                        m_unexceptedData.missionLV = recivePacket.offlinePlayTire(i);
                        m_unexceptedData.target_val = recivePacket.recent_playrace_cnt(i);
                        m_unexceptedData.endDatetime = recivePacket.status_yn(i).ToString();
                    }
                    else
                    {
                        updatemission = true;
                    }
                }
                if (updatemission)
                {
                    AchievementManager.eMissionType eCurrMission = AchievementManager.eMissionType.eAll;
                    // Maps the current tab to its mission type; a state outside the four cases
                    // keeps eAll.
                    switch (CurTabState)
                    {
                        case AchievementTab.eEvent:
                            eCurrMission = AchievementManager.eMissionType.eEvent;
                            break;
                        case AchievementTab.eDaily:
                            eCurrMission = AchievementManager.eMissionType.eDaily;
                            break;
                        case AchievementTab.eWeekly:
                            eCurrMission = AchievementManager.eMissionType.eWeekly;
                            break;
                        case AchievementTab.eContinue:
                            eCurrMission = AchievementManager.eMissionType.eContinue;
                            break;
                    }
                    // 돌발미션에 대해 변경된부분때문에 업데이트 필요..
                    yield return StartCoroutine(m_mainUI.SendAchievementList(AchievementManager.GetMissionType(eCurrMission)));
                }
            }

            //더블로 나와도 무조건 체크하자..
            UpdateSetNewMark();

            // Rebuilds the visible rows of the current tab after the rewards and counts changed.
            m_mainUI.ResetCurrentTabScrollUnit();
        }
        else
        {
            // The error popup is placed 100 units nearer in z than this popup, so it draws in
            // front of it.
            Vector3 popupPos = transform.localPosition;
            popupPos.z -= 100;
            PopUp.Create(popupPos
                , PopUp.eStyle.Ok, gameObject, "Done", string.Empty, dispatcherResult.errorCode);
        }
    }

    public void SetUnexceptedMissionData(AchievementData data)
    {
        m_unexceptedData = data;
    }

    public PopupStd.ResultHandle GetResultHandle()
    {
        return m_PopupResultHandle;
    }

    /// <summary>
    /// Receives the result of the reward popup; on Done, a stored unexpected mission is shown as a
    /// banner.
    /// </summary>
    private void ResultHandle(PopupResult Result)
    {
        if (Result.resultType == PopupResult.eResultType.Done && m_unexceptedData != null)
        {
            ShowUnexceptedMission(m_unexceptedData);
        }
    }
}
