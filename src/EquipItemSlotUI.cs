/*
 * Shows the player's two equipment sub-slots, Slot_sub1 and Slot_sub2. For each slot it draws the
 * item icon and grade sprites, and it also shows the selection highlight and whether the second
 * slot is locked. OnActive clears the sprites and reads the slot states and the unlock cost. It
 * asks the server for slot info when the cached items differ from PlayerDataBase, then draws each
 * slot from PlayerDataBase. Unlocking Slot_sub2 goes through a popup and then RequestUnlockSlot,
 * which writes the new state and trophy count back into PlayerDataBase. Arrays here are indexed by
 * (int)eSlotType, so the slot values used must fall in 0..1.
 */
using UnityEngine;
using System.Collections;
using static EquipSlotDefines;
using EquipItem;

public class EquipItemSlotUI : MonoBehaviour
{
    /// <summary>
    /// Highlight sprites indexed by (int)eSlotType; SetSelectSlot shows the selected one and hides
    /// the other.
    /// </summary>
    public UISprite[]   selectedslotSprite                  ;

    public UILabel  OpenSlotCost                            ;
    public GameObject   UnlockObject                        ;
    public GameObject   LockObject                          ;

    /// <summary>
    /// OnActive does not reset this, so reopening the panel restores the last selection.
    /// </summary>
    private eSlotType   m_selectedSlot                      ;
    /// <summary>
    /// Starts at MaxCount; SetSelectSlot overwrites it only for Slot_sub1 or Slot_sub2, and for any
    /// other value the previous value stays.
    /// </summary>
    private eSlotType   notselectSlotpos = eSlotType.MaxCount;

    public   eSlotType  selecedSlot
    {
        get { return m_selectedSlot; }
        set { m_selectedSlot = value; }
    }

    #region ItemDataInfo
    public UISprite ItemIcon_1                              ;
    public UISprite ItemGrade_1                             ;
    public UISprite ItemGradeBG_1                           ;

    public UISprite ItemIcon_2                              ;
    public UISprite ItemGrade_2                             ;
    public UISprite ItemGradeBG_2                           ;

    /// <summary>
    /// Per-slot item roots indexed by (int)eSlotType; SetEquipItemUI shows one only when its slot
    /// has an item with a non-empty SID.
    /// </summary>
    public GameObject[] Itemobj                             ;
    #endregion

    public EquipSlotTooltip ItemTooltipUI                   ;

    #region ServerSendData
    /// <summary>
    /// Cached lock states for the two slots, refreshed from PlayerDataBase in OnActive and
    /// SetSlotState; the unlock and tooltip handlers read only this cache.
    /// </summary>
    private eSlotState[] m_slotStateArr                     = new eSlotState[2];
    /// <summary>
    /// Compared by reference with PlayerDataBase's items in OnActive to decide whether slot info
    /// must be requested from the server.
    /// </summary>
    private EquipItemDynamicData[] m_Item                   = new EquipItemDynamicData[2];
    #endregion

    /// <summary>
    /// Trophy price for unlocking Slot_sub2, re-read from EquipItemDataBase on each OnActive and
    /// checked against PlayerDataBase.instance.Trophy in OnClickUnlock.
    /// </summary>
    private int unlockCost;


    #region GETSET

    #endregion

    #region life_cycle
    public void OnActive()
    {
        // Clears every icon and hides every item root first, so a slot with no item shows nothing
        // left over from the previous activation.
        UIItemInit();
        ItemTooltipUI.OnActive();
       
        // Reapplies the highlight for the kept m_selectedSlot.
        SetSelectSlot(m_selectedSlot);

        m_slotStateArr[(int)eSlotType.Slot_sub1] = PlayerDataBase.instance.GetSlotState(eSlotType.Slot_sub1);
        m_slotStateArr[(int)eSlotType.Slot_sub2] = PlayerDataBase.instance.GetSlotState(eSlotType.Slot_sub2);

        unlockCost          = EquipItemDataBase.instance.m_EquipItemCost.ExtendSlotTrophy;
        OpenSlotCost.text   = unlockCost.ToString();

        // Re-reads the states stored just above and sets the lock and unlock objects for
        // Slot_sub2.
        SetSlotState();

        // Reference comparison: any difference starts a server request whose reply rebuilds
        // PlayerDataBase and redraws both slots through _UpdateDriverSlotInfo.
        if (m_Item[(int)eSlotType.Slot_sub1]    != PlayerDataBase.instance.GetEquipItemBySlot(eSlotType.Slot_sub1) ||
            m_Item[(int)eSlotType.Slot_sub2]    != PlayerDataBase.instance.GetEquipItemBySlot(eSlotType.Slot_sub2)
            )
        {
            SendSlotInfo();
        }

        // Draws both slots from the current PlayerDataBase right away; a pending server reply
        // redraws them again once it completes.
        for (int i = 0; i < 2;i++ )
        {
            SetEquipItemUI(PlayerDataBase.instance.GetEquipItemBySlot((eSlotType)i), (eSlotType)i);
        }
    }

