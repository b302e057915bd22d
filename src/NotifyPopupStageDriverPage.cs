/*
 * Shows the driver-page notice. The constructor sets the stage type and builds one condition group
 * with a once-per-day check keyed by "OpenRandomDriverDesc". PopRandomDriverDesc resets the shared
 * popup state and tests that group. On success it sets the pass flag, opens the popup with the
 * inherited result handle and waits in the PopupResultCheck coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotifyPopupStageDriverPage : NotifyPopupStage
{
    public class PopupCondition
    {
        public NotifyPopupCondition.ConditionGroup m_RandomDriverDescPop = new NotifyPopupCondition.ConditionGroup();
    };

    private PopupCondition m_PopupCondition = new PopupCondition();

    private static NotifyPopupStageDriverPage ms_Instance = null;
    /// <summary>
    /// Creates a GameObject that survives scene loads, with this component on it, and stores it in
    /// ms_Instance. A second call overwrites the stored reference and leaves the earlier object
    /// alive.
    /// </summary>
    public static NotifyPopupStageDriverPage MakeInstance()
    {
        GameObject kTempInstanceObject = new GameObject("Temp Instance of " + typeof(NotifyPopupStageDriverPage).ToString(), typeof(NotifyPopupStageDriverPage));
        ms_Instance = kTempInstanceObject.GetComponent<NotifyPopupStageDriverPage>();
        GameObject.DontDestroyOnLoad(kTempInstanceObject);
        return ms_Instance;
    }

    public static void DestroyInstance()
    {
        if (ms_Instance != null) { GameObject.DestroyImmediate(ms_Instance.gameObject); ms_Instance = null; }
    }

    /// <summary>
    /// Unity runs this when MakeInstance's GameObject constructor adds the component, so the
    /// condition group is filled before any coroutine can check it.
    /// </summary>
    public NotifyPopupStageDriverPage()
    {
        m_eStageType = NotifyPopupDatabase.eStageType.Driver;
        _BuildExItemDescCondition();
    }

    protected override IEnumerator _Execute()
    {
        return null;
    }

    private IEnumerator PopRandomDriverDesc()
    {     
        ResetPopupStateData();        

        if (m_PopupCondition.m_RandomDriverDescPop.Check())
        {
            m_PopupStateData.isPassCondition = true;
            RandomDriverDescPop.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }        
    }

    private void _BuildExItemDescCondition()
    {
        NotifyPopupCondition.OneDay kOneDayCondition = new NotifyPopupCondition.OneDay();
        kOneDayCondition.Init("OpenRandomDriverDesc");
     
        m_PopupCondition.m_RandomDriverDescPop.AddCondition(kOneDayCondition);
    }

}
