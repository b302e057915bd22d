/*
 * Shows the rival-chase event goals and the player's progress. Create spawns and parents the
 * prefab, then calls Init with the player's rival win count. UISetting writes each goal's reward
 * amount and required win count, and MyPosUI marks every goal already reached. CheckEvent then
 * looks up the goal matching the count and leaves it in m_CurrentRewardData.
 */
using UnityEngine;

public class RivalChaseEventPop : PopupBase
{
    private enum eGoalItems
    {
        turbo = 0,
        oneShot,
        bestOil,
        emergency,
        gold,

        MaxCount
    }

    /// <summary>
    /// Overwritten by each lookup; after Init it holds CheckEvent's lookup result, or null.
    /// </summary>
    private EventRivalChaseData m_CurrentRewardData = null;

    public UILabel[] itemCountLabels;

    public UILabel[] goalCountLabels;
    public UILabel myPosLabels;

    public UISprite[] goalBackSprites;
    public UISprite[] goalCheckSprites;

    static RivalChaseEventPop ms_Instance = null;

    public static RivalChaseEventPop Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject gameObject = Instantiate(Resources.Load("UI/Prefabs/RivalChaseEventPopup")) as GameObject;

        GameObject popup = GameObject.FindGameObjectWithTag("Popup");
        if (popup != null)
        {
            // Placed under the Popup-tagged object at z -5 when one exists; otherwise it stays
            // where it was instantiated.
            gameObject.transform.parent = popup.transform;
            gameObject.transform.localPosition = new Vector3(0, 0, -5f);
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
        }

        ms_Instance = gameObject.GetComponent<RivalChaseEventPop>();
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.Init(PlayerDataBase.instance.rivalWinCount);

        return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    void UISetting(int rivalWinCount)
    {
        m_CurrentRewardData = null;

        // Without the database the method returns before CheckMyPos, so no progress marks are
        // drawn.
        if (EventDataBase.instance.eventRivalChaseDataBase == null)
        {
            Debug.LogError("EventDataBase is NULL");
            return;
        }

        // Reads entries 0 to 4 by index, one per eGoalItems value, so both label arrays need at
        // least five entries.
        for (int i = 0; i < (int)eGoalItems.MaxCount; i++)
        {
            m_CurrentRewardData = EventDataBase.instance.eventRivalChaseDataBase.GetDataByIndex(i);
            itemCountLabels[i].text = m_CurrentRewardData.param.ToString();
            goalCountLabels[i].text = m_CurrentRewardData.rivalWinCount.ToString() + Localization.instance.Get("RivalCount");
        }
        
        CheckMyPos(rivalWinCount);
    }

    void CheckEvent(int rivalWinCount)
    {
        // The loop runs once; break gives early exits for a missing database or no matching entry.
        while (true)
        {
            m_CurrentRewardData = null;

            // database 가 있는지 체크해서 없음 중단시킴
            if (EventDataBase.instance.eventRivalChaseDataBase == null)
            {
                Debug.LogError("DB is Null");
                break;
            }

            //받은 보상데이터로 어떤 이벤트인지 체크
            m_CurrentRewardData = EventDataBase.instance.eventRivalChaseDataBase.GetData(rivalWinCount);
            if (m_CurrentRewardData == null)
            {
                break;
            }

            // Every case only breaks, so the lookup result left in m_CurrentRewardData is the only
            // effect.
            switch (m_CurrentRewardData.prizeType)
            {
                case EventRivalChaseDefines.eRivalPrizeType.Turbo:
                    break;
                case EventRivalChaseDefines.eRivalPrizeType.OneShot:
                    break;
                case EventRivalChaseDefines.eRivalPrizeType.BestOil:
                    break;
                case EventRivalChaseDefines.eRivalPrizeType.Emergency:
                    break;
                case EventRivalChaseDefines.eRivalPrizeType.Gold:
                    break;
                case EventRivalChaseDefines.eRivalPrizeType.ItemPackage:
                    break;
                case EventRivalChaseDefines.eRivalPrizeType.Trophy:
                    break;
            }
            break;
        }
    }

    void CheckMyPos(int rivalWinCount)
    {
        myPosLabels.text = rivalWinCount.ToString() + Localization.instance.Get("RivalCount");
        MyPosUI(rivalWinCount);
    }

    void MyPosUI(int rivalWinCount)
    {
        EventRivalChaseData tEventRivalChaseData = null;
        //내 위치 체크
        for (int i = 0; i < EventDataBase.instance.eventRivalChaseDataBase.DataMaxCount(); i++)
        {
            // Each goal is reset to unchecked with "PTPOPbt1", then set to checked with "PTPOPbt0"
            // when its required count is at most rivalWinCount. Example: goals of 5, 10 and 20
            // wins with a count of 12 check the first two. Both sprite arrays need DataMaxCount
            // entries.
            NGUITools.SetActive(goalCheckSprites[i].gameObject, false);
            goalBackSprites[i].spriteName = "PTPOPbt1";
            tEventRivalChaseData = EventDataBase.instance.eventRivalChaseDataBase.GetDataByIndex(i);
            if (tEventRivalChaseData.rivalWinCount <= rivalWinCount)
            {
                NGUITools.SetActive(goalCheckSprites[i].gameObject, true);
                goalBackSprites[i].spriteName = "PTPOPbt0";
            }
        }
    }

    public void Init(int rivalWinCount)
    {
        // UISetting runs first, so m_CurrentRewardData ends as set by CheckEvent.
        UISetting(rivalWinCount);
        CheckEvent(rivalWinCount);
    }

    void OnGoEventPage()
    {
        //렛츠고 버튼 이벤트 목록
    }

    void OnExit()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
