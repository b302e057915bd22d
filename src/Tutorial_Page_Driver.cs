/*
 * Three-step driver page tutorial popup. InitTutorial hides the three tooltips and shows the
 * first, and each OnNextObj adds the next one up to the third. The exit and ready buttons both
 * report Done and destroy the popup; ready also switches the lobby to the car house tab.
 */
using UnityEngine;

public class Tutorial_Page_Driver : PopupBase
{
    public enum eTutorialSeq : int
    {
        Tutorial_1 = 0,

        Tutorial_2,

        Tutorial_3,

        MAXCOUNT
    }

    /// <summary>
    /// Indexed by eTutorialSeq, so the array needs at least three entries.
    /// </summary>
    public GameObject[] m_TutorialToolTip;

    /// <summary>
    /// Next tooltip to reveal; it starts at Tutorial_1 and InitTutorial does not reset it, so each
    /// popup steps through the tooltips only once.
    /// </summary>
    private eTutorialSeq m_TutorialSeq;


    private static Tutorial_Page_Driver ms_Instance = null;

    public static Tutorial_Page_Driver Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        ms_Instance = new Tutorial_Page_Driver();

        GameObject popup = ms_Instance.SetPopupWithPosition("UI/Prefabs/Tutorial_Page_Driver", new Vector3(0, 0, -50));
        ms_Instance = popup.GetComponent<Tutorial_Page_Driver>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.InitTutorial();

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


    public void OnExitTutorial()
    {
        SendResultDone();
        ReleaseObject();
    }
    public void SendResultDone()
    {
        SendResult(PopupResult.eResultType.Done);
    }


    public void InitTutorial()
    {
        for (int i = 0; i < (int)eTutorialSeq.MAXCOUNT; ++i)
        {
            NGUITools.SetActive(m_TutorialToolTip[i], false);
        }

        OnNextObj();
    }

    void OnNextObj()
    {
        // After the third tooltip the counter sits at MAXCOUNT, and further calls do nothing.
        if(m_TutorialSeq < eTutorialSeq.MAXCOUNT)
        {
            NGUITools.SetActive(m_TutorialToolTip[(int)m_TutorialSeq], true);
            m_TutorialSeq++;
        }
    }

    void OnReadyButton()
    {
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.MyCarHousePage);
        SendResult(PopupResult.eResultType.Done);
        // Done is sent before the static slot is cleared.
        ReleaseObject();
    }
}
