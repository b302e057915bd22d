/*
 * Runs the two-slot reinforcement panel, with a base item and a material item picked from the
 * EquipItemList in m_MainUI. SetItemEquip puts an item into the selected slot. Once both slots
 * hold items with non-empty SIDs, a rate check fills in the success rate and cost and enables the
 * reinforce button. OnReinforce compares gold with the displayed cost and opens the result popup.
 * On Done, Init clears the panel, and the base item is fetched again and put back if it is still
 * below level 5.
 */
using UnityEngine;
using System.Collections;

public class EquipmentReinforceInfoUI : MonoBehaviour
{
    #region InspectorVariable
    /// <summary>
    /// The list that items come from; emptied slots hand their SID back to it through
    /// AddEquipItemData.
    /// </summary>
    public EquipItemList    m_MainUI                                ;

    #region  BaseItem_Variable
    public UILabel          m_baseItemName                          ;
    public UILabel          m_baseItem_MainOption                   ;
    public UILabel          m_baseItem_SubOption1                   ;
    public UILabel          m_baseItem_SubOption2                   ;
    #endregion

    #region  MaterialItem_Variable
    public UILabel          m_materialItemName                      ;
    public UILabel          m_materialItem_MainOption               ;
    public UILabel          m_materialItem_SubOption1               ;
    public UILabel          m_materialItem_SubOption2               ;
    #endregion

    public UILabel          m_SuccessRate                           ;

    public UISprite         m_baseItemGrade                         ;
    public UISprite         m_baseItemGrade_BG                      ;
    public UISprite         m_baseItem                              ;

    public UISprite         m_materialItemGrade                     ;
    public UISprite         m_materialItemGrade_BG                  ;
    public UISprite         m_materialItem                          ;

    
    public GameObject       baseItemObj                             ;
    public GameObject       materialItemObj                         ;

    public UISprite[]       selectecSprites                         ;
    public UILabel          reinforceCost                           ;
    /// <summary>
    /// Placeholder labels indexed by eSelectSlot, shown while the matching slot is empty.
    /// </summary>
    public UILabel[]        emptyLabel                              ;
    #endregion

    #region Enum
    /// <summary>
    /// The values double as indexes into m_Item, selectecSprites and emptyLabel; MaxCount sizes
    /// m_Item.
    /// </summary>
    public enum eSelectSlot
    {
        eBaseItem,
        eMaterialItem,

        MaxCount
    }

    /// <summary>
    /// MaxCount means no rate check has succeeded since the last Init; _UpdateSuccessRate sets
    /// eRateCheckPacket, which OnReinforce requires.
    /// </summary>
    public enum ePacketStep
    {
        eRateCheckPacket,
        eReinforcePacket,

        MaxCount,
    }
    #endregion

    #region localvariable
    private eSelectSlot     m_currselectedSlot;
    private ePacketStep     m_currPacketStep;

    /// <summary>
    /// Receives the result of ReinforceResultPopup; created in OnActive.
    /// </summary>
    protected PopupStd.ResultHandle         m_itemReinforceResultHandle;
    /// <summary>
    /// True only after a successful rate-check reply. UpdateUI copies it to reinforceBtn.isEnabled,
    /// and emptying a slot or OnDeactive sets it back to false.
    /// </summary>
    private bool reinforcealeState;
    public UIButton reinforceBtn;

    /// <summary>
    /// Callback given to the gold purchase popup; OnPopupResult ignores the result.
    /// </summary>
    protected PopupStd.ResultHandle         m_PoupResult;
    #endregion

    #region Variable
    EquipItemDynamicData[] m_Item    = new EquipItemDynamicData[(int)eSelectSlot.MaxCount];
    /// <summary>
    /// An item at this reinforce level or higher is not put back into the base slot after a
    /// reinforcement.
    /// </summary>
    private readonly int reinforceMaxLV = 5;
    #endregion

    #region life_cycle

    public void OnActive()
    {
        Init();

        m_itemReinforceResultHandle = new PopupStd.ResultHandle(OnReinforcePopup);
    }

