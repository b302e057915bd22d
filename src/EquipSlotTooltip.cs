/*
 * Shows per-slot item tooltips. SetTooltip clears every panel, fills the name, main option and two
 * sub-option labels for one slot index, and remembers that index. OnPress and OnRelease then use
 * the remembered index to show or hide that slot's panel. All label arrays are indexed in step
 * with tooltipObj.
 */
using UnityEngine;
using static EquipItemDefines;

public class EquipSlotTooltip : UIButtonMessage
{
    public GameObject[] tooltipObj                          ;
    public UILabel[]    m_itemName                          ;
    public UILabel[]    m_mainoption                        ;
    public UILabel[]    m_suboption_1                       ;
    public UILabel[]    m_suboption_2                       ;
    
    private int         selectedSlotpos;

    #region life_cycle
    public void OnActive()
    {
        // Resets the remembered slot to 0 and blanks every panel; each label array must be at
        // least as long as tooltipObj.
        selectedSlotpos = 0;

        for (int i = 0; i < tooltipObj.Length; i++)
        {
            NNUtil.SetActive(tooltipObj[i],false);
            m_itemName[i].text      = string.Empty;
            m_mainoption[i].text    = string.Empty;
            m_suboption_1[i].text   = string.Empty;
            m_suboption_2[i].text   = string.Empty;
        }
    }
    #endregion

    public void SetTooltip(EquipItemDynamicData itemdata, int slotPos)
    {
        if (itemdata == null)
            return;

        // Clearing first means only one slot's text is filled at a time.
        OnActive();

        selectedSlotpos = slotPos;

        System.Text.StringBuilder strbuild = new System.Text.StringBuilder();
        
        strbuild.Append(Localization.instance.Get(itemdata.staticData.itemName));
        // The placeholder is added only above level 0, so level 3 gives Name +3. At level 0 the
        // name is left alone and the extra Format argument goes unused.
        if(itemdata.reinforceLV > 0)
            strbuild.Append(" +{0}");

        m_itemName[slotPos].text = string.Format(strbuild.ToString(), itemdata.reinforceLV);

        string strtemp      = string.Format(Localization.instance.Get(itemdata.staticData.mainOption.Description), itemdata.GetMainOptionValueDesc());

        m_mainoption[slotPos].text = strtemp;

        strtemp = string.Format(Localization.instance.Get(itemdata.subOptionData.GetSubOptionDesc(eOptionCount.Option_1)), itemdata.GetOptionVal_Desc_1());
        // A formatted result equal to the text SubOptionDesc_0 is shown as empty.
        m_suboption_1[slotPos].text = strtemp == "SubOptionDesc_0" ? string.Empty : strtemp;

        strtemp = string.Format(Localization.instance.Get(itemdata.subOptionData.GetSubOptionDesc(eOptionCount.Option_2)), itemdata.GetOptionVal_Desc_2());
        m_suboption_2[slotPos].text = strtemp == "SubOptionDesc_0" ? string.Empty : strtemp;
    }

    public void OnPress()
    {
        NNUtil.SetActive(tooltipObj[selectedSlotpos], true);
    }

    public void OnRelease()
    {
        NNUtil.SetActive(tooltipObj[selectedSlotpos], false);
    }
}