    private void UIItemInit()
    {
        ItemIcon_1.spriteName   = string.Empty;
        ItemGrade_1.spriteName  = string.Empty;
        ItemGradeBG_1.spriteName= string.Empty;

        ItemIcon_2.spriteName   = string.Empty;
        ItemGrade_2.spriteName  = string.Empty;
        ItemGradeBG_2.spriteName= string.Empty;

        for(int i = 0; i < Itemobj.Length; i ++)
        {
            NNUtil.SetActive(Itemobj[i], false);
        }

    }
    #endregion

    #region GameLogic
    /// <summary>
    /// Shows exactly one of the two objects: true shows LockObject, false shows UnlockObject.
    /// </summary>
    public void SetSlotLockState(bool isLock)
    {
        NGUITools.SetActive(UnlockObject, !isLock);
        NGUITools.SetActive(LockObject, isLock);
    }

    /// <summary>
    /// Stores the selection and toggles the two highlight sprites; for example, Slot_sub1 shows
    /// selectedslotSprite[(int)Slot_sub1] and hides the Slot_sub2 sprite.
    /// </summary>
    public void SetSelectSlot(eSlotType slotpos)
    {
        m_selectedSlot      = slotpos;

        switch (slotpos)
        {
            case eSlotType.Slot_sub1:
                notselectSlotpos = eSlotType.Slot_sub2;
                break;
            case eSlotType.Slot_sub2:
                notselectSlotpos = eSlotType.Slot_sub1;
                break;
        }

        NGUITools.SetActive(selectedslotSprite[(int)slotpos].gameObject, true);
        NGUITools.SetActive(selectedslotSprite[(int)notselectSlotpos].gameObject, false);
    }
    #endregion

    #region ServerSendData

    #region OpenSlotProcess
    /// <summary>
    /// Works from the cached state. While Slot_sub2 is locked it opens either the unlock
    /// confirmation (enough trophies) or the buy-trophy prompt; once the slot is unlocked, pressing
    /// it selects Slot_sub2.
    /// </summary>
    private void OnClickUnlock()
    {
        if(m_slotStateArr[(int)eSlotType.Slot_sub2] == eSlotState.Lock)
        {
            if (PlayerDataBase.instance.Trophy >= unlockCost)
            {
                // The OK handler is given by its name, OnUnlockSlotOK, together with this
                // gameObject; unlockCost is passed along in the object array.
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnUnlockSlotOK", null, "UnlockSlot", new object[] { unlockCost });
            }
            else
            {
                // Too few trophies: OK goes to OnBuyTrophy, named the same way.
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyTrophy", null, "ShortTrophy");
            }
        }
        else
        {
            // Once the slot is unlocked, this selects Slot_sub2 and switches the highlight
            // sprites through SetSelectSlot.
            m_selectedSlot      = eSlotType.Slot_sub2;
            notselectSlotpos    = eSlotType.Slot_sub1;
            SetSelectSlot(eSlotType.Slot_sub2);
        }
    }

    /// <summary>
    /// Does nothing when Slot_sub1 is already selected; otherwise moves the highlight.
    /// </summary>
    private void OnSelectSlot01()
    {
        if (m_selectedSlot == eSlotType.Slot_sub1)
            return;

        SetSelectSlot(eSlotType.Slot_sub1);
    }

    /// <summary>
    /// Same as OnSelectSlot01 for Slot_sub2; it does not look at the lock state.
    /// </summary>
    private void OnSelectSlot02()
    {
        if (m_selectedSlot == eSlotType.Slot_sub2)
            return;

        SetSelectSlot(eSlotType.Slot_sub2);
    }
    #endregion

    #region TooltipControll
    /// <summary>
    /// Fills the tooltip for Slot_sub1 from PlayerDataBase and shows it; a null item shows nothing.
    /// Unlike Slot_sub2, there is no lock check here.
    /// </summary>
    private void OnTooltip_Slot1()
    {
        if (ItemTooltipUI == null)
            return;

        EquipItemDynamicData itemdata = PlayerDataBase.instance.GetEquipItemBySlot(eSlotType.Slot_sub1);

        if (itemdata == null)
            return;

        ItemTooltipUI.SetTooltip(itemdata, (int)eSlotType.Slot_sub1);
        ItemTooltipUI.OnPress();
    }

