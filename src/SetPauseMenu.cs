/*
 * Hides the Return_Shop and Return_CarRoom pause entries when IsReadyFree is false, leaving only
 * ContinueGame. m_PauseMenuObjs must hold three entries in enum order.
 */
using UnityEngine;


public class SetPauseMenu : MonoBehaviour
{
    public GameObject[] m_PauseMenuObjs;

    private enum ePauseMenu
    {
        ContinueGame,
        Return_Shop,
        Return_CarRoom,
        MAXCOUNT
    }

    void Start()
    {
        SetPauseMenuVisible();
    }

    void SetPauseMenuVisible()
    {
        if (CRSystem.GameInfo.IsReadyFree == false)
        {
            for (int i = 0; i < (int)ePauseMenu.MAXCOUNT; i++)
            {
                if (i == (int)ePauseMenu.ContinueGame)
                    continue;

                NGUITools.SetActive(m_PauseMenuObjs[i], false);
            }
        }
    }
}
