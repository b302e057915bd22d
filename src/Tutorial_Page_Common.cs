/*
 * Generic step-through tooltip popup whose prefab name is passed in. It starts with every tooltip
 * hidden and the first one shown, and each OnNextObj call reveals one more while earlier ones stay
 * visible. Exit reports Done and destroys the popup through the static slot.
 */
using UnityEngine;

public class Tutorial_Page_Common : PopupBase
{
    public GameObject[] m_TutorialToolTip;

    private int m_CurIndex = 0;

    private static Tutorial_Page_Common ms_Instance = null;

    public static Tutorial_Page_Common Create(string popupName)
    {
        ReleaseObject();

        ms_Instance = new Tutorial_Page_Common();

        // The path is built from the given name, so popupName must name a prefab under UI/Prefabs
        // that carries this component.
        GameObject popup = ms_Instance.SetPopupWithPosition("UI/Prefabs/" + popupName, new Vector3(0, 0, -50));
        ms_Instance = popup.GetComponent<Tutorial_Page_Common>();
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
        for (int i = 0, Count = m_TutorialToolTip.Length ; i < Count; ++i)
        {
            NGUITools.SetActive(m_TutorialToolTip[i], false);
        }

        // Reset here so a re-init starts again from the first tooltip.
        m_CurIndex = 0;
        OnNextObj();
    }


    void OnNextObj()
    {  
		// With an empty tooltip array nothing is shown, and once every tooltip is visible further
		// calls do nothing.
		if(m_CurIndex < m_TutorialToolTip.Length)
        {
			NGUITools.SetActive(m_TutorialToolTip[m_CurIndex], true);
			m_CurIndex++;
        }
    }  
}