    private void OnTooltip_Slot2()
    {
        if (ItemTooltipUI == null)
            return;

        // A locked Slot_sub2 never shows a tooltip, judged by the cached state.
        if (m_slotStateArr[(int)eSlotType.Slot_sub2] == eSlotState.Lock)
        {
            return;
        }

        EquipItemDynamicData itemdata = PlayerDataBase.instance.GetEquipItemBySlot(eSlotType.Slot_sub2);

        if (itemdata == null)
            return;

        ItemTooltipUI.SetTooltip(itemdata, (int)eSlotType.Slot_sub2);
        ItemTooltipUI.OnPress();
    }

    /// <summary>
    /// Hides the panel of the slot last passed to SetTooltip.
    /// </summary>
    private void OnRelease()
    {
        if (ItemTooltipUI == null)
            return;

        ItemTooltipUI.OnRelease();

    }

    #endregion

    /// <summary>
    /// Refreshes both cached states from PlayerDataBase; only Slot_sub2's state drives the lock
    /// visuals.
    /// </summary>
    public void SetSlotState()
    {
        for (int i = 0; i < 2;i ++)
        {
            eSlotType eslot = (eSlotType)i;
            m_slotStateArr[i] = PlayerDataBase.instance.GetSlotState((eSlotType)i);

            if(eslot == eSlotType.Slot_sub2)
                SetSlotLockState(m_slotStateArr[i] == eSlotState.Lock ? true : false);
        }
    }

    /// <summary>
    /// Applies the lock visuals from the cached Slot_sub2 state without re-reading PlayerDataBase.
    /// </summary>
    private void UpdateSlotState()
    {
        bool state = false;

        if (m_slotStateArr[(int)eSlotType.Slot_sub2] == eSlotState.Lock)
            state = true;

        SetSlotLockState(state);
    }

