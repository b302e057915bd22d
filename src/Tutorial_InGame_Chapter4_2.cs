/*
 * Counts the combo number sprite up by one per frame from 2 to 100, then leaves it at 100.
 */
using UnityEngine;

public class Tutorial_InGame_Chapter4_2 : MonoBehaviour 
{
	public SortNumericSprite m_sortNumericSprite;

	private int m_ShowComboNum = 2;

	public void SetShowComboNum()
	{ 
	}


    void Update()
    {
        if (m_ShowComboNum <= 100)
        {
            m_sortNumericSprite.SetNumericSprite(m_ShowComboNum);
            m_ShowComboNum++;
        }
    }

}
