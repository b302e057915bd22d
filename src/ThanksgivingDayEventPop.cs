/*
 * Thanksgiving event popup that fetches the player's total distance from the server and then fills
 * in the goal labels, the checks for reached goals, and the player's position text. Create loads
 * the prefab and starts a coroutine that shows a loading indicator and waits for the query. On
 * failure the popup reports Cancel and closes; on success the distance goes through Setting, which
 * runs the UI steps in a fixed order. A reward popup is shown once ever, kept track of by a
 * PlayerPrefs flag.
 */
using UnityEngine;
using System.Collections;

public class ThanksgivingDayEventPop : PopupBase
{
    private enum eGoalItems
    {
        package_1    =0,
        package_2,
        package_3,
        package_4,
        package_5,
        MaxCount
    }

    private EventThanksgivingDayData m_CurrentRewardData = null;
    public UILabel[] itemCountLabels;
    public UILabel[] goalCountLabels;
    public UILabel myPosLabels;
    public UISprite[] goalBackSprites;
    public UISprite[] goalCheckSprites;
    public UISprite[] luckyPocketSprites;

    private static ThanksgivingDayEventPop ms_Instance = null;
	/// <summary>
	/// Init starts the network coroutine, so the popup appears empty and is filled only after the
	/// reply arrives.
	/// </summary>
	public static ThanksgivingDayEventPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		ms_Instance = new ThanksgivingDayEventPop();
		GameObject BaseObj = ms_Instance.SetPopup("UI/Prefabs/ThanksgivingDayEventPopup");
		ms_Instance = BaseObj.GetComponent<ThanksgivingDayEventPop>();
		ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init();
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
			return;
        
        ms_Instance.DestroyObj(ms_Instance.gameObject);