    #region Buy Trophy
    /// <summary>
    /// In offline mode only the offline failure popup appears; otherwise the trophy shop opens for
    /// the account in HTTP.instance.accountSeq.
    /// </summary>
    private void OnBuyTrophy()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        Vector3 trophypos = new Vector3(0, 0, -150);
        ShopTrophy.Create(trophypos, HTTP.instance.accountSeq);
    }
    #endregion

    #region ExtendLobbySlotProcess
    private void OnUnlockSlotOK()
    {
        // The value from CRSystem.eej.dod() becomes the serveridx argument of the request.
        StartCoroutine(RequestUnlockSlot(CRSystem.eej.dod()));
    }

    /// <summary>
    /// Buys Slot_sub2 from the server while a loading indicator is up. On success the slot becomes
    /// UnLock in PlayerDataBase and the visuals refresh; on failure nothing changes. The loading
    /// indicator is released in both cases.
    /// </summary>
    private System.Collections.IEnumerator RequestUnlockSlot(int serveridx)
    {
        Loading.Create("RequestUnlockSlot");

        NetQuery.BuyEquipSlot Query = new NetQuery.BuyEquipSlot();

        Query.Add(serveridx, (int)eSlotType.Slot_sub2);

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();

        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(Query, dispatcherResult, true));

        if (dispatcherResult.isSuccess)
        {
            UnlockSlotCompleteServer((int)eSlotType.Slot_sub2);

            NetRecive.BuyEquipSlot recivePacket = dispatcherResult.GetReciveData<NetRecive.BuyEquipSlot>();
            // Spent trophies are the local count minus the count in the reply; for example, 500
            // before and 300 in the reply logs 200. This must be computed before the next line
            // overwrites Trophy.
            long useTrophy = PlayerDataBase.instance.Trophy - recivePacket.m_trophy;

            PlayerDataBase.instance.Trophy = recivePacket.m_trophy;

            Generic_HTTP_Log.EquipUnlockSlot(useTrophy, recivePacket.m_trophy);
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// Writes the state into PlayerDataBase first so SetSlotState reads it back into the cache and
    /// switches to UnlockObject.
    /// </summary>
    private void UnlockSlotCompleteServer(int slotNo)
    {
        PlayerDataBase.instance.SetSlotState((eSlotType)slotNo, eSlotState.UnLock);
        SetSlotState();
    }
    #endregion

    #region Send
    public void SendSlotInfo()
    {
        StartCoroutine(_SendSlotInfo(CRSystem.eej.dod()));
    }

    /// <summary>
    /// Requests the full slot info; a successful reply replaces the slot data through
    /// _UpdateDriverSlotInfo, while a failed one only releases the loading indicator.
    /// </summary>
    public IEnumerator _SendSlotInfo(int serveridx)
    {
        Loading.Create("RequestUnlockSlot");

        NetQuery.SlotInfo Query = new NetQuery.SlotInfo();

        Query.new_Slot(serveridx);

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();

        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(Query, dispatcherResult, true));

        if (dispatcherResult.isSuccess)
        {
            NetRecive.SlotInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.SlotInfo>();
            _UpdateDriverSlotInfo(recivePacket);
        }

        Loading.ReleaseObject();
    }

    private void _UpdateDriverSlotInfo(NetRecive.SlotInfo reciveData)
    {

        // Both resets come before the loop, so a slot missing from the reply keeps the reset state
        // and item rather than stale data.
        PlayerDataBase.instance.ResetEquipItem();
        PlayerDataBase.instance.ResetSlotState();

        for(int i = 0; i < reciveData.Count;i ++)
        {
            // The reply's slot state is a bool, cast to eSlotState as true → 1 and false → 0.
            PlayerDataBase.instance.SetSlotState((eSlotType)reciveData.m_slotno(i), (eSlotState)(reciveData.m_slotstate(i) ? 1 : 0));

            EquipItem.EquipItemData equipItem = null;

            // An item index of 0 means the slot holds no item, so no static data lookup is made.
            if (reciveData.m_itemindex(i) != 0)
            {
                equipItem = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(reciveData.m_itemindex(i));
            }

            // A fresh object is made even for an empty slot. It is stored into PlayerDataBase only
            // when static data was found, but it is always passed to SetEquipItemUI.
            EquipItemDynamicData equipData = new EquipItemDynamicData();

            if (equipItem != null)
            {
                // Build fills the static part first; the per-instance fields below then come from
                // the reply.
                equipData.Build(equipItem);

                equipData.SID               = reciveData.m_Sid(i);
                equipData.reinforceLV       = reciveData.m_reinforceLV(i);
                equipData.itemGrade         = EquipItemDefines.StrToEnum.GetItemGrade(reciveData.m_Grade(i));
                equipData.staticData.itemName= reciveData.m_itemname(i);

                equipData.subOptionData.AddSubOption(reciveData.m_option_1(i));
                equipData.subOptionData.AddSubOption(reciveData.m_option_2(i));

                

                PlayerDataBase.instance.SetEquipItem(equipData, (eSlotType)reciveData.m_slotno(i));
            }

            SetEquipItemUI(equipData, (eSlotType)reciveData.m_slotno(i));
        }

        // After all reply entries are applied, the lock visuals refresh from PlayerDataBase and
        // the selection returns to Slot_sub1.
        SetSlotState();
        SetSelectSlot(eSlotType.Slot_sub1);
    }
    #endregion
    #endregion

    /// <summary>
    /// Hides the slot's item root when there is no item or its SID is empty. Otherwise it sets the
    /// icon from static data and the grade sprites from the grade's enum name: for a grade member G
    /// the names are img_grade_G and img_grade_G_bg. Slot values other than Slot_sub1 and Slot_sub2
    /// change nothing past the empty check.
    /// </summary>
    public void SetEquipItemUI(EquipItemDynamicData itemdata , eSlotType eslotpos)
    {
        if(itemdata == null || itemdata.SID.Equals(string.Empty))
        {
            NNUtil.SetActive(Itemobj[(int)eslotpos], false);
            return;
        }

        string gradeSpriteName      = string.Format("img_grade_{0}"     , itemdata.itemGrade.ToString());
        string gradeBGSpriteName    = string.Format("img_grade_{0}_bg"  , itemdata.itemGrade.ToString());

        switch (eslotpos)
        {
            case eSlotType.Slot_sub1:
                {
                    ItemIcon_1.spriteName   = itemdata.staticData.iconFileName;
                    ItemGrade_1.spriteName  = gradeSpriteName;
                    ItemGradeBG_1.spriteName= gradeBGSpriteName;

                    NNUtil.SetActive(Itemobj[(int)eslotpos], true);
                }
                break;
            case eSlotType.Slot_sub2:
                {
                    ItemIcon_2.spriteName   = itemdata.staticData.iconFileName;
                    ItemGrade_2.spriteName  = gradeSpriteName;
                    ItemGradeBG_2.spriteName= gradeBGSpriteName;

                    NNUtil.SetActive(Itemobj[(int)eslotpos], true);
                }
                break;
        }
    }
}