    /// <summary>
    /// Calls SetUsedItem with false for the SID of each item still held, then drops it, so closing
    /// the panel releases both slots.
    /// </summary>
    public void OnDeactive()
    {

        if (m_Item[(int)eSelectSlot.eBaseItem] != null)
        {
            CRSystem.eej.efe.SetUsedItem(m_Item[(int)eSelectSlot.eBaseItem].SID, false);
            m_Item[(int)eSelectSlot.eBaseItem] = null;
        }

        if (m_Item[(int)eSelectSlot.eMaterialItem] != null)
        {
            CRSystem.eej.efe.SetUsedItem(m_Item[(int)eSelectSlot.eMaterialItem].SID, false);
            m_Item[(int)eSelectSlot.eMaterialItem] = null;
        }

        NNUtil.SetActive(emptyLabel[(int)eSelectSlot.eBaseItem].gameObject, true);
        NNUtil.SetActive(emptyLabel[(int)eSelectSlot.eMaterialItem].gameObject,true);

        reinforcealeState = false;
    }
    #endregion

    private void Init()
    {
        m_PoupResult            = new PopupStd.ResultHandle(OnPopupResult);
        m_currselectedSlot      = eSelectSlot.eBaseItem;

        m_baseItemName.text             = string.Empty;
        m_baseItem_MainOption.text      = string.Empty;
        m_baseItem_SubOption1.text      = string.Empty;
        m_baseItem_SubOption2.text      = string.Empty;

        m_materialItemName.text         = string.Empty;
        m_materialItem_MainOption.text  = string.Empty;
        m_materialItem_SubOption1.text  = string.Empty;
        m_materialItem_SubOption2.text  = string.Empty;

        // The success-rate label starts as the localized format filled with 0.
        m_SuccessRate.text              = string.Format(Localization.instance.Get("ReinforceSuccessRate"), 0);
        reinforceCost.text              = string.Empty;

        m_baseItemGrade.spriteName      = string.Empty;
        m_baseItemGrade_BG.spriteName   = string.Empty;
        m_baseItem.spriteName           = string.Empty;

        m_materialItemGrade.spriteName      = string.Empty;
        m_materialItemGrade_BG.spriteName   = string.Empty;
        m_materialItem.spriteName           = string.Empty;

        NNUtil.SetActive(baseItemObj, false);
        NNUtil.SetActive(materialItemObj, false);

        emptyLabel[(int)eSelectSlot.eBaseItem].text       = Localization.instance.Get("Emptyslot1");
        emptyLabel[(int)eSelectSlot.eMaterialItem].text   = Localization.instance.Get("Emptyslot2");

        NNUtil.SetActive(emptyLabel[(int)eSelectSlot.eBaseItem].gameObject, true);
        NNUtil.SetActive(emptyLabel[(int)eSelectSlot.eMaterialItem].gameObject, true);

        m_currselectedSlot  = eSelectSlot.eBaseItem;
        // No rate check yet, so OnReinforce will not open the result popup until a new check
        // succeeds.
        m_currPacketStep    = ePacketStep.MaxCount;

        for(int i = 0; i < (int)eSelectSlot.MaxCount; i++)
        {
            m_Item[i] = null;
        }

        // With all slots null, GetEmptySlot returns the base slot, so the selection starts there.
        UpdateUI();
    }

    #region POPUP_RESULT
    private void OnPopupResult(PopupResult Result)
    {

    }
    #endregion

    #region UI_Controll
    /// <summary>
    /// The selection always moves to the first empty slot, or to the base slot when both are full.
    /// </summary>
    private void UpdateUI()
    {
        SetSelectdSlot((eSelectSlot)GetEmptySlot());

        reinforceBtn.isEnabled = reinforcealeState;
    }

    private void UpdateSelectedSlot()
    {
        // Works only for two slots: base (0) gives 1 and material (1) gives 0, which is the sprite
        // to hide.
        int diff = 1 - (int)m_currselectedSlot; 

        NNUtil.SetActive(selectecSprites[(int)m_currselectedSlot].gameObject, true );
        NNUtil.SetActive(selectecSprites[diff].gameObject               , false);
    }
    #endregion

    #region SelectSlot
    /// <summary>
    /// Returns the first null slot index; for example, base filled and material empty gives 1. With
    /// both slots filled it falls back to the base slot.
    /// </summary>
    private int GetEmptySlot()
    {
        for (int i = 0; i < (int)eSelectSlot.MaxCount; i++)
        {
            if (m_Item[i] == null)
                return i;
        }

        return (int)eSelectSlot.eBaseItem;
    }

    private void SetSelectdSlot(eSelectSlot eslot)
    {
        m_currselectedSlot = eslot;
        UpdateSelectedSlot();
    }

