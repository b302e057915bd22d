/*
 * Fills the equip-skill panel for one car. Init stores the car and its skill data, initialises
 * both skill forms, then sets the title and passes the first Origin-slot skill to the origin form.
 * Reset clears both forms and drops the stored data, so Init must run again before reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICarEquipSkill : MonoBehaviour
{
    public Xclass_OriginSkillAddUnit m_OriginSkillForm;
    public Xclass_AdditionSkillAddUnit m_AddtionSkillForm;

    public UILabel m_TitleCarNameLabel;

    protected CarDynamicData m_CarData = null;
    protected CarSkillData m_CarSkillData = null;

    public void Init(CarDynamicData carData)
    {
        m_CarData = carData;
        m_CarSkillData = m_CarData.skillData;

        m_OriginSkillForm.Init();
        m_AddtionSkillForm.Init(m_CarData);

        UpdateOriginSkillUI();
    }

    protected void UpdateOriginSkillUI()
    {
        m_TitleCarNameLabel.text = Localization.instance.Get(m_CarData.carNameCode);

        List<SkillDynamicData> originalForm = m_CarSkillData.GetEquipSkillContainer(SkillDefines.eSlotType.Origin);
        // With no Origin skill equipped, the title is still set, but the origin form is left as
        // its own Init made it.
        if (originalForm.Count == 0)
        {
            return;
        }
        SkillDynamicData passiveSkill = originalForm[0];

        m_OriginSkillForm.SetOriginalkill(passiveSkill);
    }

    public void Reset()
    {
        m_OriginSkillForm.Reset();
        m_AddtionSkillForm.Reset();

        m_CarData = null;
        m_CarSkillData = null;
    }
}
