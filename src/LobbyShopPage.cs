/*
 * Runs the lobby shop page, which shows held item counts, shows the chosen item's icon, name,
 * description and price, and buys items either through the game server or, offline, by recording
 * the purchase locally and raising the count. Each button handler sets itemType first and then
 * assigns selectItem, which redraws the item panel and re-checks the buy button. OnActive
 * subscribes to shop sync events, selects BestOil and starts _UpdateToolBoxUI, which fetches the
 * server item list, rebuilds counts through GetItemListCompleteServer and InitItemCount, then
 * redraws the two toolbox slots. A toolbox purchase returns a random index, and ItemDataBase
 * expands it into the item codes kept in selectedTBItemList. Those codes are shown in a
 * UIToolBoxInfo dialog that offers a rebuy at toolboxReBuyGold. Counts live in
 * UserItemData.itemInfo and gold in PlayerDataBase.instance.gold_f, and both are shared with the
 * rest of the game.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq; //추가
using System.Collections.Generic;
using static CRSystem;


public class LobbyShopPage : NNTabDialogPage
{
    /// <summary>
    /// Assigned in OnInitialize by casting parents to LobbyMain, so it stays null when the parent
    /// is some other type.
    /// </summary>
    protected LobbyMain m_MainMenu;

    /// <summary>
    /// All count, name, comment and cost labels are written through this pool. If the inspector
    /// leaves it unset, OnActive takes it from the same GameObject and calls Init before any label
    /// is written.
    /// </summary>
    public LocalizePool local;
    public GameObject couponButton;

    /// <summary>
    /// Cap on held count. CheckBuy greys the buy button at this count for every type but ToolBox,
    /// and OnBuyItem refuses the purchase with a popup.
    /// </summary>
    protected const int ItemBuyMaxCount = 99;

    /// <summary>
    /// Indexes into sprite; only SelectItem, the icon of the chosen item, is read here.
    /// </summary>
    public enum eSprite
    {
        SelectItem = 0,
        MAXCOUNT,
    };


    public enum eLabel
    {
        ToolBoxItem_1 = 0,
        ToolBoxItem_2,
        MAXCOUNT,
    };

    public enum eToolboxItemSprite
    {
        BestOil = 8, //ToolBox에 들어있는 아이템들의 번호
        Nos,
        Magnet,
        DoubleGold,
        EmergencyOil,
    };

    public UISprite[] sprite;
    public UISprite[] toolboxSprite;
    /// <summary>
    /// Toolbox slot labels, indexed by slot 0 or 1. ResetToolBoxUI always touches two slots, so
    /// this and the other slot arrays need at least two entries.
    /// </summary>
    public UILabel[] labels;

    public UISprite[] toolboxItemSprite;
    public UILabel[] toolboxItemLabel;
    public UISprite[] toolboxExBgSprite;

    /// <summary>
    /// Created in OnInitialize and handed to the tutorial and toolbox info dialogs. Their results
    /// reach OnPopFinished, which ignores them.
    /// </summary>
    protected PopupStd.ResultHandle m_PopHandle;

    /// <summary>
    /// OnActive unchecks every box and then checks index 0, so the array must not be empty.
    /// </summary>
    public UICheckbox[] checkBox;
    public UIButton buyButton;
    public bool bToolBoxBuy;


    /// <summary>
    /// Together with colliderSprite, switched between normal and greyed looks by
    /// _SetBuyButtonEnable.
    /// </summary>
    public UISprite buyBtnSprite;
    public UISprite colliderSprite;

    /// <summary>
    /// The retry count and the rebuy price are each kept as a plain copy and a verify copy. Their
    /// getters compare the two copies.
    /// </summary>
    private IntCrypto _toolboxReTryCountVerify = new IntCrypto(0);
    private IntCrypto _toolboxReTryCount = new IntCrypto(0);
    /// <summary>
    /// Both copies of the rebuy price start at 2000 until a server response replaces them.
    /// </summary>
    private IntCrypto _toolboxReBuyGoldVerify = new IntCrypto(2000);
    private IntCrypto _toolboxReBuyGold = new IntCrypto(2000);

    public int toolboxReTryCount
    {
        get
        {
            // If the two copies disagree, the value is rewritten as 0 through the setter, which
            // resets both copies. For example, plain 3 against verify 2 makes the getter return 0.
            if (_toolboxReTryCount.Get() != _toolboxReTryCountVerify.Get())
                toolboxReTryCount = 0;
            return _toolboxReTryCount.Get();
        }
        set
        {
            // The plain copy gets only the value. The verify copy gets the same value plus a
            // second argument made of the current tick count and a salt from CustomRandom.Range(0,
            // 1000).
            _toolboxReTryCount.Set(value);
            long time = DateTime.Now.Ticks;
            int salt = CustomRandom.Range(0, 1000);
            time += salt;
            _toolboxReTryCountVerify.Set(value, time);
        }
    }

    /// <summary>
    /// Price of a toolbox rebuy, which also serves as the toolbox display cost. It is filled from
    /// TreasureBoxMoney in the item list and buy responses and uses the same two-copy check as
    /// toolboxReTryCount.
    /// </summary>
    public int toolboxReBuyGold
    {
        get
        {
            if (_toolboxReBuyGold.Get() != _toolboxReBuyGoldVerify.Get())
                toolboxReBuyGold = 0;
            return _toolboxReBuyGold.Get();
        }
        set
        {
            _toolboxReBuyGold.Set(value);
            long time = DateTime.Now.Ticks;
            int salt = CustomRandom.Range(0, 1000);
            time += salt;
            _toolboxReBuyGoldVerify.Set(value, time);
        }
    }

    /// <summary>
    /// Placeholder shown in an empty toolbox slot. It has alpha 1 after ResetToolBoxUI and alpha 0
    /// once the slot is filled.
    /// </summary>
    public UISprite[] toolboxNonItemSprite;

    /// <summary>
    /// Used by OnBuyItem to buy the two packages, Package8 for OilPackage and Package7 for
    /// UserItempackage.
    /// </summary>
    public EventSale m_eventSale;
    /// <summary>
    /// Told to re-check its toolbox state each time the toolbox slots are redrawn or a purchase
    /// completes.
    /// </summary>
    public LobbyGameReadyButton readyButton;

    /// <summary>
    /// Gold prices that selectItem reads through a cast to long.
    /// </summary>
    public enum eItemCost
    {
        BestOil = 450,             // Best OIL
        Nos = 800,                 // Nos 
        Turbo = 300,               // Turbo
        Box = 600,                 // Tool Box
        OneShot = 500,             // One-Shot
        Emergency = 1500,          // Emergency
        FrontSensor = 350,         // Walkie-talkie
    }
    /// <summary>
    /// The current selection. OnBuyItem, the rebuy path and the CheckBuy call in selectItem read
    /// this field, not the value given to selectItem, so handlers set it first.
    /// </summary>
    public CRSystem.eItemType itemType = CRSystem.eItemType.BestOil; //왼쪽 아이템 리스트에 있는 아이템들의 타입.

    /// <summary>
    /// Item codes shown in the two toolbox slots. InitItemCount rebuilds it from held counts with
    /// at most two entries, and SetToolBoxItem replaces it with the codes the server rolled.
    /// </summary>
    private List<CRSystem.eItemCode> selectedTBItemList = new List<CRSystem.eItemCode>();


	protected override void Awake()
	{
		// Handle passed to each GoldMain.Create call. GoldPopResult does nothing with the result.
		m_GoldPopResultHandle = new PopupStd.ResultHandle(GoldPopResult);
	}

    public void GoldPopResult(PopupResult Result)
    {
    }

    private void OnPopFinished(PopupResult result)
    {
    }

    /// <summary>
    /// Held-count properties: each getter reads the shared item store, and each setter writes the
    /// store and the page's count label. InitItemCount and ResetItemCountUI assign values just read
    /// from the store, which serves to refresh the labels.
    /// </summary>
    public int bestOil
    {
        get
        {
            return UserItemData.itemInfo.GetItemCount(eItemCode.BestOil);
        }
        set
        {
            int bo = value;
            local.SetLabel("OilHave_Label", bo.ToString());
            UserItemData.itemInfo.SetItemCount(eItemCode.BestOil, bo);
        }
    }
    public int nos
    {
        get
        {
            return UserItemData.itemInfo.GetItemCount(eItemCode.Nos);
        }
        set
        {
            int n = value;
            local.SetLabel("NOSHave_Label", n.ToString());
            UserItemData.itemInfo.SetItemCount(eItemCode.Nos, n);
        }
    }
    public int turbo
    {
        get
        {
            return UserItemData.itemInfo.GetItemCount(eItemCode.Turbo);
        }
        set
        {
            int t = value;
            local.SetLabel("TurboHave_Label", t.ToString());
            UserItemData.itemInfo.SetItemCount(eItemCode.Turbo, t);
        }
    }
    public int toolbox
    {
        get
        {
            return UserItemData.itemInfo.GetItemCount(eItemCode.ToolBox);
        }
        set
        {
            // The toolbox count is kept at 0 or 1 and has no label. Assigning a ConsumeItem of -1
            // stores 0, and any index of 1 or more stores 1.
            int tl = Mathf.Clamp(value, 0, 1);
            UserItemData.itemInfo.SetItemCount(eItemCode.ToolBox, tl);
        }
    }
    public int oneShot
    {
        get
        {
            return UserItemData.itemInfo.GetItemCount(eItemCode.OneShot);
        }
        set
        {
            int o = value;
            local.SetLabel("OneShotHave_Label", o.ToString());
            UserItemData.itemInfo.SetItemCount(eItemCode.OneShot, o);
        }
    }
    public int emergency
    {
        get
        {
            return UserItemData.itemInfo.GetItemCount(eItemCode.Emergency);
        }
        set
        {
            int e = value;
            local.SetLabel("EmergencyHave_Label", e.ToString());
            UserItemData.itemInfo.SetItemCount(eItemCode.Emergency, e);
        }
    }
    public int frontSensor
    {
        get
        {
            return UserItemData.itemInfo.GetItemCount(eItemCode.FrontSensor);
        }
        set
        {
            int s = value;
            local.SetLabel("FrontSensorHave_Label", s.ToString());
            UserItemData.itemInfo.SetItemCount(eItemCode.FrontSensor, s);
        }
    }

    public string itemName
    {
        set
        {
            local.SetLocalize("ItemName_Label", value);
        }
    }
    public string itemComment
    {
        set
        {
            local.SetLocalize("ItemCommnet_Label", value);
        }
    }

    private long _itemCost;
    /// <summary>
    /// A value of -1 marks items bought outside this page, Trophy and Gold, and shows the localized
    /// "Buy" text in place of a number.
    /// </summary>
    public long itemCost
    {
        set
        {
            _itemCost = value;

            if (_itemCost == -1)
            {
                string buy = Localization.instance.Get("Buy");
                local.SetLabel("Cost_Label", buy);
            }
            else
            {
                local.SetLabel("Cost_Label", _itemCost.ToString());
            }
        }
        get
        {
            return _itemCost;
        }
    }

    /// <summary>
    /// Opens a fixed notice page through NoticeUrl.Show, with true as the second argument.
    /// </summary>
    void OntrophyFreeCharge()
    {
        NoticeUrl.Show("http://notice.example/mobilenotice/game/", true);  
    }


    /// <summary>
    /// Write-only. It shows the icon and sets the name key, comment key and cost for the given
    /// type, then re-evaluates the buy button with itemType. A type with no case leaves the
    /// previous text and cost but still shows the icon.
    /// </summary>
    public CRSystem.eItemType selectItem
    {
        set
        {
            NGUITools.SetActiveSelf(sprite[(int)eSprite.SelectItem].gameObject, true);
            switch (value)
            {
                case CRSystem.eItemType.BestOil:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_1";
                    itemName = "BestOil";
                    itemComment = "HighGasExp";
                    itemCost = (long)eItemCost.BestOil;
                    break;
                case CRSystem.eItemType.Nos:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_2";
                    itemName = "Nos";
                    itemComment = "NOSExp";
                    itemCost = (long)eItemCost.Nos;
                    break;
                case CRSystem.eItemType.Turbo:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_7";
                    itemName = "Turbo";
                    itemComment = "TurboExp";
                    itemCost = (long)eItemCost.Turbo;
                    break;
                case CRSystem.eItemType.ToolBox:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_4";
                    itemName = "ToolBox";
                    itemComment = "ToolBoxExp";

                    // Both branches show toolboxReBuyGold as the price. Only the stored ToolBox
                    // count differs: 1 while the server reports failed receives (retry count above
                    // 0), otherwise 0. That count later decides whether OnBuyItem sends a retry.
                    if (toolboxReTryCount > 0) // 중앙 아이템 박스 receive_fail count
                    {
                        itemCost = toolboxReBuyGold;
                        UserItemData.itemInfo.SetItemCount(eItemCode.ToolBox, 1);
                    }
                    else
                    {
                        itemCost = toolboxReBuyGold;
                        UserItemData.itemInfo.SetItemCount(eItemCode.ToolBox, 0);
                    }
                    break;
                case CRSystem.eItemType.OneShot:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_5";
                    itemName = "OneShot";
                    itemComment = "OneShotExp";
                    itemCost = (long)eItemCost.OneShot;
                    break;
                case CRSystem.eItemType.Emergency:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_6";
                    itemName = "Emergency";
                    itemComment = "Efuel_exp";
                    itemCost = (long)eItemCost.Emergency;
                    break;
                case CRSystem.eItemType.FrontSensor:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_3";
                    itemName = "FrontSensor";
                    itemComment = "FrontSensorExp";
                    itemCost = (long)eItemCost.FrontSensor;
                    break;

                case CRSystem.eItemType.Trophy://Buytrophy
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon1_02";
                    itemName = "Buytrophy";
                    itemComment = "BuyTrophyComment"; //buy_trophy
                    // -1 makes the cost label read "Buy". CheckGold passes at any gold of -1 or
                    // more, but OnBuyItem sends these types to their own popups before any gold
                    // check.
                    itemCost = -1;
                    break;

                case CRSystem.eItemType.Gold://BuyGold
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon2_02";
                    itemName = "BuyGold";
                    itemComment = "BuyGoldComment"; //buy_Gold
                    itemCost = -1;
                    break;

				case CRSystem.eItemType.UserItempackage:
					sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon07";
					itemName = "UseItempackage";
					itemComment = "UseItempackageDesc";
					itemCost = 30000;
					break;

				case CRSystem.eItemType.OilPackage:
					sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon_6";
					itemName = "Oilpackage";
					itemComment = "OilPackageDesc";
					itemCost = 10000; 
					break;
            case CRSystem.eItemType.MAX_COUNT_ITEM_TYPE:
                    // This entry hides the icon and shows "EmptyKey" text at cost 0.
                    NGUITools.SetActiveSelf(sprite[(int)eSprite.SelectItem].gameObject, false);
                    itemName = "EmptyKey";
                    itemComment = "EmptyKey";
                    itemCost = 0;
                    break;
            }
            if (Glocalization.instance.spec.isDebugLog) Debug.Log("[selectItem : " + itemType);
            CheckBuy(itemType, itemCost);
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void OnInitialize()
    {
        base.OnInitialize();

        // The popup handle is created here, so dialogs opened before initialization would get a
        // null handle.
        m_PopHandle = new PopupStd.ResultHandle(OnPopFinished);

        m_MainMenu = parents as LobbyMain;
    }

    /// <summary>
    /// The order matters: local must exist before selectItem, whose setters write labels. The sync
    /// event refreshes counts while the page is open, and stopCheckingSync stays true until
    /// OnDeactive.
    /// </summary>
    public override void OnActive()
    {
        base.OnActive();
		
		UserItemData.Evnet_SyncShopItem += this.SyncItemCount;

        OfflineManager.instance.stopCheckingSync = true;

        if (local == null)
        {
            local = GetComponent<LocalizePool>();
            local.Init(); 
        }

        LobbyTopBarContents.instance.pageName = Localization.instance.Get("Shop");
        NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Shop);

        itemType = CRSystem.eItemType.BestOil; //container아이템을 클릭하기 전에는 bestoil.
        selectItem = CRSystem.eItemType.BestOil;


        // Selection resets to BestOil with the first checkbox checked, whatever was selected when
        // the page was left.
        foreach (UICheckbox c in checkBox)
        {
            c.isChecked = false;
        }
        checkBox[0].isChecked = true;

        StartCoroutine(_UpdateToolBoxUI());
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
		
		// Removes the handler OnActive added, so reopening the page does not stack a second
		// SyncItemCount call on each event.
		UserItemData.Evnet_SyncShopItem -= this.SyncItemCount;
        OfflineManager.instance.stopCheckingSync = false;
    }


    /// <summary>
    /// Rebuilds the local item store from the server list. ClearData first zeroes every count. Each
    /// entry's random index expands into one or more codes, and each code is set to that entry's
    /// count. Set replaces rather than adds, so a code reached by two entries keeps the later
    /// count. A null packet skips the rebuild, but labels are still refreshed.
    /// </summary>
    void GetItemListCompleteServer(NetRecive.ItemList itemList)
    {
        if (itemList != null)
        {
            if (UserItemData.itemInfo == null)
                UserItemData.itemInfo = new CRSystem.ItemInfo();

            UserItemData.itemInfo.ClearData(); //Toolbox Item 얻은 이후에 상점을 넘어가면 보유하고 있는 아이템 개수 0으로 만들기
            for (int i = 0; i < itemList.ItemList_Count; i++)
            {
                List<eItemCode> itemTypeList;

                int randomItemIndex = itemList.GetItemList(i);
                ItemDataBase.inst.GetItemIndexFromRandomIndex(randomItemIndex, out itemTypeList);

                for (int j = 0; j < itemTypeList.Count; ++j)
                {
                    eItemCode type= itemTypeList[j];
                    int count = itemList.GetItemCount(i);
                    UserItemData.itemInfo.SetItemCount(type, count); 

                    // Any code at or after TB_BestOil is a toolbox content, so holding one sets
                    // ToolBox to 1. For example, an entry expanding to two TB codes with count 1
                    // sets both to 1 and ToolBox to 1.
                    if (type >= eItemCode.TB_BestOil) //Toolbox Item 사용 여부에 관계없이 toolbox를 1개 얻었다면 툴박스 개수를 1로 바꾸어 준다.
                        UserItemData.itemInfo.SetItemCount(eItemCode.ToolBox, 1); 
                }
            }


            // The retry price and the failed-receive count both come from the same packet and feed
            // the ToolBox case of selectItem.
            toolboxReBuyGold = (int)itemList.TreasureBoxMoney;
            toolboxReTryCount = itemList.ReceiveFailPurchaseCount;
        }
        InitItemCount();
    }

	/// <summary>
	/// The sync flag is ignored; every event triggers a full recount.
	/// </summary>
	void SyncItemCount(bool isSync)
	{
		InitItemCount();
	}

    /// <summary>
    /// Does nothing when the store is null, and the toolbox slots then stay as they were.
    /// </summary>
    void InitItemCount()
    {
        CRSystem.ItemInfo itemInfo = CRSystem.UserItemData.itemInfo;
        if (itemInfo != null)
        {
            bestOil = itemInfo.GetItemCount(eItemCode.BestOil);
            nos = itemInfo.GetItemCount(eItemCode.Nos);
            turbo = itemInfo.GetItemCount(eItemCode.Turbo);

            toolbox = itemInfo.GetItemCount(eItemCode.ToolBox);

            oneShot = itemInfo.GetItemCount(eItemCode.OneShot);
            emergency = itemInfo.GetItemCount(eItemCode.Emergency);
            frontSensor = itemInfo.GetItemCount(eItemCode.FrontSensor);

            selectedTBItemList.Clear();
            // Walks the toolbox codes in enum order from TB_BestOil to TB_FrontSensorEx. It keeps
            // the first two held at least once, so a third held code is never shown.
            for (int i = (int)eItemCode.TB_BestOil; i <= (int)eItemCode.TB_FrontSensorEx; ++i)
            {
                eItemCode type = (eItemCode)i;
                if (itemInfo.GetItemCount(type) >= 1 && selectedTBItemList.Count < 2)
                {
                    selectedTBItemList.Add(type);
                }
            }

            // Unlike _UpdateToolBoxUI, this only fills slots for listed codes and does not clear
            // unused slots first.
            _UpdateToolOnlyInit();
        }
    }

    void GetItemListFailServer()
    {
        Loading.ReleaseObject();
    }

	void OnShopTutorial()
	{
       Tutorial_Page_Shop.Create(m_PopHandle); 
	}

    /// <summary>
    /// Clears optionCanBeNone on every checkbox whatever the flag is.
    /// </summary>
    void OnChangeCheckBoxState(bool flag)
    {
        foreach (UICheckbox c in checkBox)
        {
            c.optionCanBeNone = false;
        }
    }

    /// <summary>
    /// Selection handlers each set itemType and then pass it to selectItem, which redraws the panel
    /// and the buy button.
    /// </summary>
    void OnBestOil()
    {
        itemType = CRSystem.eItemType.BestOil;
        selectItem = itemType;
    }

    void OnNos()
    {
        itemType = CRSystem.eItemType.Nos;
        selectItem = itemType;
    }

    void OnTurbo()
    {
        itemType = CRSystem.eItemType.Turbo;
        selectItem = itemType;
    }

    void OnBox()
    {
        itemType = CRSystem.eItemType.ToolBox;
        selectItem = itemType;
    }

    void OnOneShot()
    {
        itemType = CRSystem.eItemType.OneShot;
        selectItem = itemType;
    }

    void OnEmergency()
    {
        itemType = CRSystem.eItemType.Emergency;
        selectItem = itemType;
    }

    void OnFrontSensor()
    {
        itemType = CRSystem.eItemType.FrontSensor;
        selectItem = itemType;
    }

    /// <summary>
    /// When offline, only a popup is shown and the selection stays unchanged. Otherwise the trophy
    /// shop opens for the current account sequence.
    /// </summary>
    void OnTrophy()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        itemType = CRSystem.eItemType.Trophy;
        selectItem = itemType;

        ShopTrophy.Create(HTTP.instance.accountSeq);
    }

    void OnGold()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        itemType = CRSystem.eItemType.Gold;
        selectItem = itemType;

        GoldMain.Create(m_GoldPopResultHandle);
    }

    /// <summary>
    /// Gold and Trophy only open their shops. Other items go through a gold check, the held-count
    /// cap, and then either a package purchase or a server buy. For example, Nos at 800 with 500
    /// gold fails CheckGold and shows a YesNo popup whose callback, named "OnBuyGold" on this
    /// gameObject, opens the gold shop.
    /// </summary>
    void OnBuyItem()
    {
        CRSystem.eItemType currentItem = itemType;

        if (currentItem == eItemType.Gold)
        {
            if (OfflineManager.instance.isOfflineMode)
            {
                OfflineManager.instance.OfflineFailedPop();
                return;
            }

            GoldMain.Create(m_GoldPopResultHandle);
            return;
        }
        else if (currentItem == CRSystem.eItemType.Trophy)
        {
            if (OfflineManager.instance.isOfflineMode)
            {
                OfflineManager.instance.OfflineFailedPop();
                return;
            }

            ShopTrophy.Create(HTTP.instance.accountSeq);
            return;
        }
        else if (CheckGold(currentItem, itemCost) == false)
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnBuyGold", "", "GoldEmpty");
            return;
        }
        else
        {
            // The item type is cast straight to eItemCode, so this relies on both enums using the
            // same number for the same item. A null store counts as 0 held.
            int itemCount = (CRSystem.UserItemData.itemInfo != null) ? CRSystem.UserItemData.itemInfo.GetItemCount((CRSystem.eItemCode)currentItem) : 0;
            if (itemCount >= ItemBuyMaxCount)
            {
                PopUp.Create(PopUp.eStyle.Done, null, "", "", "SVC_5003");
                _SetBuyButtonEnable(true);
                return;
            }
            else if(currentItem == CRSystem.eItemType.OilPackage)
            {
                // The item list is re-fetched right after the package request so the counts
                // update.
                m_eventSale._BuyPackage(EventPackage.eSelectType.Package8);
                StartCoroutine(GetItemList());
            }
            else if(currentItem == CRSystem.eItemType.UserItempackage)
            {
                m_eventSale._BuyPackage(EventPackage.eSelectType.Package7);
                StartCoroutine(GetItemList());
            }
            else
            {
                bool bNeedToolbox = false;

                // A toolbox already held makes this a retry, which routes the server response to
                // the rebuy handler.
                if (currentItem == CRSystem.eItemType.ToolBox)
                    bNeedToolbox = UserItemData.itemInfo.IsHaveItem(eItemCode.ToolBox);

                StartCoroutine(GameServer_ItemBuy(bNeedToolbox, currentItem));
            }
        } 
    }

    /// <summary>
    /// Same fetch as the first part of _UpdateToolBoxUI, without the slot redraw. Offline or on
    /// failure, counts are refreshed from the local store only, and Loading is released on both
    /// online paths.
    /// </summary>
    IEnumerator GetItemList()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            InitItemCount();
            yield break;
        }

        Loading.Create("GetItemList");

        NetQuery.ItemList query = new NetQuery.ItemList();
        query.OnQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSyncIgnore(query, netResult));

        if(netResult.isSuccess)
        {
            NetRecive.ItemList packet = netResult.GetReciveData<NetRecive.ItemList>();
            GetItemListCompleteServer(packet);
        }
        else
        {
            InitItemCount();
        }

        Loading.ReleaseObject();
    }

    void OnBuyOilPacakage()
    {
        itemType = CRSystem.eItemType.OilPackage;
        selectItem = itemType;
    }
    void OnBuyUseItemPacakage()
    {
        itemType = CRSystem.eItemType.UserItempackage;
        selectItem = itemType;
    }
    /// <summary>
    /// Named as the YesNo callback in the not-enough-gold popups. It opens the gold shop at z -100.
    /// </summary>
    void OnBuyGold()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        GoldMain.Create(m_GoldPopResultHandle, new Vector3(0f, 0f, -100f));
    }

    /// <summary>
    /// Closes any open toolbox info dialog and opens a new one with the rebuy price and the
    /// localized names of the first one or two slot codes. With one code, the second name is empty.
    /// At least one entry must exist, because index 0 is read.
    /// </summary>
    public void ReBuyToolDialog()
    {
        UIToolBoxInfo.ReleaseObject();

        if (selectedTBItemList.Count >= 2)
        {
            string itemName_01 = Localization.instance.Get(selectedTBItemList[0].ToString());
            string itemName_02 = Localization.instance.Get(selectedTBItemList[1].ToString());

            UIToolBoxInfo.Create(m_PopHandle, this, toolboxReBuyGold, itemName_01, itemName_02);
        }
        else
        {
            string itemName_01 = Localization.instance.Get(selectedTBItemList[0].ToString());

            UIToolBoxInfo.Create(m_PopHandle, this, toolboxReBuyGold, itemName_01, "");
        }
    }

    /// <summary>
    /// Checks gold against the rebuy price rather than the displayed cost. currentItem is captured
    /// before OnBox switches itemType to ToolBox, so the query carries the type that was selected
    /// on entry, with retry set to true.
    /// </summary>
    public void ReBuyToolBoxOk()
    {
        CRSystem.eItemType currentItem = itemType;
        if (CheckGold(currentItem, toolboxReBuyGold) == false)
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnBuyGold", "", "GoldEmpty");
            return;
        }


        OnBox();
        StartCoroutine(GameServer_ItemBuy(true, currentItem)); // true = 재구매
    }

    /// <summary>
    /// Puts the displayed cost back to the rebuy price.
    /// </summary>
    public void ReBuyToolBoxCancel()
    {
        itemCost = toolboxReBuyGold;
    }

    /// <summary>
    /// ConsumeItem of -1 means no new roll. Otherwise the next rebuy price is stored and the slot
    /// contents are replaced. Gold is set to the balance the server returns, CashAmt, not reduced
    /// locally.
    /// </summary>
    void ReBuyToolBoxCompleteServer(NetRecive.BuyShopItem packet)
    {
        if (Glocalization.instance.spec.isDebugLog)
            UnityEngine.Debug.Log("[ShopMain::ReBuyToolBoxCompleteServer]");

        if (packet.ConsumeItem != -1)
        {
            toolboxReBuyGold = packet.TreasureBoxMoney; //리롤 할 때 마다 받아오는 차후 바로구매 요금.
            SetToolBoxItem(packet.ConsumeItem); //packet.ConsumeItem : 서버에서 새롭게 랜덤으로 뽑힌 TB아이템들.
        }

        PlayerDataBase.instance.gold_f = packet.CashAmt;

        CheckBuy(itemType, itemCost);
    }

    /// <summary>
    /// Empties the slot list. ReBuyToolDialog needs at least one entry, so the list must be
    /// refilled before that dialog can open again.
    /// </summary>
    void ReBuyToolBoxFailServer()
    {
        Loading.ReleaseObject();
        selectedTBItemList.Clear();
    }

    /// <summary>
    /// Zeroes the counts of the old slot codes, expands the new index and replaces the list. The
    /// list must be filled before ReBuyToolDialog, which reads entries 0 and 1. The dialog then
    /// shows the new items, and the cost label is reset.
    /// </summary>
    void SetToolBoxItem(int toolboxItemNo)
    {
        for (int i = 0; i < selectedTBItemList.Count; ++i)
        {
            eItemCode eCode = selectedTBItemList[i];
            UserItemData.itemInfo.SetItemCount(eCode, (int)0);
        }
        List<eItemCode> itemList;
        ItemDataBase.inst.GetItemIndexFromRandomIndex(toolboxItemNo, out itemList);

        selectedTBItemList.Clear(); //toolbox가 2개인거 해서 selectTBItemList의 카운트가 2개 초과됨.
        for (int i = 0; i < itemList.Count; ++i) //있던걸 비우고 해야함.
        {
            selectedTBItemList.Add(itemList[i]);
        }

        StartCoroutine(_UpdateToolBoxUI());

        ReBuyToolDialog();
        ReBuyToolBoxCancel();
    }

    /// <summary>
    /// The ex background shows for codes at or after TB_OneShot. The icon name is "PTAddIcon_" plus
    /// the number of the base item code from _GetLowItemByEx, for example TB_Nos giving the number
    /// of eItemCode.Nos.
    /// </summary>
    void _UpdateToolOnlyInit()
    {
        for (int i = 0; i < selectedTBItemList.Count; ++i)
        {
            labels[i].alpha = 1f;
            toolboxItemSprite[i].alpha = 1f;

            eItemCode eCode = selectedTBItemList[i];
            labels[i].text = Localization.instance.Get(eCode.ToString());

            toolboxExBgSprite[i].alpha = (eCode >= eItemCode.TB_OneShot ? 1f : 0f);
            toolboxItemSprite[i].spriteName = "PTAddIcon_" + (int)_GetLowItemByEx(eCode);

            toolboxNonItemSprite[i].alpha = 0f;
        }

        readyButton.CheckToolBoxItem();
    }

    /// <summary>
    /// Online, the list is fetched and rebuilt first. Then ResetToolBoxUI empties both slots and
    /// the listed codes are drawn back in. Offline, it only calls InitItemCount and returns without
    /// the reset.
    /// </summary>
    IEnumerator _UpdateToolBoxUI()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            InitItemCount();
            yield break;
        }

        Loading.Create("GetItemList");

        NetQuery.ItemList query = new NetQuery.ItemList();
        query.OnQuery();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSyncIgnore(query, netResult));

        if (netResult.isSuccess)
        {
            NetRecive.ItemList packet = netResult.GetReciveData<NetRecive.ItemList>();
            GetItemListCompleteServer(packet);
        }
        else
        {
            InitItemCount();
        }

        Loading.ReleaseObject();

        ResetToolBoxUI();
        for (int i = 0; i < selectedTBItemList.Count; ++i)
        {
            labels[i].alpha = 1f;
            toolboxItemSprite[i].alpha = 1f;

            eItemCode eCode = selectedTBItemList[i];
            labels[i].text = Localization.instance.Get(eCode.ToString());

            toolboxExBgSprite[i].alpha = (eCode >= eItemCode.TB_OneShot ? 1f : 0f);
            toolboxItemSprite[i].spriteName = "PTAddIcon_" + (int)_GetLowItemByEx(eCode);

            toolboxNonItemSprite[i].alpha = 0f;
        }
    }

    /// <summary>
    /// Puts both slots in the empty state: placeholder visible, and label, icon and ex background
    /// hidden.
    /// </summary>
    void ResetToolBoxUI()
    {
        for (int i = 0; i < 2; ++i)
        {
            toolboxNonItemSprite[i].alpha = 1f;
            toolboxExBgSprite[i].alpha = 0f;
            labels[i].alpha = 0f;
            toolboxItemSprite[i].alpha = 0f;
        }

        readyButton.CheckToolBoxItem();
    }

    /// <summary>
    /// Maps a toolbox code to the base item whose icon it uses; the Ex and plain forms map to the
    /// same base. Magnet and DoubleGold map to ToolBox, and any other code is returned unchanged.
    /// </summary>
    eItemCode _GetLowItemByEx(eItemCode _ex)
    {
        eItemCode ret = _ex;
        switch (_ex)
        {
            case eItemCode.TB_BestOil: ret = eItemCode.BestOil; break;
            case eItemCode.TB_NosEx: case eItemCode.TB_Nos: ret = eItemCode.Nos; break;
            case eItemCode.TB_Magnet: ret = eItemCode.ToolBox; break;  // magnet not supported
            case eItemCode.TB_DoubleGold: ret = eItemCode.ToolBox; break; // doublegold not supported
            case eItemCode.TB_EmergencyEx: case eItemCode.TB_Emergency: ret = eItemCode.Emergency; break;
            case eItemCode.TB_OneShotEx: case eItemCode.TB_OneShot: ret = eItemCode.OneShot; break;
            case eItemCode.TB_FrontSensorEx: case eItemCode.TB_FrontSensor: ret = eItemCode.FrontSensor; break;
        }

        return ret;
    }
   
    /// <summary>
    /// Offline, the purchase is applied locally. Online, a success goes to the rebuy or normal
    /// handler according to isRetry, and then any achievement entries in the packet are applied and
    /// shown.
    /// </summary>
    public IEnumerator GameServer_ItemBuy(bool isRetry, eItemType item)
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            SyncItemBuy(item);
        }
        else
        {
            Loading.Create("GameServer_ItemBuy");

            NetQuery.BuyShopItem query = new NetQuery.BuyShopItem();
            query.OnQuery((int)item, isRetry);

            NetDispatcherResult netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

            if (netResult.isSuccess)
            {
                NetRecive.BuyShopItem packet = netResult.GetReciveData<NetRecive.BuyShopItem>();
                if (isRetry == true)
                {
                    ReBuyToolBoxCompleteServer(packet);
                    Loading.ReleaseObject();
                }
                else
                {
                    BuyItemCompleteSever(packet, isRetry);
                }

                if (packet.CDNCount != 0)
                {
                    AchievementData info = null;
                    List<AchievementData> aarray = new List<AchievementData>();

                    // Each entry updates the achievement manager and builds one alarm record. Both
                    // target and current values come from GetCDN_CUR.
                    for (int i = 0; i < packet.CDNCount; ++i)
                    {
                        AchievementManager.UpdateAchievementData(packet.GetCDN_ID(i), packet.GetCDN_CUR(i));

                        info = new AchievementData();
                        info.id = packet.GetCDN_ID(i);
                        info.missionType = packet.GetCDN_MCode(i);
                        info.cdnNo = packet.GetCDN_CCode(i);
                        info.target_val = packet.GetCDN_CUR(i);
                        info.cur_val = packet.GetCDN_CUR(i);

                        aarray.Add(info);
                    }

                    AchievementAlarmPopup.Create(aarray.ToArray());
                }
            }
            else if (CheckError(netResult.errorCode) == true)
            {
                PopUp.Create(PopUp.eStyle.Done, null, "", "", netResult.errorCode);
            }
            else if(false == netResult.isSystemError)
            {
                SyncItemBuy(item);
            }
            Loading.ReleaseObject();
        }
    }

    /// <summary>
    /// True only for the four listed codes; any other string, empty included, gives false.
    /// </summary>
    bool CheckError(string error)
    {
        bool bFlag = false;
        switch (error)
        {
            case "SVC_5001":
            case "SVC_5002":
            case "SVC_5017":
            case "SVC_50018":
                bFlag = true;
                break;
        }

        return bFlag;
    }

    /// <summary>
    /// ToolBox can't be bought this way and only shows the offline popup. Otherwise the purchase is
    /// saved for the offline manager, the count goes up by one and the displayed itemCost is taken
    /// from gold. For example, 3 Nos with 1000 gold at cost 800 ends at 4 Nos and 200 gold.
    /// </summary>
    void SyncItemBuy(eItemType item)
    {
        if (item == eItemType.ToolBox)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        OfflineManager.instance.SaveOfflineIB((int)item);

        eItemCode itemCode = (eItemCode)item;
        int itemCount = UserItemData.itemInfo.GetItemCount(itemCode) + 1;
        UserItemData.itemInfo.SetItemCount(itemCode, itemCount);

        ResetItemCountUI(itemCode);

        CheckBuy(item, itemCost);

        string itemName = Localization.instance.Get(itemCode.ToString());
        CompleteBuyMent.Create(new Vector3(0f, 0f, -480f), new Color(0f, 0f, 0f, 0.5f), "BuyItemComplete", itemName);

        PlayerDataBase.instance.gold_f -= itemCost;

        Generic_HTTP_Log.ItemBuy((int)itemCode, itemCost, PlayerDataBase.instance.gold_f);
    }

    /// <summary>
    /// Re-assigns the count through its property to refresh one label. Codes with no case are
    /// ignored.
    /// </summary>
    public void ResetItemCountUI(eItemCode itemCode)
    {
        switch (itemCode)
        {
            case eItemCode.BestOil: bestOil = UserItemData.itemInfo.GetItemCount(itemCode); break;
            case eItemCode.Nos: nos = UserItemData.itemInfo.GetItemCount(itemCode); break;
            case eItemCode.Turbo: turbo = UserItemData.itemInfo.GetItemCount(itemCode); break;
            case eItemCode.ToolBox: toolbox = UserItemData.itemInfo.GetItemCount(itemCode); break;
            case eItemCode.OneShot: oneShot = UserItemData.itemInfo.GetItemCount(itemCode); break;
            case eItemCode.Emergency: emergency = UserItemData.itemInfo.GetItemCount(itemCode); break;
            case eItemCode.FrontSensor: frontSensor = UserItemData.itemInfo.GetItemCount(itemCode); break;
        }
    }

    /// <summary>
    /// consumeGold is the old balance minus the server balance, read before gold is overwritten.
    /// For example, 5000 and 4200 log 800. Assigning ConsumeItem to toolbox stores 0 for -1 and 1
    /// for any roll.
    /// </summary>
    private void BuyItemCompleteSever(NetRecive.BuyShopItem item, bool _retry)
    {

        if (Glocalization.instance.spec.isDebugLog)
            UnityEngine.Debug.Log("[ShopMain::BuyItemCompleteServer]");

        Loading.ReleaseObject();

        toolbox = item.ConsumeItem;
        StartCoroutine(_UpdateToolBoxUI());

        long consumeGold = PlayerDataBase.instance.gold_f - item.CashAmt;
        if (item.ConsumeItem != -1)
        {
            List<eItemCode> itemTypeList;
            ItemDataBase.inst.GetItemIndexFromRandomIndex(item.ConsumeItem, out itemTypeList);

            // Each rolled code is marked as held once, and ToolBox as held, before SetToolBoxItem
            // zeroes the codes of the previous slots and loads the new ones.
            for (int i = 0; i < itemTypeList.Count; ++i)
            {
                eItemCode typeCode = itemTypeList[i];
                UserItemData.itemInfo.SetItemCount( typeCode, (int)1 );
                UserItemData.itemInfo.SetItemCount(eItemCode.ToolBox, 1); //재구매시 아이템 갯수 변경.
            }

            toolboxReBuyGold = item.TreasureBoxMoney;
            SetToolBoxItem(item.ConsumeItem);
        }
        else
        {
            // ID holds the new held count of the selected item, one above the old count.
            int ID = UserItemData.itemInfo.GetItemCount((CRSystem.eItemCode)itemType) + 1;
            UserItemData.itemInfo.SetItemCount((CRSystem.eItemCode)itemType, ID);

            int idx = (int)itemType;
            string itemName = Localization.instance.Get(((CRSystem.eItemCode)idx).ToString());
            CompleteBuyMent.Create(new Vector3(0f, 0f, -480f), new Color(0f, 0f, 0f, 0.5f), "BuyItemComplete", itemName);

            Generic_HTTP_Log.ItemBuy(idx, consumeGold, item.CashAmt);
        }

        // The server balance replaces local gold. Then every count label, the buy button and the
        // ready button are refreshed.
        PlayerDataBase.instance.gold_f = item.CashAmt;
        InitItemCount();
        CheckBuy(itemType, itemCost);
        readyButton.CheckToolBoxItem();
    }

    void BuyItemFailServer() 
    {

        if (Glocalization.instance.spec.isDebugLog)
            UnityEngine.Debug.Log("[ShopMain::BuyItemFailServer]");

        Loading.ReleaseObject();
    }

    /// <summary>
    /// The type is ignored. Gold equal to the cost passes, for example 450 gold for BestOil at 450.
    /// </summary>
    bool CheckGold(CRSystem.eItemType type, long cost)
    {

        if (PlayerDataBase.instance.gold_f < cost)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 구매하기 버튼을 활성화/비활성화 한다.
    /// </summary>
    private void _SetBuyButtonEnable(bool Enable)
    {
        // The disabled state swaps to the grey sprite, darkens the color to 0.3 and activates
        // colliderSprite. The enabled state hides colliderSprite again.
        if (Enable)
        {
            buyButton.enabled = true;
            buyBtnSprite.spriteName = "BTMyCar0";
            buyBtnSprite.color = new Color(1f, 1f, 1f);

            NGUITools.SetActive(colliderSprite.gameObject, false);
        }
        else
        {
            buyButton.enabled = false;
            buyBtnSprite.spriteName = "BTMyCar0_grey";
            buyBtnSprite.color = new Color(0.3f, 0.3f, 0.3f);

            NGUITools.SetActive(colliderSprite.gameObject, true);
        }
    }

    /// <summary>
    /// The cost is ignored. ToolBox always enables the button. Other types enable it below 99 held
    /// and disable it at 99 or more, for example 98 enabled and 99 disabled.
    /// </summary>
    bool CheckBuy(CRSystem.eItemType type, long cost)
    {
		int itemCount = (CRSystem.UserItemData.itemInfo != null) ? CRSystem.UserItemData.itemInfo.GetItemCount((CRSystem.eItemCode)type) : 0;

        if (type == eItemType.ToolBox)
        {
            _SetBuyButtonEnable(true);
            return true;
        }
        else if (itemCount < ItemBuyMaxCount) //최대 아이템 조건 검사
        {
            _SetBuyButtonEnable(true);
            return true;
        }
        else
        {
            _SetBuyButtonEnable(false);
            return false;
        }
    }

    void OnCoupon()
    {
        // The coupon page address is built from the game server user ID and opened in the notice
        // view.
        string url = Generic_HTTP.CouponUrl(SocialPlatformDataBase.instance.userData.gameServerUserID);
        NoticeUrl.Show(url, true);
    }

    /// <summary>
    /// Created in Awake, so any gold popup opened before Awake would get a null handle.
    /// </summary>
    PopupStd.ResultHandle m_GoldPopResultHandle;
}