    public eSelectSlot currselectedSlot
    {
        get { return m_currselectedSlot; }
    }
    #endregion

    #region Button_Callback
    /// <summary>
    /// Selecting a slot that already holds an item also empties it, which sends the item back to
    /// the list.
    /// </summary>
    private void OnBaseSlot()
    {
        SetSelectdSlot(eSelectSlot.eBaseItem);

        if(!CheckEmptySlot(eSelectSlot.eBaseItem))
        {
            SetSlotEmpty(eSelectSlot.eBaseItem);
        }


    }

    private void OnMaterialSlot()
    {
        SetSelectdSlot(eSelectSlot.eMaterialItem);

        if (!CheckEmptySlot(eSelectSlot.eMaterialItem))
        {
            SetSlotEmpty(eSelectSlot.eMaterialItem);
        }
    }
    #endregion

    #region GameLogic
    public EquipItemDynamicData GetItemByCurrSlot()
    {
        return m_Item[(int)currselectedSlot];
    }

    public EquipItemDynamicData GetItemBySlot(eSelectSlot eslotpos)
    {
        return m_Item[(int)eslotpos];
    }

    /// <summary>
    /// Routes by m_currselectedSlot, so the slot chosen by the last UpdateUI or slot button
    /// receives the item.
    /// </summary>
    public void SetItemEquip(EquipItemDynamicData itemData)
    {
        switch(m_currselectedSlot)
        {
            case eSelectSlot.eBaseItem:
                SetBaseItem(itemData);
                break;
            case eSelectSlot.eMaterialItem:
                SetMaterialItem(itemData);
                break;
        }
    }

    private void SetBaseItem(EquipItemDynamicData itemData)
    {
        m_Item[(int)eSelectSlot.eBaseItem] = itemData;

        System.Text.StringBuilder strbuild = new System.Text.StringBuilder();

        strbuild.Append(Localization.instance.Get(itemData.staticData.itemName));
        if(itemData.reinforceLV > 0)
            strbuild.Append(" +{0}");

        // Adds +level only above level 0, so level 2 shows Name +2.
        m_baseItemName.text = string.Format(strbuild.ToString(), itemData.reinforceLV);

        string strtemp = string.Format(Localization.instance.Get(itemData.staticData.mainOption.Description), itemData.GetMainOptionValueDesc());
        m_baseItem_MainOption.text = strtemp;

        strtemp = string.Format(Localization.instance.Get(itemData.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)), itemData.GetOptionVal_Desc_1());
        // A formatted sub-option equal to the text SubOptionDesc_0 is shown as empty.
        m_baseItem_SubOption1.text = strtemp == "SubOptionDesc_0" ? string.Empty : strtemp;

