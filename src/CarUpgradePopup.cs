/*
 * Shows or hides this popup's exit object through NGUITools.SetActive.
 */
using UnityEngine;
using static CRSystem;

public class CarUpgradePopup : MonoBehaviour
{
    public GameObject m_ExitObj;
    public void SetActiveExit(bool _isActive)
    {
        NGUITools.SetActive(m_ExitObj, _isActive);
    }

}