		ms_Instance = null;
	}

    /// <summary>
    /// Fills labels for exactly five goals from the event database. If the database is missing it
    /// logs and returns early, so the position text and checks are not updated either.
    /// </summary>
    void UISetting(long runDistance)
    {
        m_CurrentRewardData = null;
        if( EventDataBase.instance.eventThanksgivingDayDataBase == null )
        {
            Debug.LogError("EventDataBase is NULL");
            return;
        }

         // After this loop m_CurrentRewardData holds the fifth entry, until CheckEvent overwrites
         // it.
         for( int index = 0; index < 5; ++index )
         {
            m_CurrentRewardData = EventDataBase.instance.eventThanksgivingDayDataBase.GetDataByIndex( index );
            goalCountLabels[index].text = m_CurrentRewardData.runDistance.ToString() + Localization.instance.Get("Common_KiloMeter");
            itemCountLabels[index].text = "x" + m_CurrentRewardData.param.ToString();
         }        

         CheckMyPos(runDistance);
    }

    public void Init()
    {
        StartCoroutine(InitCoroutine());
    }

    private void CheckEvent(long runDistance)
    {
        while( true )
        {
            m_CurrentRewardData = null;
            if( EventDataBase.instance.eventThanksgivingDayDataBase == null )
            {
                Debug.LogError("DB is Null");
                break;
            }

            m_CurrentRewardData = EventDataBase.instance.eventThanksgivingDayDataBase.GetData((int)runDistance);
            if( m_CurrentRewardData == null )
            {
                break;
            }
            break;
        }
    }

    /// <summary>
    /// The while(true) loop runs once; each path ends in break. The loading indicator is released
    /// whatever the outcome.
    /// </summary>
    public IEnumerator InitCoroutine()
    {
        while( true )
        {
            Loading.Create("ThanksgivingDayEvent");
            NetQuery.ThanksgivingDayEvent query = new NetQuery.ThanksgivingDayEvent();
            query.ber();
            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
            Loading.ReleaseObject();

            // On failure the caller gets Cancel and the popup destroys itself, so nothing after
            // this point touches its widgets.
            if (dispatcherResult.isSuccess == false)
            {
                this.SendResult(PopupResult.eResultType.Cancel);
                ThanksgivingDayEventPop.ReleaseObject();
                break;
            }

            NetRecive.ThanksgivingDayEvent packet = dispatcherResult.GetReciveData<NetRecive.ThanksgivingDayEvent>();
            RecvData(packet);
            break;
        }        
    }
    
    public void RecvData(NetRecive.ThanksgivingDayEvent packet)
    {
        // Integer division drops the remainder: for example 123456 gives 123, and that value is
        // compared with the goal distances.
        long nTotalDistance = packet._ODO / 1000L;
        Setting(nTotalDistance);
    }


    private void CheckMyPos(long runDistance)
    {
        CRSystem.RankData rankData = CRSystem.instance.GetRankData(CRSystem.instance.uuid);
        
        // The clamp only affects the displayed text and the goal checks: 734 shows as 500, while
        // Setting still passes the unclamped value to RunCompleteCheck.
        if(runDistance >= 500)
        {
            runDistance = 500;
        }

        myPosLabels.text = string.Format(Localization.instance.Get("ThanksgivingDayEvent_DistanceAlert"), rankData.nickname, runDistance.ToString());

        MyPosUI(runDistance);
    }

    /// <summary>
    /// Each slot is reset to the not-reached look and then switched to the reached look when the
    /// goal distance is at most runDistance; for example 250 marks the goals at 100 and 200. Unlike
    /// UISetting, this loop runs for DataMaxCount entries.
    /// </summary>
    void MyPosUI(long runDistance)
    {
        EventThanksgivingDayData rewardData = null;
        for( int index = 0; index < EventDataBase.instance.eventThanksgivingDayDataBase.DataMaxCount(); ++index )
        {
            NGUITools.SetActive(goalCheckSprites[index].gameObject, false);
            NGUITools.SetActive(goalCountLabels[index].gameObject, true);
            goalBackSprites[index].spriteName = "img_chu_bg01";
            luckyPocketSprites[index].color = new Color(1f,1f,1f,1f);

            rewardData = EventDataBase.instance.eventThanksgivingDayDataBase.GetDataByIndex(index);
            if (rewardData.runDistance <= runDistance)
            {
                NGUITools.SetActive(goalCheckSprites[index].gameObject, true);
                NGUITools.SetActive(goalCountLabels[index].gameObject, false);
                goalBackSprites[index].spriteName = "img_chu_bg02";
                luckyPocketSprites[index].color = new Color(0.6f,0.6f,0.6f,1f);
            }
        }
    }

    /// <summary>
    /// Runs after UISetting, so it overrides the background that MyPosUI just set on the fifth
    /// slot; if the order were reversed, this sprite would be replaced.
    /// </summary>
    void PonyUISetting(long runDistance)
    {
        goalBackSprites[(int)eGoalItems.package_5].spriteName = "img_chu_bok03";
    }

    /// <summary>
    /// CheckEvent only stores the entry returned for this distance in m_CurrentRewardData; nothing
    /// else in Setting reads it.
    /// </summary>
    public void Setting(long runDistance)
    {
        UISetting( runDistance );
        PonyUISetting( runDistance );
        CheckEvent( runDistance );

        RunCompleteCheck(runDistance);
    }

    /// <summary>
    /// Once the fifth goal is reached, the flag is saved before the reward popup opens, so the
    /// popup shows only once per device, even in later sessions.
    /// </summary>
    public void RunCompleteCheck(long runDistance)
    {
        int popShowComplete = PlayerPrefs.GetInt("PonyPopShowComplete", 0);
        if(popShowComplete == 1)
        {
            return;
        }

        EventThanksgivingDayData rewardData = EventDataBase.instance.eventThanksgivingDayDataBase.GetDataByIndex((int)eGoalItems.package_5);
        if(rewardData.runDistance <= runDistance)
        {
            PlayerPrefs.SetInt("PonyPopShowComplete", 1);
            GetEventCarSuccessPopup.Create(null);
        }
    }


    void OnExit()
	{
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}


}