        strtemp = string.Format(Localization.instance.Get(itemData.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)), itemData.GetOptionVal_Desc_2());
        m_baseItem_SubOption2.text = strtemp == "SubOptionDesc_0" ? string.Empty : strtemp;
        m_baseItem.spriteName           = itemData.staticData.iconFileName;
        m_baseItemGrade.spriteName      = string.Format("img_grade_{0}"    , itemData.itemGrade.ToString());
        m_baseItemGrade_BG.spriteName   = string.Format("img_grade_{0}_bg" , itemData.itemGrade.ToString());
        
        NNUtil.SetActive(baseItemObj, true);

        NNUtil.SetActive(emptyLabel[(int)eSelectSlot.eBaseItem].gameObject, false);

        // The rate check starts only when both slots hold items; it is started by method name, so
        // the string must match _SendCheckSuccessRate.
        if (CheckSendReinforceRate())
            StartCoroutine("_SendCheckSuccessRate");

        // Moves the selection to the next empty slot, so the next pick goes to the material slot
        // when it is empty.
        UpdateUI();
    }

    /// <summary>
    /// Mirrors SetBaseItem for the material slot.
    /// </summary>
    private void SetMaterialItem(EquipItemDynamicData itemData)
    {

        m_Item[(int)eSelectSlot.eMaterialItem] = itemData;

        System.Text.StringBuilder strbuild = new System.Text.StringBuilder();

        strbuild.Append(Localization.instance.Get(itemData.staticData.itemName));
        if (itemData.reinforceLV > 0)
            strbuild.Append(" +{0}");

        m_materialItemName.text = string.Format(strbuild.ToString(), itemData.reinforceLV);

        string strtemp = string.Format(Localization.instance.Get(itemData.staticData.mainOption.Description), itemData.GetMainOptionValueDesc());
        m_materialItem_MainOption.text = strtemp;

        strtemp = string.Format(Localization.instance.Get(itemData.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)), itemData.GetOptionVal_Desc_1());
        m_materialItem_SubOption1.text = strtemp == "SubOptionDesc_0" ? string.Empty : strtemp;

        strtemp = string.Format(Localization.instance.Get(itemData.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)), itemData.GetOptionVal_Desc_2());
        m_materialItem_SubOption2.text = strtemp == "SubOptionDesc_0" ? string.Empty : strtemp;

        m_materialItem.spriteName           = itemData.staticData.iconFileName;
        m_materialItemGrade.spriteName      = string.Format("img_grade_{0}"    , itemData.itemGrade.ToString());
        m_materialItemGrade_BG.spriteName   = string.Format("img_grade_{0}_bg" , itemData.itemGrade.ToString());

        NNUtil.SetActive(materialItemObj, true);
        NNUtil.SetActive(emptyLabel[(int)eSelectSlot.eMaterialItem].gameObject, false);

        if (CheckSendReinforceRate())
            StartCoroutine("_SendCheckSuccessRate");

        UpdateUI();
    }

    /// <summary>
    /// string.Compare against an empty string is above 0 for any non-empty string and below 0 for
    /// null, so this is true only when both SIDs are non-null and non-empty.
    /// </summary>
    public bool CheckSendReinforceRate()
    {
        if (m_Item[(int)eSelectSlot.eBaseItem] == null ||
            m_Item[(int)eSelectSlot.eMaterialItem] == null)
            return false;

        if ((string.Compare(m_Item[(int)eSelectSlot.eBaseItem].SID, string.Empty) > 0) &&
             string.Compare(m_Item[(int)eSelectSlot.eMaterialItem].SID, string.Empty) > 0)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region ServerSendData
    /// <summary>
    /// Asks the server for the success rate and cost of the current pair. The for loop runs once,
    /// and break is its early exit. Network errors and failed replies leave the button state and
    /// labels as they were. UpdateUI and the loading release run on every path.
    /// </summary>
    private IEnumerator _SendCheckSuccessRate()
    {
        Loading.Create("_SendCheckSuccessRate");
        for (; ; )
        {
            NetQuery.EquipReinforce Query = new NetQuery.EquipReinforce();

            Query.Add(m_Item[(int)eSelectSlot.eBaseItem].SID, m_Item[(int)eSelectSlot.eMaterialItem].SID, 0);

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(Query, dispatcherResult, true));

            if (dispatcherResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("NetQuery.EquipReinforce networkError");

                break;
            }

            if (!dispatcherResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("NetQuery.EquipReinforce Fail : " + dispatcherResult.errorCode);

                break;
            }

            NetRecive.EquipReinforce recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipReinforce>();
            _UpdateSuccessRate(recivePacket);
            // Only a successful reply enables reinforcing; UpdateUI below applies this to the
            // button.
            reinforcealeState = true;
            break;
        }

        UpdateUI();
        Loading.ReleaseObject();

    }

    /// <summary>
    /// The cost is written to the label as plain digits because OnReinforce parses that text back
    /// to an int.
    /// </summary>
    private void _UpdateSuccessRate(NetRecive.EquipReinforce reciveData)
    {
        m_SuccessRate.text = string.Format(Localization.instance.Get("ReinforceSuccessRate"), reciveData.m_reinforceRate);
        reinforceCost.text = reciveData.m_reinforceCost.ToString();

        m_currPacketStep = ePacketStep.eRateCheckPacket;
    }
    #endregion

    #region Button_Callback
    private void OnReinforce()
    {
        // An empty cost label means no rate check has succeeded since the slots last changed, so
        // nothing happens.
        if (string.IsNullOrEmpty(reinforceCost.text))
            return;

        // Too little gold opens a prompt whose OK handler is OnBuyGold, given by name.
        if (PlayerDataBase.instance.Gold < int.Parse(reinforceCost.text))
        {
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
            return;
        }

        // Both items and a completed rate check are required before the result popup opens.
        if(CheckSendReinforceRate() && m_currPacketStep == ePacketStep.eRateCheckPacket)
        {
            ReinforceResultPopup.Create(m_Item[(int)eSelectSlot.eBaseItem].SID, m_Item[(int)eSelectSlot.eMaterialItem].SID, m_itemReinforceResultHandle);
        }
    }

    private void OnReinforcePopup(PopupResult Result)
    {
        if (Result.resultType == PopupResult.eResultType.Done)
        {
            // The base SID must be read before Init nulls m_Item.
            string SID = Checkagainreinforce();
            Init();
            // Reloads the list and may put the same base item back for another attempt.
            StartCoroutine(UpdateServerItemAndReinforceItemAgainEquip(SID));
        }
    }
    #endregion

    #region InitSlot
    public bool CheckEmptySlot(eSelectSlot slotpos)
    {
        if (m_Item[(int)slotpos] == null)
            return true;

        return false;
    }

    /// <summary>
    /// Blanks the slot's labels and sprites, returns its item to m_MainUI by SID, then nulls the
    /// slot; the SID must be read before the slot is nulled. Clearing the rate and cost labels
    /// makes OnReinforce return early until a new check succeeds.
    /// </summary>
    private void SetSlotEmpty(eSelectSlot slotpos)
    {
        if (slotpos == eSelectSlot.eBaseItem)
        {
            m_baseItemName.text             = string.Empty;
            m_baseItem_MainOption.text      = string.Empty;
            m_baseItem_SubOption1.text      = string.Empty;
            m_baseItem_SubOption2.text      = string.Empty;

            m_baseItem.spriteName           = string.Empty;
            m_baseItemGrade.spriteName      = string.Empty;
            m_baseItemGrade_BG.spriteName   = string.Empty;

            NNUtil.SetActive(baseItemObj, false);
        }
        else
        {
            m_materialItemName.text         = string.Empty;
            m_materialItem_MainOption.text  = string.Empty;
            m_materialItem_SubOption1.text  = string.Empty;
            m_materialItem_SubOption2.text  = string.Empty;

            m_materialItem.spriteName           = string.Empty;
            m_materialItemGrade.spriteName      = string.Empty;
            m_materialItemGrade_BG.spriteName   = string.Empty;

            NNUtil.SetActive(materialItemObj, false);
        }

        NNUtil.SetActive(emptyLabel[(int)slotpos].gameObject, true);

        m_MainUI.AddEquipItemData(m_Item[(int)slotpos].SID);

        m_Item[(int)slotpos] = null;

        m_MainUI.SetTabState(LobbyEquipmentPage.eTabState.eItemReinforce);
        m_SuccessRate.text  = string.Empty;
        reinforceCost.text  = string.Empty;

        reinforcealeState = false;
        UpdateUI();
    }
    #endregion

    #region Buy Gold
    /// <summary>
    /// Offline mode shows the offline failure popup; otherwise the gold shop opens with
    /// m_PoupResult as its callback.
    /// </summary>
    private void OnBuyGold()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        Vector3 goldpos = new Vector3(0, 0, -400);
        
        GoldMain.Create(m_PoupResult, goldpos);
    }
    #endregion

    #region RefreshUI_Logic
    /// <summary>
    /// Assumes the base slot holds an item, which OnReinforce checks before the result popup can
    /// report Done.
    /// </summary>
    private string Checkagainreinforce()
    {
        return m_Item[(int)eSelectSlot.eBaseItem].SID;
    }

    /// <summary>
    /// Waits for m_MainUI to reload the item list, then looks the SID up again to get its new
    /// level. Below reinforceMaxLV (for example level 4), the item returns to the base slot and is
    /// removed from the list data and view so it is not shown twice. At level 5 the base slot stays
    /// empty, and because the material slot is empty after Init, no rate check starts here.
    /// </summary>
    public IEnumerator UpdateServerItemAndReinforceItemAgainEquip(string SID)
    {
        Loading.Create("UpdateServerItemAndReinforceItemAgainEquip");
        
        yield return StartCoroutine(m_MainUI.SendPacketEquipItemListInfo());

        if (SID != string.Empty)
        {
            EquipItemDynamicData currItemdata = CRSystem.eej.efe.GetItembyIdx(SID);

            if (currItemdata.reinforceLV < reinforceMaxLV)
            {
                SetBaseItem(currItemdata);

                m_MainUI.RemoveEquipItemData(SID);
                m_MainUI.RemoveEquipItemList(SID);
            }
        }

        Loading.ReleaseObject();

        m_MainUI.scrollReposition();
    }
    #endregion
}
