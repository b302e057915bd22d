/*
 * Stores on/off switches for system features such as notice popups, title banners, coupon billing
 * and game log sending, exposed as read-only properties.
 */
using UnityEngine;

public class Glocalization_System : MonoBehaviour 
{
    /// <summary>
    /// The true and false initializers are defaults only; values serialized on the prefab or scene
    /// object override them when it loads.
    /// </summary>
    public bool m_EnableNotifyPopupSystem = true;

    public bool m_EnableTitleADBanner = true;
    public bool m_UsingPoneBookBase = false;
    public bool m_EnableAgreementTermsProcess = false;
    public bool m_EnableCouponBillingSystem = true;
    public bool m_UsingCarOpenSpecServerControl = false;
    public bool m_EnableSendGameLog = true;
    public bool m_UsingInGameCarEditorControl = false;

    public bool enableNotifyPopupSystem
    {
        get { return m_EnableNotifyPopupSystem; }
    }
    
    public bool enableTitleADBanner
    {
        get { return m_EnableTitleADBanner; }
    }
    
    public bool usingPoneBookBase
    {
        get { return m_UsingPoneBookBase; }
    }
    
    public bool enableAgreementTermsProcess
    {
        get { return m_EnableAgreementTermsProcess; }
    }
    
    public bool enableCouponBillingSystem
    {
        get { return m_EnableCouponBillingSystem; }
    }
    
    public bool usingCarOpenSpecServerControl
    {
        get { return m_UsingCarOpenSpecServerControl; }
    }

    /// <summary>
    /// Defaults to true, so game logs are sent unless the serialized value turns it off.
    /// </summary>
    public bool enableSendGameLog
    {
        get { return m_EnableSendGameLog; }
    }

    public bool usingInGameCarEditorControl
    {
        get { return m_UsingInGameCarEditorControl; }
    }
	
}
