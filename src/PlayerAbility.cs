/*
 * Holds the player's ability values, one per SkillDefines.eAbilityType, each stored as an
 * IntCrypto or FloatCrypto object in one dictionary. Init must run first. It calls _Build, which
 * fills the dictionary with a starting value for each type, and until then every property read or
 * write throws because the key is missing. The typed properties read and write through _GetValue
 * and _SetValue and clamp what they store. EquipAbility adds a skill's value for a given level
 * onto the current total, so repeated equips accumulate.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerAbility : MonoBehaviour
{
    /// <summary>
    /// The value object's runtime type, IntCrypto or FloatCrypto, fixes whether an entry is read as
    /// int or float. The type argument a property passes must match it, or the cast in _GetValue
    /// and _SetValue throws.
    /// </summary>
    private Dictionary<SkillDefines.eAbilityType, object> m_AbilityList = new Dictionary<SkillDefines.eAbilityType, object>();
    //--------------------------------------------
    // property
    //--------------------------------------------
    public int m_SubOilCount
    {
        get { return this._GetValue<int>(SkillDefines.eAbilityType.SubOilCount); }
        // The setters floor the value at zero with Mathf.Max, so assigning -3 stores 0. Most
        // properties below follow this pattern, and the ones that differ are noted.
        set { this._SetValue<int>(SkillDefines.eAbilityType.SubOilCount, Mathf.Max(value, 0)); }
    }
    public float m_OilConsumeFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.OilConsumeFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.OilConsumeFactor, Mathf.Max(value, 0f)); }
    }
    public float m_AccelAddFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.AccelAddFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.AccelAddFactor, Mathf.Max(value, 0f)); }
    }
    public float m_SlashKeepFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.SlashKeepFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.SlashKeepFactor, Mathf.Max(value, 0f)); }
    }
    public float m_CrashPenaltyFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.CrashPenaltyFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.CrashPenaltyFactor, Mathf.Max(value, 0f)); }
    }
    public float m_FrontSensorFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.FrontSensorFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.FrontSensorFactor, Mathf.Max(value, 0f)); }
    }
    public int m_BumperCount
    {
        get { return this._GetValue<int>(SkillDefines.eAbilityType.BumperCount); }
        // The count is clamped to the current LimitBumperCount when it is assigned, so with the
        // built limit of 1, setting 3 stores 1. Changing the limit later does not re-clamp a
        // stored count, so the limit must be raised before a higher count will stick.
        set { this._SetValue<int>(SkillDefines.eAbilityType.BumperCount, Mathf.Clamp(value, 0, this._GetValue<int>(SkillDefines.eAbilityType.LimitBumperCount))); }
    }
    public int m_LimitBumperCount
    {
        get { return this._GetValue<int>(SkillDefines.eAbilityType.LimitBumperCount); }
        set { this._SetValue<int>(SkillDefines.eAbilityType.LimitBumperCount, Mathf.Max(value, 0)); }
    }
    public float m_ItemKeepDuration
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemKeepDuration); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.ItemKeepDuration, Mathf.Max(value, 0f)); }
    }
    public float m_LastNitroDuration
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.LastNitroDuration); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.LastNitroDuration, Mathf.Max(value, 0)); }
    }
    public float m_MagnetLength
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.MagnetLength); }
        // This one has an upper bound: values are clamped into 0 to 10, so 12.5 stores 10.
        set { this._SetValue<float>(SkillDefines.eAbilityType.MagnetLength, Mathf.Clamp(value, 0f, 10f)); }
    }
    public float m_GoldGainFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.GoldGainFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.GoldGainFactor, Mathf.Max(value, 0f)); }
    }
    public float m_ItemGetBumperRate
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetBumperRate); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetBumperRate, Mathf.Max(value, 0f)); }
    }
    public float m_ItemGetMagnetRate
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetMagnetRate); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetMagnetRate, Mathf.Max(value, 0f)); }
    }
    public float m_ItemGetShadowRate
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetShadowRate); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetShadowRate, Mathf.Max(value, 0f)); }
    }
    public float m_ItemGetNitroRate
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetNitroRate); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetNitroRate, Mathf.Max(value, 0f)); }
    }
    public int m_JewelComboDefence
    {
        get { return this._GetValue<int>(SkillDefines.eAbilityType.JewelComboDefence); }
        set { this._SetValue<int>(SkillDefines.eAbilityType.JewelComboDefence, Mathf.Max(value, 0)); }
    }
    public float m_MaxSpeedFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.MaxSpeedFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.MaxSpeedFactor, Mathf.Max(value, 0f)); }
    }
    public float m_MiniScaleFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.MiniScaleFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.MiniScaleFactor, Mathf.Max(value, 0f)); }
    }
    public float m_HandlingFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.HandlingFactor); }
        // The floor here is 1.0 rather than zero, so assigning 0.8 stores 1.0.
        set { this._SetValue<float>(SkillDefines.eAbilityType.HandlingFactor, Mathf.Max(value, 1.0f)); }
    }
    public float m_ChargeBumperDuration
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.ChargeBumperDuration); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.ChargeBumperDuration, Mathf.Max(value, 0f)); }
    }
    public int m_AddTotalScoreMin
    {
        get { return this._GetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMin); }
        set { this._SetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMin, Mathf.Max(value, 0)); }
    }
    public int m_AddTotalScoreMax
    {
        get { return this._GetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMax); }
        set { this._SetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMax, Mathf.Max(value, 0)); }
    }
    /// <summary>
    /// Besides being an ability itself, this value is passed to GetAbilityValue in EquipAbility as
    /// extra level. Raising it changes what later equips add but not totals already summed.
    /// </summary>
    public int m_AddSkillLevel
    {
        get { return this._GetValue<int>(SkillDefines.eAbilityType.AddSkillLevel); }
        set { this._SetValue<int>(SkillDefines.eAbilityType.AddSkillLevel, Mathf.Max(value, 0)); }
    }
    public float m_AddMaxSpeedFactor
    {
        get { return this._GetValue<float>(SkillDefines.eAbilityType.AddMaxSpeedFactor); }
        set { this._SetValue<float>(SkillDefines.eAbilityType.AddMaxSpeedFactor, Mathf.Max(value, 0f)); }
    }


    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        // Calling Init again discards every equipped total and restores the starting values from
        // _Build.
        this._Build();
    }

    /// <summary>
    /// 장착한 데이터를 합산시킨다.
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="lv">Lv.</param>
    public void EquipAbility(Skill.ActionResultData data, int lv)
    {
        SkillDefines.eAbilityType type = data.abilityType;
        // The call is skipped silently when the type's numeric value is not below the entry count.
        // Before Init the dictionary is empty, so every call returns here.
        if( (int)type >= m_AbilityList.Count )
        {
            return;
        }

        object obj = m_AbilityList[type];
        // The value is returned as float even for integer abilities, with m_AddSkillLevel supplied
        // as extra level.
        float val = data.GetAbilityValue(lv, m_AddSkillLevel); // 스킬 보정치 추가시 더해지는 레벨
        // An exact runtime type comparison picks integer or float addition; a subclass of either
        // falls to the error branch.
        if( obj.GetType() == typeof(IntCrypto) )
        {
            // The fractional part is truncated before adding, so a current 2 plus 1.7 stores 3.
            // Writing through _SetValue skips the properties' floors and clamps, so a bumper count
            // summed here is not limited by LimitBumperCount.
            this._SetValue<int>(type, this._GetValue<int>(type) + (int)val);
        }
        else if( obj.GetType() == typeof(FloatCrypto) )
        {
            this._SetValue<float>(type, this._GetValue<float>(type) + val);
        }
        else
        {
            Debug.LogError("[player ability::failed Equip data] type : " + data.abilityType.ToString()); 
            // Debug.Break pauses the editor so the unexpected entry type is noticed.
            Debug.Break();
        }
    }


    private T _GetValue<T>(SkillDefines.eAbilityType type)
    {
        // This throws KeyNotFoundException if _Build added no entry for the type, and
        // InvalidCastException if the stored object is not a QuickCrypto of T.
        QuickCrypto<T> obj = (QuickCrypto<T>)m_AbilityList[type];
        return obj.Get();
    }
    private void _SetValue<T>(SkillDefines.eAbilityType type, T val)
    {
        // The same lookup and cast rules as _GetValue apply.
        QuickCrypto<T> obj = (QuickCrypto<T>)m_AbilityList[type];
        obj.Set(val);
    }
    private void _Build()
    {
        // Clearing first lets Init run more than once; otherwise Add would throw on keys that
        // already exist.
        m_AbilityList.Clear();
        // The loop walks the enum by numeric value from SubOilCount while the value is below 25. A
        // type must fall in that range to get an entry, and a value in range with no case below
        // reaches the default branch.
        for( SkillDefines.eAbilityType kind=SkillDefines.eAbilityType.SubOilCount; (int)kind<25; ++kind )
        {
            switch( kind )
            {
                case SkillDefines.eAbilityType.SubOilCount:             m_AbilityList.Add(kind, new IntCrypto(0)); break;
                case SkillDefines.eAbilityType.OilConsumeFactor:        m_AbilityList.Add(kind, new FloatCrypto(0f)); break;
                case SkillDefines.eAbilityType.AccelAddFactor:          m_AbilityList.Add(kind, new FloatCrypto(0f)); break;
                // Starting values differ by type: many amounts start at 0 and several factors at
                // 1.0, while this one starts at 1.1 and AddMaxSpeedFactor at 0.005. EquipAbility
                // adds onto these.
                case SkillDefines.eAbilityType.SlashKeepFactor:         m_AbilityList.Add(kind, new FloatCrypto(1.1f)); break;
                case SkillDefines.eAbilityType.CrashPenaltyFactor:      m_AbilityList.Add(kind, new FloatCrypto(1.0f)); break;
                case SkillDefines.eAbilityType.FrontSensorFactor:       m_AbilityList.Add(kind, new FloatCrypto(1.0f)); break;
                case SkillDefines.eAbilityType.BumperCount:             m_AbilityList.Add(kind, new IntCrypto(0)); break;
                // The limit starts at 1, which caps m_BumperCount at 1 until something raises it.
                case SkillDefines.eAbilityType.LimitBumperCount:        m_AbilityList.Add(kind, new IntCrypto(1)); break;
                case SkillDefines.eAbilityType.ItemKeepDuration:        m_AbilityList.Add(kind, new FloatCrypto(0f)); break;
                case SkillDefines.eAbilityType.LastNitroDuration:       m_AbilityList.Add(kind, new FloatCrypto(0f)); break;
                case SkillDefines.eAbilityType.MagnetLength:            m_AbilityList.Add(kind, new FloatCrypto(0f)); break;
                case SkillDefines.eAbilityType.GoldGainFactor:          m_AbilityList.Add(kind, new FloatCrypto(1.0f)); break;
                case SkillDefines.eAbilityType.ItemGetBumperRate:       m_AbilityList.Add(kind, new FloatCrypto(0.0f)); break;
                case SkillDefines.eAbilityType.ItemGetMagnetRate:       m_AbilityList.Add(kind, new FloatCrypto(0.0f)); break;
                case SkillDefines.eAbilityType.ItemGetShadowRate:       m_AbilityList.Add(kind, new FloatCrypto(0.0f)); break;
                case SkillDefines.eAbilityType.ItemGetNitroRate:        m_AbilityList.Add(kind, new FloatCrypto(0.0f)); break;
                case SkillDefines.eAbilityType.JewelComboDefence:       m_AbilityList.Add(kind, new IntCrypto(0)); break;
                case SkillDefines.eAbilityType.MaxSpeedFactor:          m_AbilityList.Add(kind, new FloatCrypto(0.0f)); break;
                case SkillDefines.eAbilityType.MiniScaleFactor:         m_AbilityList.Add(kind, new FloatCrypto(1.0f)); break;
                case SkillDefines.eAbilityType.HandlingFactor:          m_AbilityList.Add(kind, new FloatCrypto(1.0f)); break;
                case SkillDefines.eAbilityType.ChargeBumperDuration:    m_AbilityList.Add(kind, new FloatCrypto(0f)); break;
                case SkillDefines.eAbilityType.AddTotalScoreMin:        m_AbilityList.Add(kind, new IntCrypto(0)); break;
                case SkillDefines.eAbilityType.AddTotalScoreMax:        m_AbilityList.Add(kind, new IntCrypto(0)); break;
                case SkillDefines.eAbilityType.AddSkillLevel:           m_AbilityList.Add(kind, new IntCrypto(0)); break;
                case SkillDefines.eAbilityType.AddMaxSpeedFactor:       m_AbilityList.Add(kind, new FloatCrypto(0.005f)); break;
                default:
                {
                    // A type number in the loop range with no case gets no entry, so any later
                    // read of it throws.
                    Debug.LogError("[player ability::failed assign data] type : " + kind.ToString());
                    Debug.Break();
                }
                break;
            }
        }
    }
}
