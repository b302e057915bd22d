/*
 * Collects gameplay tuning values and feature, test and logging switches set on the component.
 * Most are read through read-only properties, while isDebugLog, isRival, isBossMode, isEquipItem
 * and isRandomCharacter are read directly as public fields.
 */
using UnityEngine;

public class Glocalization_Specification : MonoBehaviour
{
    /// <summary>
    /// Initializers here are only defaults; values serialized on the prefab or scene object replace
    /// them.
    /// </summary>
    public int m_TireRecoverySecondTime = 600;        //10분
    public int m_InviteFriendPosibleResendDay = 1;

    public CRSystem.eCarClassType m_LimiteClassLevel;
    public bool m_IsEnableTimeAttackMode;
    public bool m_IsEnableHurdleMode;
    public bool m_IsEnableGlobalRanking;
    public bool m_IsEnableTradeCarEvent;
    public bool m_IsEnableGrandPrix;

    public bool m_IsEnableSaleShop;

    public bool m_IsEnableInviteFriendEvent;
    public bool m_IsEnableGuestMode;

    public int m_AllowGuestPlayCount;
    
    public bool m_IsEnableDummyUser;
    
    public bool m_IsTestNetwork;
    public bool m_IsTestLog;
    public bool m_IsTestLogFile;
    public bool m_IsLogFileModeDynamicWrite;
    /// <summary>
    /// InstanceMakerDelegate checks this field through the Glocalization singleton before logging
    /// Awake and Start.
    /// </summary>
    public bool isDebugLog;
    
    public bool m_IsNotDraveLioecurity;
	public bool isRival;
	public bool isBossMode;
	public bool isEquipItem;
	public bool isRandomCharacter;

    public CRSystem.eCarClassType limiteClassLevel
    {
        get { return m_LimiteClassLevel; }
    }

    public bool enableTimeAttackMode
    {
        get { return m_IsEnableTimeAttackMode; }
    }

    public bool enableHurdleMode
    {
        get { return m_IsEnableHurdleMode; }
    }

    public bool enableGlobalRanking
    {
        get { return m_IsEnableGlobalRanking; }
    }

    public bool enableTradeCarEvent
    {
        get { return m_IsEnableTradeCarEvent; }
    }

    public bool enableSaleShop
    {
        get { return m_IsEnableSaleShop; }
    }

    public bool enableGrandPrix
    {
        get { return m_IsEnableGrandPrix; }
    }



    public bool enableInviteFriendEvent
    {
        get { return m_IsEnableInviteFriendEvent; }
    }


    /// <summary>
    /// The int field widens to float, so the default 600 is returned as 600f.
    /// </summary>
    public float tireRecoverySecondTime
    {
        get { return m_TireRecoverySecondTime; }
    }

    /// <summary>
    /// Also an int widened to float, so the default 1 comes back as 1f.
    /// </summary>
    public float inviteFriendPosibleResendDay
    {
        get { return m_InviteFriendPosibleResendDay; }
    }

    public bool enableGuestMode
    {
        get { return m_IsEnableGuestMode; }
    }

    /// <summary>
    /// Returned as stored; nothing here bounds it, so zero or negative values pass through
    /// unchanged.
    /// </summary>
    public int allowGuestPlayCount
    {
        get { return m_AllowGuestPlayCount; }
    }

    public bool enableDummyUser
    {
        get { return m_IsEnableDummyUser; }
    }

    public bool isTestNetwork
    {
        get { return m_IsTestNetwork; }
    }

    public bool isTestLog
    {
        get { return m_IsTestLog; }
    }

    public bool isTestLogFile
    {
        get { return m_IsTestLogFile; }
    }

    public bool isLogFileModeDynamicWrite
    {
        get { return m_IsLogFileModeDynamicWrite; }
    }

    public bool isNotDraveLioecurity
    {
        get { return m_IsNotDraveLioecurity; }
    }

}
