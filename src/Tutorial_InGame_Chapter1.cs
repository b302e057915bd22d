/*
 * Reveals the five chapter 1 control tooltips one at a time. SetToolTips hides them all and shows
 * the first, and each OnNextToolTip call adds the next until all five are visible.
 */
using UnityEngine;

public class Tutorial_InGame_Chapter1 : MonoBehaviour 
{
    private enum eToolTips : int
    {
	    Pause	= 0,
	    Camera,
	    Jump,
	    LeftArrow,
	    RightArrow,

        MAXCOUNT
    }

    public GameObject[] m_ToolTips;

    private int m_ToolTipIndex;

    public void SetToolTips()
    {
        for (int i = 0; i < (int)eToolTips.MAXCOUNT; ++i)
        {
            NGUITools.SetActive(m_ToolTips[i], false);
        }

        OnNextToolTip();   
    }

	private void OnNextToolTip()
	{
		if(m_ToolTipIndex == (int)eToolTips.MAXCOUNT)
		{
			return;
		}

		NGUITools.SetActive(m_ToolTips[m_ToolTipIndex], true);	
		m_ToolTipIndex++;
	}
}
