/*
 * Shows a popup describing one skill: its icon, name, slot type, the player's level and effect
 * text. It also shows the first ability's value at levels 1 to 3, each with its unit. Create keeps
 * one static instance and fills every label through SetDescLabels.
 */
using UnityEngine;

public class Rclass_DescPop : PopupBase {
    #region Public member variables
    /// <summary>
    /// Positions in m_DescLabels. The array must hold at least MaxCount (13) labels in this order.
    /// </summary>
    public enum eDescLabels{
        SkillName = 0,
        SkillType,
        SkillLevel,
        SkilEffect,
        SkillAbility_LvOne,
        SkillAbility_LvTwo,
        SkillAbility_LvThree,
        SkillAbility_Value_LvOne,
        SkillAbility_Value_LvTwo,
        SkillAbility_Value_LvThree,
        SkillAbility_ValueType_LvOne,
        SkillAbility_ValueType_LvTwo,
        SkillAbility_ValueType_LvThree,
        MaxCount
    }

    public UILabel[] m_DescLabels;
    public UISprite m_SkillIconSprite;
    #endregion

    #region Private member variables
    private static Rclass_DescPop   ms_Instance = null;
    #endregion

    #region Create/Release Functions
    /// <summary>
    /// Any open instance is released first. The popup is placed at z -450.
    /// </summary>
    public static Rclass_DescPop Create (Skill.SkillData skillData, int skillLevel) {

        ReleaseObject();

        ms_Instance = new Rclass_DescPop();
        GameObject go = ms_Instance.SetPopupWithPosition("UI/Rclass_DescPop", new Vector3(0, 0, -450));
        ms_Instance = go.GetComponent<Rclass_DescPop>();

        ms_Instance.SetDescLabels(skillData, skillLevel);

        return ms_Instance;
    }

    /// <summary>
    /// Only the first entry of actionResultDataList is read, so that list must not be empty.
    /// </summary>
    public void SetDescLabels(Skill.SkillData skillData, int skillLevel) {
        // 아이콘 설정
        m_SkillIconSprite.spriteName = skillData.iconFileName;

        // 스킬 이름 설정
        string strSkillName = Localization.instance.Get(skillData.nameCode + "_NoneLv");
        m_DescLabels[(int)eDescLabels.SkillName].text = strSkillName;
        
        // 스킬 타입 설정
        string slotType = SkillDefines.GetSlotTypeCode(skillData.slotType);
        m_DescLabels[(int)eDescLabels.SkillType].text = Localization.instance.Get(slotType);
        
        // 스킬 레벨 설정
        if (skillLevel <= 0) {
            // A level of 0 or below shows "HaveNotLevel". Otherwise "ValueLevel" is used as a
            // format string, e.g. with level 2.
            m_DescLabels[(int) eDescLabels.SkillLevel].text = Localization.instance.Get("HaveNotLevel");
        } else {
            m_DescLabels[(int) eDescLabels.SkillLevel].text = string.Format(Localization.instance.Get("ValueLevel"), skillLevel);
        }

        // 스킬 효과 설명
        string strSkillEffect = Localization.instance.Get(skillData.descriptionCode);
        m_DescLabels[(int)eDescLabels.SkilEffect].text = strSkillEffect;

        // 스킬 효과 내용 설정 ( 현재는 한가지의 경우만 해당한다.)
        string skillAbilityDescriptionCode = SkillDefines.GetAbilityDescriptionCode(skillData.actionData.actionResultDataList[0].abilityType);
        string strAbilityString = Localization.instance.Get(skillAbilityDescriptionCode);
        m_DescLabels[(int)eDescLabels.SkillAbility_LvOne].text = strAbilityString;
        m_DescLabels[(int)eDescLabels.SkillAbility_LvTwo].text = strAbilityString;
        m_DescLabels[(int)eDescLabels.SkillAbility_LvThree].text = strAbilityString;

        // 스킬 자체 수치 설정
        float tempValue;
        // Rate values are stored as fractions and shown as percentages. For example, 0.15 is shown
        // as 15.
        if(skillData.actionData.actionResultDataList[0].UnitType == SkillDefines.eUnitType.Rate) {
            tempValue = 100f;
        } else {
            tempValue = 1f;
        }
        
        // Rate 타입은 100을 곱해 표시함
        float skillValueFactor = tempValue;

        // GetAbilityValue takes the level (1 to 3) and 0. The sign is dropped, so -0.2 at Rate
        // shows "20".
        m_DescLabels[(int)eDescLabels.SkillAbility_Value_LvOne].text = (Mathf.Abs(skillData.actionData.actionResultDataList[0].GetAbilityValue(1, 0)*skillValueFactor)).ToString();
        m_DescLabels[(int)eDescLabels.SkillAbility_Value_LvTwo].text = (Mathf.Abs(skillData.actionData.actionResultDataList[0].GetAbilityValue(2, 0)*skillValueFactor)).ToString();
        m_DescLabels[(int)eDescLabels.SkillAbility_Value_LvThree].text = (Mathf.Abs(skillData.actionData.actionResultDataList[0].GetAbilityValue(3, 0)*skillValueFactor)).ToString();

        // The unit label's key is the unit type's enum name.
        string strValueUnit = Localization.instance.Get(skillData.actionData.actionResultDataList[0].UnitType.ToString());
        m_DescLabels[(int)eDescLabels.SkillAbility_ValueType_LvOne].text = strValueUnit;
        m_DescLabels[(int)eDescLabels.SkillAbility_ValueType_LvTwo].text = strValueUnit;
        m_DescLabels[(int)eDescLabels.SkillAbility_ValueType_LvThree].text = strValueUnit;
    }

    /// <summary>
    /// With no instance it returns at once. Otherwise it destroys the popup and clears the static.
    /// </summary>
    public static void ReleaseObject() {

        if (ms_Instance == null)
            return;

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    /// <summary>
    /// Closes the popup without reporting any result.
    /// </summary>
    void OnExit() {

        ReleaseObject();
    }

    #endregion
}
