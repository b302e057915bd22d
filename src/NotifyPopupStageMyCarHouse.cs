/*
 * Notice stage for the car house, with four condition groups and a coroutine for each notice, plus
 * an event-sale coroutine that has no group. The constructor only sets the stage type; the groups
 * are filled by the _Build methods. Most coroutines reset the shared popup state, check their
 * group, set the pass flag, open a popup with m_PopupResultHandle and wait in PopupResultCheck.
 * _IsPassConditionAndResultOK then reads that state to report whether the last notice both passed
 * its condition and got a Do answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotifyPopupStageMyCarHouse : NotifyPopupStage
{
    public class PopupCondition
    {
        public NotifyPopupCondition.ConditionGroup m_UpdateNotifyPop = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_NewCar = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_GotyaNoneBuyUser = new NotifyPopupCondition.ConditionGroup();
        public NotifyPopupCondition.ConditionGroup m_DormancyRewardUserEvent = new NotifyPopupCondition.ConditionGroup();

    };
    private PopupCondition m_PopupCondition = new PopupCondition();

    private static NotifyPopupStageMyCarHouse ms_Instance = null;
    /// <summary>
    /// Each call creates a new persistent object and overwrites ms_Instance, so DestroyInstance
    /// removes only the latest one.
    /// </summary>
    public static NotifyPopupStageMyCarHouse MakeInstance()
    {
        GameObject kTempInstanceObject = new GameObject("Temp Instance of " + typeof(NotifyPopupStageMyCarHouse).ToString(), typeof(NotifyPopupStageMyCarHouse));
        ms_Instance = kTempInstanceObject.GetComponent<NotifyPopupStageMyCarHouse>();
        GameObject.DontDestroyOnLoad(kTempInstanceObject);
        return ms_Instance;
    }

    public static void DestroyInstance()
    {
        if (ms_Instance != null) { GameObject.DestroyImmediate(ms_Instance.gameObject); ms_Instance = null; }
    }

    public NotifyPopupStageMyCarHouse()
    {
        m_eStageType = NotifyPopupDatabase.eStageType.MyCarHouse;
    }

    /// <summary>
    /// Checks the pass flag first, so result is read only when a popup was opened. It returns true
    /// only for a Do answer; Done or any other result type gives false.
    /// </summary>
    protected bool _IsPassConditionAndResultOK()
    {
        if (false == m_PopupStateData.isPassCondition) { return false; }
     
        if (PopupResult.eResultType.Do != m_PopupStateData.result.resultType) { return false; }

        return true;
    }

    private IEnumerator PopupUpdateNotifyPop()
    {
        // Resets the shared state before checking, so a later _IsPassConditionAndResultOK call
        // sees only this notice's outcome.
        ResetPopupStateData();

        if (m_PopupCondition.m_UpdateNotifyPop.Check())
        {
            m_PopupStateData.isPassCondition = true;
            UpdateNotifyPop.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private IEnumerator PopNewCar()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_NewCar.Check())
        {
            m_PopupStateData.isPassCondition = true;
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private IEnumerator PopGotyaNoneBuyUser()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_GotyaNoneBuyUser.Check())
        {
            m_PopupStateData.isPassCondition = true;
            GotyaNoneBuyUser.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    /// <summary>
    /// There is no condition check: the braces form a plain block, so every call opens the
    /// event-sale popup.
    /// </summary>
    private IEnumerator PopEventSale()
    {
        ResetPopupStateData();
        
        {
            m_PopupStateData.isPassCondition = true;
            EventSale.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private IEnumerator PopDormancyRewardUserEvent()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_DormancyRewardUserEvent.Check())
        {
            m_PopupStateData.isPassCondition = true;
            // Waits in PopupResultCheck so the shared state holds this popup's result when the
            // coroutine ends.
            ComeBackUserEvent.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }

    private void _BuildUpdateNotifyCondition()
    {
        NotifyPopupCondition.MyCarhouseFirstEnter kUpdateNotifyCondition = new NotifyPopupCondition.MyCarhouseFirstEnter();
        m_PopupCondition.m_UpdateNotifyPop.AddCondition(kUpdateNotifyCondition);    
    }

    private void _BuildNewCarCondition()
    {
        // The new-car group combines a first-enter condition with a once-per-day condition keyed
        // "OpenedNewCarPop"; the once-per-day condition is added first.
        NotifyPopupCondition.MyCarhouseFirstEnter kFirstEnterCondition = new NotifyPopupCondition.MyCarhouseFirstEnter();
        NotifyPopupCondition.OneDay kOneDayCondition = new NotifyPopupCondition.OneDay();
        kOneDayCondition.Init("OpenedNewCarPop");

        m_PopupCondition.m_NewCar.AddCondition(kOneDayCondition);
        m_PopupCondition.m_NewCar.AddCondition(kFirstEnterCondition);
    }

    private void _BuildGotyaNoneBuyUserCondition()
    {
        // The Gotya offer group holds a once-per-day key, the non-buyer condition and a fixed play
        // count of 2. The Lobby non-buyer offer uses a different key and reads its count from
        // localization.
        NotifyPopupCondition.OneDay kOneDayCondition = new NotifyPopupCondition.OneDay();
        kOneDayCondition.Init("OpenedGotyaNoneBuyUser");
        m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(kOneDayCondition);

        NotifyPopupCondition.NoneBuyUser kNoneBuyUserCondition = new NotifyPopupCondition.NoneBuyUser();
        m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(kNoneBuyUserCondition);

        NotifyPopupCondition.PlayCount kConditionCount = new NotifyPopupCondition.PlayCount();
        kConditionCount.Init(2);
        m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(kConditionCount);
    }

    private void _BuildDormancyRewardUserEventCondition()
    {
        // The dormancy reward uses key "OpenDormancyUserReward" and a play-count threshold of 1.
        // The key differs from the one the Lobby stage uses for its dormancy notice.
        NotifyPopupCondition.DormancyUserEnter kCondition = new NotifyPopupCondition.DormancyUserEnter();
        kCondition.Init("OpenDormancyUserReward");
        m_PopupCondition.m_DormancyRewardUserEvent.AddCondition(kCondition);

        NotifyPopupCondition.PlayCount kConditionCount = new NotifyPopupCondition.PlayCount();
        kConditionCount.Init(1);
        m_PopupCondition.m_DormancyRewardUserEvent.AddCondition(kConditionCount);
    }
}
