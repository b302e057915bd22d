/*
 * A tutorial popup that reveals its tooltip objects one at a time. Create closes any earlier
 * instance, loads the prefab at a fixed position, stores the result handle, hides every tooltip
 * and then shows the first. Each OnNextObj call shows the next tooltip without hiding earlier
 * ones, and stops after the last. Both exit paths send a Done result and destroy the popup; the
 * ready button first asks the lobby to switch to the MyCarHousePage tab.
 */
using UnityEngine;

public class Tutorial_Page_Lobby : PopupBase
{
    public enum eTutorialSeq
    {
        Tutorial_1,
        Tutorial_2,
        MAXCOUNT,
    }


    /// <summary>
    /// Must hold at least MAXCOUNT entries, two here, because InitTutorial indexes each of them.
    /// </summary>
    public GameObject[] m_TutorialToolTip;

    private eTutorialSeq m_TutorialSeq = eTutorialSeq.Tutorial_1;

    public void OnExitTutorial()
    {
        SendResultDone();
        ReleaseObject();
    }

    public void SendResultDone()
    {
        SendResult(PopupResult.eResultType.Done, null);
    }

    public void InitTutorial()
    {
        for (int i = 0; i < (int)eTutorialSeq.MAXCOUNT; i++)
        {
            NGUITools.SetActive(m_TutorialToolTip[i] , false);
        }

        OnNextObj();
    }

    /// <summary>
    /// Shows the current tooltip, then advances. After the second tooltip the sequence equals
    /// MAXCOUNT, and further calls do nothing.
    /// </summary>
    void OnNextObj()
    {
        if (m_TutorialSeq < eTutorialSeq.MAXCOUNT)
        {
            NGUITools.SetActive(m_TutorialToolTip[(int)m_TutorialSeq], true);
            m_TutorialSeq++;
        }      
    }

    void OnReadyButton()
    {
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.MyCarHousePage);
        SendResult(PopupResult.eResultType.Done, null);
        ReleaseObject();
    }


    private static Tutorial_Page_Lobby ms_Instance = null;
    public static Tutorial_Page_Lobby Create(PopupStd.ResultHandle resultHandle)
    {
        // Releasing first keeps at most one lobby tutorial open.
        ReleaseObject();
        // A temporary instance used only to call SetPopupWithPosition. It is replaced by the
        // component on the object that call returns.
        ms_Instance = new Tutorial_Page_Lobby();

        GameObject Popup = ms_Instance.SetPopupWithPosition("UI/Prefabs/Tutorial_Page_Lobby", new Vector3(0, 0, -50));
        ms_Instance = Popup.GetComponent<Tutorial_Page_Lobby>();
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.InitTutorial();

        return ms_Instance;
    }

    /// <summary>
    /// The null check makes repeated calls harmless, and clearing the field lets the next Create
    /// build a fresh popup.
    /// </summary>
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        ms_Instance.DestroyObj(ms_Instance.gameObject);

        ms_Instance = null;
    }
}
