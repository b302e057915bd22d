/*
 * Builds and maintains a character-selection panel with one scroll item per listed driver from
 * CRSystem, an optional random-character slot and an info panel for the equipped driver. OnActive
 * builds the list once through InitDriverList. Later actions (select, buy, trade, random equip)
 * run network coroutines that update CRSystem, DriverDataBase, PlayerDataBase or Player first and
 * then call UpdateUIAll to redraw. The driverScrollList dictionary, keyed by server index, links
 * CRSystem entries to their scroll objects, and the selection and trade redraws look items up
 * through it. Purchases and random equips are confirmed through popups that call back into methods
 * of this class, either named by string or through a ResultHandle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;

public class DriverUnit : MonoBehaviour
{
    public enum eSprites
    {
        RandomCharacterGold = 0,
        MAXCOUNT,
    }
    public enum eLabels
    {
        RandomCharacterState = 0,
        RandomCharacterName,
        RandomCharacterTitle,
        MAXCOUNT,
    }
    public enum ePrice
    { 
        RandomCharacterOriginPrice = 3000,
    }
    public enum eDriverInfo
    {
        title = 0,
        desc,
    }
    /// <summary>
    /// Indexed by the same integer i that UpdateNormalDriverUnitUI and ReleaseAllOriginDriverState
    /// use as a key into CRSystem.instance.drivers, so its length must cover GetDriverListCount().
    /// </summary>
    public GameObject[] costInfo;
    public UILabel[] labels;
	public UILabel[] driverInfoLabel;
	public UISprite driverInfoSprite;
    public LocalizePool local;
    protected PopupStd.ResultHandle m_RandomPopHandle;

	/// <summary>
	/// Price of the character being bought, parsed from its scroll's cost label in
	/// OnBuyOrSelectNormalDriver and reset to 0 once the purchase completes.
	/// </summary>
	private int payDriver;

	public UISprite randomDriverSprite;
	public UISprite randomDriverCoinSprite;
	public UILabel[] randomDriverLabel;

    public UILabel                     synergyLabel;
    public Vector3[]                   m_SetPosition;
    public GameObject                  m_HandolSynergyObj;

    protected PopupStd.ResultHandle m_PoupResult;
    
    public GameObject driverScroll;		    // prefab

    public int haveDriverCount;				// 소지중인 드라이버 수
    private DriverScroll randomDriverScroll;
    
    public enum eRandomDriverLabel 
    {
        State = 0,
        Name,
        Desc
    }
    
    class DriverScrollInfo
    {
        public GameObject driverObj;
        public DriverScroll dirverScroll;
        /// <summary>
        /// Position among the placed items only, with skipped drivers excluded; it is copied into
        /// CRSystem.selectedListIndex when an item is clicked.
        /// </summary>
        public int listIndex;
    }
   
    /// <summary>
    /// Keyed by driver server index and holding only the drivers InitDriverScroll placed, so an
    /// unowned hidden or store-invisible driver has no entry; this is why several lookups check
    /// ContainsKey first.
    /// </summary>
    private Dictionary<long, DriverScrollInfo> driverScrollList;

    private Transform myTrans;

	//드라이버 리스트를 초기화해준다
    private bool isInitDriverList = false;

    /// <summary>
    /// Runs once per component: the flag set at the end makes later OnActive calls return at once,
    /// so any rebuild after that goes through ClearScrollData and InitDriverScroll.
    /// </summary>
    private void InitDriverList()
    {
        if (isInitDriverList) return;

        myTrans = this.transform;

        driverScrollList = new Dictionary<long, DriverScrollInfo>();

        // Must run before InitDriverScroll, because GetComponentInChildren returns the first
        // DriverScroll found, and the list items instantiated later are also children of this
        // transform and could be picked instead.
        randomDriverScroll = gameObject.GetComponentInChildren(typeof(DriverScroll)) as DriverScroll;

        // driver pic atlas
        UIAtlas tmpAtlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
        // The info-panel sprite and the random slot sprite share the driver picture atlas, so the
        // PTDriverPc sprite names set later must resolve in it.
        driverInfoSprite.atlas = tmpAtlas;
        randomDriverSprite.atlas = tmpAtlas;

        InitDriverScroll();

        isInitDriverList = true;
    }
    private void InitDriverScroll()
    {
        GameObject driver;

        // Grid cell size: 340 units between the two columns and 285 units per row, with negative y
        // moving each row further down.
        float width = 340f;
        float height = -285f;
        Vector3 pos = Vector3.zero;

        int listTarget;
        int skip = 0;

        DriverData driverData = null;
        CRSystem.Driver driverAccount = null;

        haveDriverCount = 0;

        int scrollIndex = 0;

        // Walks driverOrder from its last entry to its first, so the display order is the reverse
        // of that array.
        for (int i = 0; i < CRSystem.instance.driverCount; i++)
        {
            listTarget = CRSystem.instance.driverOrder[CRSystem.instance.driverCount - i - 1];
            driverAccount = CRSystem.instance.drivers[listTarget];
            
            driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(driverAccount.characterNo);
            // Owned drivers are always shown. An unowned one is left out when it is hidden or not
            // visible in the store, and skip keeps the layout slot index (i - skip) free of gaps.
            if (driverAccount.haveDriver == false)
            {
                if (driverData.isHidden == true || driverData.isVisibleStore == false)
                {
                    skip++;
                    continue;
                }
            }

            driver = (GameObject)Instantiate(driverScroll, Vector3.one, Quaternion.identity);
            driver.transform.parent = myTrans;
            driver.transform.localScale = Vector3.one;
            
			// With a random character, slot k = i - skip alternates right and left: k=0 at (340,
			// 0), k=1 at (20, -285), k=2 at (340, -285), k=3 at (20, -570). This leaves the first
			// row's left cell empty. Without it, k=0 is at (0, 0), k=1 at (340, 0) and k=2 at (0,
			// -285).
			if( Glocalization.instance.spec.isRandomCharacter )
            {
                float x = ((i - skip) % 2 == 0) ? width : 20;
                pos.x = x;
                pos.y = ((i - skip + 1) / 2) * height;
            }
            else
            {
                float x = ((i - skip) % 2 == 0) ? 0 : width;
                pos.x = x;
                pos.y = ((i - skip) / 2) * height;
            }
            
            driver.transform.localPosition = pos;

            // DriverScroll.Init is a coroutine, so it can still be running after this loop and
            // after UpdateUIAll.
            StartCoroutine(driver.GetComponentInChildren<DriverScroll>().Init(driverData, driverAccount, gameObject));

            DriverScrollInfo info = new DriverScrollInfo();
            info.driverObj = driver;
            info.dirverScroll = driver.GetComponentInChildren<DriverScroll>();
            info.listIndex = scrollIndex;
         
            scrollIndex++;
            
            // Dictionary.Add throws on a key already present, so the list must be empty before a
            // rebuild; UpdateTradeUI calls ClearScrollData first for that reason.
            driverScrollList.Add(driverData.serverIndex, info);
            if (driverAccount.haveDriver == true)
                haveDriverCount++;
        }
        
        // The redraw comes after every item is registered, because the update methods index
        // driverScrollList by the selected and previous driver.
        UpdateUIAll();
    }

	//드라이버리스트를 모두 삭제
    private void ClearScrollData()
    {
        // Re-derives each driver's isSelect from selectedDriver before the rebuild, so the Driver
        // objects handed to the new scrolls carry one consistent selection.
        foreach (KeyValuePair<long, CRSystem.Driver> pair in CRSystem.instance.drivers)
        {
            if (pair.Key == CRSystem.instance.selectedDriver)
                pair.Value.isSelect = true;
            else
                pair.Value.isSelect = false;
        }

        foreach (KeyValuePair<long, DriverScrollInfo> pair in driverScrollList)
        {
            pair.Value.dirverScroll = null;
            // Unity's Destroy takes effect at the end of the frame. The references are dropped
            // now, and the dictionary is emptied so InitDriverScroll can add the same keys again.
            Destroy(pair.Value.driverObj);
            pair.Value.driverObj = null;
        }

        driverScrollList.Clear();
    }

	// 캐릭터 거래 완료후 창을 갱신한다
    // 랜덤 드라이버 계산에 대한 오류까지 감안하여 리프레시 시켜줌
    public void UpdateTradeUI()
    {
		// Server index of the traded-out driver whose rebuilt item is forced to the not-owned
		// look; 0 means none.
		long refreshScroll = 0;
        CRSystem.instance.prevSelectedDriver = 0;

        // When the equipped driver is the one traded away, the received driver becomes selected.
        // prevSelectedDriver is set to 0 after that call as well, whatever SelectDriver left in
        // it.
        if (CRSystem.instance.selectedDriver == CRSystem.instance.tradeOutDriver)
        {
            long equipped = CRSystem.instance.selectedDriver;
            CRSystem.instance.SelectDriver(CRSystem.instance.tradeInDriver);
            CRSystem.instance.prevSelectedDriver = 0;

            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(equipped);
            // Only a store-visible, non-random driver is marked for the not-owned refresh in this
            // branch.
            if (driverData.isVisibleStore == true && driverData.isRandom == false)
                refreshScroll = equipped;
        }
        else
        {
            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.tradeOutDriver);
            if (driverData.isVisibleStore == true)
                refreshScroll = CRSystem.instance.tradeOutDriver;
        }

        // The whole list is recreated so the skipped entries and the layout reflect ownership
        // after the trade.
        ClearScrollData();

        InitDriverScroll();

        // The ContainsKey check covers a traded-out driver that the rebuild left out.
        if (refreshScroll > 0 && driverScrollList.ContainsKey(refreshScroll) == true)
            driverScrollList[refreshScroll].dirverScroll.ChangeHaveState(false);

		// Trade state is cleared only after the rebuild and its UpdateUIAll have run, since
		// UpdateTradeDriverUI also reads these fields.
		CRSystem.instance.tradeOutDriver = 0;
        CRSystem.instance.tradeInDriver = 0;
    }

	//드라이버를 선택한다
    private void OnChoiceDriver(GameObject obj)
    {
        // Takes the number after the first underscore in the clicked object's name and treats it
        // as a server index; for example "x_16" gives 16. A name without '_' parses the whole
        // name, and int.Parse throws on non-numeric text.
        int index = int.Parse(obj.name.Substring(obj.name.IndexOf('_') + 1));

        OnBuyOrSelectNormalDriver(index);
        // The int index is widened to long for the lookup, which requires that driver to have a
        // list item.
        CRSystem.instance.selectedListIndex = driverScrollList[index].listIndex;
    }

	//선택한 드라이버 정보 업데이트 UI
    private void UpdateChoiceDriverUI()
    {
        // 캐릭터 선택 다이얼로그를 여는것과 동시에 현재 장착된 캐릭터를 클릭하기 전에 나가는 경우(교역소 파트에서 캐릭터 선택 했을 때)
        if (CRSystem.instance.isFirstOpen == true)
        {
            // On first open only the current selection is marked. The isRandom check skips random
            // characters before any dictionary lookup.
            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.selectedDriver);

            if (driverData != null && driverData.isRandom == false)
                driverScrollList[CRSystem.instance.selectedDriver].dirverScroll.ChangeSelectState(true);
        }
        else if (CRSystem.instance.isDeselect == true)
        {
            // For a deselect, only the previous driver's mark is removed.
            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.prevSelectedDriver);
            if (driverData != null && driverData.isRandom == false)
                driverScrollList[CRSystem.instance.prevSelectedDriver].dirverScroll.ChangeSelectState(false);
        }
		else //변경전 선택된 드라이버 해제 및 변경 후 선택된 드라이버 활성화
        {
            // The two halves are independent: a random previous or current driver skips only its
            // own half.
            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.prevSelectedDriver);
            if (driverData != null && driverData.isRandom == false)
                driverScrollList[CRSystem.instance.prevSelectedDriver].dirverScroll.ChangeSelectState(false);

            driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.selectedDriver);
            if (driverData != null && driverData.isRandom == false)
                driverScrollList[CRSystem.instance.selectedDriver].dirverScroll.ChangeSelectState(true);
        }
    }
    public void UpdateTradeDriverUI(bool isEquip)
    {
        // Both lookups are guarded because either side of the trade may be a driver that
        // InitDriverScroll left out.
        if (driverScrollList.ContainsKey(CRSystem.instance.tradeOutDriver))
            driverScrollList[CRSystem.instance.tradeOutDriver].dirverScroll.ChangeHaveState(false);

        if (driverScrollList.ContainsKey(CRSystem.instance.tradeInDriver))
            driverScrollList[CRSystem.instance.tradeInDriver].dirverScroll.ChangeSelectState(isEquip);

        // Only an equip changes the equipped driver, so the info panel is redrawn only then.
        if(isEquip)
        {
            UpdateSelectDriverUI();
        }
    }

    void Awake()
    {
        // A LocalizePool assigned in the inspector is used as is; otherwise the one on this object
        // is fetched and initialized here.
        if (local == null)
        {
            local = GetComponent<LocalizePool>();
            local.Init();
        }
        
        // Created in Awake so the handle exists before OnBuyRandomDriver passes it to
        // RandomDriverPopup.
        m_RandomPopHandle = new PopupStd.ResultHandle(OnRandomPopFinished);
    }

    public void OnInitialize()
    {
    }

    public void OnActive()
    {
        // Recreated on every activation. OnBuyGold passes it to GoldMain, so OnActive must have
        // run before that prompt is used.
        m_PoupResult = new PopupStd.ResultHandle( OnPopupResult );
        InitDriverList();    

        // Runs on every activation, unlike InitDriverList, which builds the list only once.
        equipUI.OnActive();
    }
    
    public void OnDeactive()
    {
    }
    private void OnPopupResult( PopupResult Result )
    {
    }
    
    public void UpdateUIAll()
    {
        // Each step reads the current CRSystem, DriverDataBase and Player state, so callers update
        // that state before calling this.
        UpdateChoiceDriverUI();
        UpdateRandomDriverUI();
        UpdateSelectDriverUI();
    }
    
    private void UpdateNormalDriverUnitUI()
    {
        RandomDriverData randomData = DriverDataBase.inst.randomDriverdata; 
        bool randomEquiped = false;
        // randomEquiped suppresses the equipped label on normal drivers while the owned random
        // character is attached.
        if(randomData.isHave && randomData.isAttached)
        {
            randomEquiped = true;
        }
        
        for (int i = 0; i < DriverDataBase.inst.GetDriverListCount(); i++)
        {
            // drivers is looked up with i as a key, so this loop expects keys 0 to count-1.
            // costInfo[i] and the label key share that index; for example, i=3 uses
            // "3_Driver_Label".
            if (CRSystem.instance.drivers[i].haveDriver == false)
            {
                NGUITools.SetActive( costInfo[i] , true );
                
                string labelKey = i + "_" + "Driver" + "_Label";
                local.SetLabelActive( labelKey, false );
            }
            else
            {
                NGUITools.SetActive( costInfo[i] , false );
                
                string labelKey = i + "_" + "Driver" + "_Label";
                local.SetLabelActive( labelKey, true );
                
                // "EuipIng" appears only for the selected normal driver while the random character
                // is not attached; every other owned driver gets "CharEuip".
                if (randomEquiped == false && CRSystem.instance.drivers[i].isSelect == true)
                {
                    local.SetLocalize( labelKey, "EuipIng" );
                }
                else 
                {                
                    local.SetLocalize( labelKey, "CharEuip" );
                }
            }
        }
    }
    
    private void UpdateRandomDriverUI()
    {
		// The whole slot is left untouched when the spec disables the random character.
		if(!Glocalization.instance.spec.isRandomCharacter)
		{
			return;
		}

        RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;
        // There are three looks. Not owned shows the first-buy gold price with the coin, at x=0.
        // Owned and attached shows "EuipIng" at x=-50 with the check mark. Owned but detached
        // shows "CharEuip" at x=-140 without it.
        if(!randomData.isHave)
        {
            randomDriverLabel[ (int)eRandomDriverLabel.State ].text = DriverDataBase.inst.randomFirstBuyGold.ToString();
            Vector3 pos = randomDriverLabel[ (int)eRandomDriverLabel.State ].transform.localPosition;
            pos.x = 0;
            randomDriverLabel[ (int)eRandomDriverLabel.State ].transform.localPosition = pos;
            
            randomDriverScroll.checkImage.alpha = 0;
            
            randomDriverSprite.spriteName = "PTDriverPcRD";
            randomDriverCoinSprite.alpha = 1;
            // Name and description go into labels[] at the eRandomDriverLabel positions 1 and 2,
            // while the state text goes into randomDriverLabel.
            labels[(int)eRandomDriverLabel.Desc].alpha = 0;
            labels[(int)eRandomDriverLabel.Name].text = Localization.instance.Get( "CharRandom" );
        }
        else
        {
            if(randomData.isAttached)
            {
                randomDriverLabel[ (int)eRandomDriverLabel.State ].text = Localization.instance.Get( "EuipIng" );
                Vector3 pos = randomDriverLabel[ (int)eRandomDriverLabel.State ].transform.localPosition;
                pos.x = -50;
                randomDriverLabel[ (int)eRandomDriverLabel.State ].transform.localPosition = pos;

                // The name key is one more than the client index: clientIndex 4 gives "Char5",
                // while the sprite below uses the index itself, "PTDriverPc4".
                labels[(int)eRandomDriverLabel.Name].text = Localization.instance.Get("Char" + ( (int)randomData.driverData.clientIndex + 1 ));
                labels[(int)eRandomDriverLabel.Desc].alpha = 1;
                
                randomDriverScroll.checkImage.alpha = 1;
            }
            else                
            {
                randomDriverLabel[ (int)eRandomDriverLabel.State ].text = Localization.instance.Get( "CharEuip" );
                Vector3 pos = randomDriverLabel[ (int)eRandomDriverLabel.State ].transform.localPosition;
                pos.x = -140;
                randomDriverLabel[ (int)eRandomDriverLabel.State ].transform.localPosition = pos;

                labels[(int)eRandomDriverLabel.Name].text = Localization.instance.Get("Char" + ( (int)randomData.driverData.clientIndex + 1 ));
                labels[(int)eRandomDriverLabel.Desc].alpha = 1;
                
                randomDriverScroll.checkImage.alpha = 0;
            }
            randomDriverCoinSprite.alpha = 0;
            
            int driverType = (int)randomData.driverData.clientIndex;
            randomDriverSprite.spriteName = "PTDriverPc" + driverType.ToString();
        }
    }
    
    private void UpdateSelectDriverUI()
    {	
		int driverType = Player.instance.driverType;               // IPlayer.eDriverType
        // The synergy panel appears only for the two listed types, each with its own text key; for
        // any other type it is hidden.
        if( driverType == (int)Player.eDriverType.Hando ||  // 핸도
            driverType == (int)Player.eDriverType.Napoli )  // 나폴리
        {
            NGUITools.SetActive( m_HandolSynergyObj, true );
            switch( driverType )
            {
            case (int)Player.eDriverType.Hando:
                synergyLabel.text = Localization.instance.Get( "Bonus_602" );
                break;
            case (int)Player.eDriverType.Napoli:
                synergyLabel.text = Localization.instance.Get( "Bonus_Napoli" );
                break;
            }   
        }
        else
            NGUITools.SetActive( m_HandolSynergyObj, false );

		// driverType is used as is for the sprite and plus one for the text keys, so type 0 shows
		// "PTDriverPc0" with "Char1" and "Char1Exp".
		driverInfoSprite.spriteName = "PTDriverPc" + driverType.ToString();
		driverType += 1;

		driverInfoLabel[(int)eDriverInfo.title].text = Localization.instance.Get("Char" + driverType);
		driverInfoLabel[(int)eDriverInfo.desc].text = Localization.instance.Get("Char" + driverType + "Exp");

        if(Glocalization.instance.spec.isEquipItem)
        {
            // With equip items enabled, login sequence values 8 to 14 and 17, 18, 22, 24, 26 and
            // 28 clear the equip slots and hide their UI. Any other value shows the slots and
            // sends their info through equipUI.
            int loginSeq = CRSystem.instance.GetLoginSeq();
            if((loginSeq >= 8 && loginSeq <= 14)
                ||loginSeq == 17
                ||loginSeq == 18
                ||loginSeq == 22
                ||loginSeq == 24
                ||loginSeq == 26
                ||loginSeq == 28 )
            {
				PlayerDataBase.instance.ClearEquipSlot();
                UpdataEquipSlotUIShow(false);
            }
            else
            {
                UpdataEquipSlotUIShow(true);
                equipUI.SendSlotInfo();
            }
        }
    }
	

	//기본드라이버 Index 연결
    private void OnChoiceDriver_0() { OnBuyOrSelectNormalDriver(0); }
	private void OnChoiceDriver_1() { OnBuyOrSelectNormalDriver(1); }
	private void OnChoiceDriver_2() { OnBuyOrSelectNormalDriver(2); }
	private void OnChoiceDriver_3() { OnBuyOrSelectNormalDriver(3); }
	private void OnChoiceDriver_4() { OnBuyOrSelectNormalDriver(4); }
	private void OnChoiceDriver_5() { OnBuyOrSelectNormalDriver(5); }
	private void OnChoiceDriver_6() { OnBuyOrSelectNormalDriver(6); }
	private void OnChoiceDriver_7() { OnBuyOrSelectNormalDriver(7); }
    /// <summary>
    /// From this handler on the indices are not sequential: handlers 8, 9 and 10 map to server
    /// indices 15, 16 and 19.
    /// </summary>
    private void OnChoiceDriver_8() { OnBuyOrSelectNormalDriver(15); }
    private void OnChoiceDriver_9() { OnBuyOrSelectNormalDriver(16); }
    private void OnChoiceDriver_10() { OnBuyOrSelectNormalDriver(19); }

    /// <summary>
    /// Server index of the driver being selected or bought. The coroutines and the popup callback
    /// that finish the action read it back.
    /// </summary>
    private long m_TempCurSelectedNormalDriver;
    /// <summary>
    /// choiceDriver is a server index. Clicking an owned character equips it; clicking the already
    /// selected one while the random character is attached selects it again and detaches the random character.
    /// Clicking an unowned character starts a purchase, which is refused offline.
    /// </summary>
    private void OnBuyOrSelectNormalDriver(long choiceDriver)
    {
        CRSystem.Driver driver = CRSystem.instance.drivers[choiceDriver];

        //캐릭터를 눌렀을 때 소지중이라면
        if (driver.haveDriver == true)
        {
            //소지중이라면 선택한 캐릭터를 장착한다
            if (driver.isSelect == false)
            {
                // Stored before the request because _SelectDriverCompleteServer reads it after the
                // network round trip.
                m_TempCurSelectedNormalDriver = choiceDriver;
                StartCoroutine(RequestSelectCharacter((int)choiceDriver));
            }
            else
            {
                RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;
                if(randomData.isAttached)
                {
                    // Selects the driver locally first, then asks the server to detach the random
                    // character. On success, SendPacketSelectRandomDriver(false) takes driverType
                    // from this selection.
                    CRSystem.instance.SelectDriver(choiceDriver);
                    StartCoroutine(SendPacketSelectRandomDriver(false));
                }
            }        
        }
        //보유중인 캐릭터가 아니라느 것이 확인되면 구매 진행
        else                        
        {
            if (OfflineManager.instance.isOfflineMode == true)
            {
                OfflineManager.instance.OfflineFailedPop();
                return;
            }
                
			// A driver without a list item has no price label to read, so the click is ignored.
			if(!driverScrollList.ContainsKey(choiceDriver)) 
			{
				return;
			}

            // The price comes from the scroll's cost label text, so that label must hold a plain
            // integer. For example, "3000" against 2500 trophies leads to the short-trophy popup.
            payDriver = int.Parse(driverScrollList[choiceDriver].dirverScroll.driverCost.text);
            if (PlayerDataBase.instance.trophy >= payDriver)
            {
                // The confirm popup's OK calls OnNormalDriverBuyOk, which starts
                // RequestBuyCharacter with the index stored here.
                m_TempCurSelectedNormalDriver = choiceDriver;
                //구매 한번 더 묻기
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnNormalDriverBuyOk", null, "BuyChar",
                             driverScrollList[choiceDriver].dirverScroll.driverName.text);
            }
            else
            {
                // OK on this popup calls OnViewTrophy, which opens the trophy shop unless the game
                // is offline.
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnViewTrophy", null, "ShortTrophy");
            }
        }
    }
    
    IEnumerator RequestSelectCharacter(int characterIndex)
    {
        // Offline, the choice is saved locally and then applied as if the server had accepted it.
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.SaveSelectDriver(characterIndex);
            StartCoroutine(_SelectDriverCompleteServer());
            yield break;
        }
        
        Loading.Create("RequestSelectCharacter");

        NetQuery.SelectDriver query = new NetQuery.SelectDriver();
        query.SetDriverIndex(characterIndex);
        

        NetDispatcherResult netResult = new NetDispatcherResult();        
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        // A failed request falls back to saving the choice locally, and the selection is applied
        // either way.
        if (netResult.isSuccess == false)
        {            
            OfflineManager.instance.SaveSelectDriver(characterIndex);
        }

        StartCoroutine(_SelectDriverCompleteServer());

        // The completion coroutine is started, not awaited, so it runs up to its first yield
        // before the loading overlay is released.
        Loading.ReleaseObject();        

    }  
    private IEnumerator _SelectDriverCompleteServer()
    {
        // Applies m_TempCurSelectedNormalDriver rather than a parameter, that is, whichever driver
        // was stored last.
        CRSystem.instance.SelectDriver(m_TempCurSelectedNormalDriver);
        NGUITools.PlaySound(driverScrollList[m_TempCurSelectedNormalDriver].dirverScroll.equipSound);
        
        RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;

        // If the random character is attached, it is detached through the server, which also sets
        // driverType and redraws. Otherwise driverType is set here from the driver's client index.
        if( randomData.isHave && randomData.isAttached)
        {
            yield return StartCoroutine(SendPacketSelectRandomDriver(false)); 
        }
        else
        {
            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(m_TempCurSelectedNormalDriver);
            Player.instance.driverType = (int)driverData.clientIndex;
            UpdateUIAll();
        }
    }   
    
    private void OnNormalDriverBuyOk()
    {
        StartCoroutine(RequestBuyCharacter( (int)m_TempCurSelectedNormalDriver));
    }
    
    IEnumerator RequestBuyCharacter(int characterIndex)
    {        
        Loading.Create("RequestBuyCharacter");
        
        NetQuery.BuyDriver query = new NetQuery.BuyDriver();
        query.SetDriverIndex(characterIndex);       

        NetDispatcherResult netResult = new NetDispatcherResult();        
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        
        if (netResult.isSuccess == true)
        {
            NetRecive.BuyDriver packet = netResult.GetReciveData<NetRecive.BuyDriver>();
            StartCoroutine( BuyDriverAndAttachProcess(packet) );

        }
        else if (netResult.isSystemError == false)
        {
            // Only a failure that is not a system error opens the disconnect popup; a system error
            // gets no popup from this method.
            OfflineManager.instance.DisConnectPop();
        }

        Loading.ReleaseObject();        
    }
    private IEnumerator BuyDriverAndAttachProcess(NetRecive.BuyDriver bc)
    {
        if (bc.messageCount > 0)
        {
            CRSystem.instance.UpdateMessage(bc.messages, false, true); // 문자메시지 제한 별도처리.
        }
        // Copied before any yield, so the logged index is the one bought even if the field changes
        // while the detach request runs.
        int buyDriverIndex = (int)m_TempCurSelectedNormalDriver;
            
        CRSystem.instance.SelectDriver(m_TempCurSelectedNormalDriver);
        NGUITools.PlaySound(driverScrollList[m_TempCurSelectedNormalDriver].dirverScroll.equipSound);
        
        //현재 드라이버가 랜덤캐릭터라면
        RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;
        if( randomData.isHave == true && randomData.isAttached == true)
        {
            yield return StartCoroutine(SendPacketSelectRandomDriver(false)); 
        }
        else
        {
            UpdateUIAll();
        }
        // Trophies spent are the old local total minus the server's new total: 5000 before and
        // 2000 returned logs 3000. The local total is replaced only after the UI update above.
        long useTrophy = PlayerDataBase.instance.trophy - bc.trophy;

        Generic_HTTP_Log.DriverBuy(buyDriverIndex, useTrophy, bc.trophy);

        PlayerDataBase.instance.trophy = bc.trophy;
        payDriver = 0;
        // The purchase is counted here without a rebuild, keeping haveDriverCount in step with
        // owned drivers.
        haveDriverCount += 1;
    }

    #region RandomDriver
    private void OnChoiceDriver_Random()
    {
        // 캐릭이 구매한적 없다면 구매단계로 넘어감.
        // 구매 창에서 구매시도하는 골드가 보유골드보다 적다면 구매할 수 없음.
        RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;
        if(randomData.isHave == false)
        {
            // Buying needs at least randomFirstBuyGold; with exactly that much gold the purchase
            // prompt opens.
            if (PlayerDataBase.instance.gold < DriverDataBase.inst.randomFirstBuyGold)
            {
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold",
                             string.Empty, "GoldEmpty");
            }            
            else
            {
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyRandomDriver",
                             string.Empty, "QuestionRandomDriverBuy");
            }
        }
        // 소지한 랜덤캐릭터 장착 단계.
        else if (randomData.isAttached == false)
        {            
             StartCoroutine( SendPacketSelectRandomDriver(true)); // 장착관련 처리.
        }        
        else
        {
            Debug.DebugBreak();
        }

    }
    
    /// <summary>
    /// RandomDriverPopup sends the purchase itself. The equip request follows only when that popup
    /// reports Ok through OnRandomPopFinished.
    /// </summary>
    private void OnBuyRandomDriver()
    {
        // prefab Call
        RandomDriverPopup.Create(m_RandomPopHandle, this);        
    }
    private void OnRandomPopFinished(PopupResult result)
    {
        // Any other result leaves the random character detached.
        if( result.resultType == PopupResult.eResultType.Ok)
        {            
            StartCoroutine(SendPacketSelectRandomDriver(true));
        }            
    }
    public IEnumerator SendPacketSelectRandomDriver(bool isEquip)
    {
        Loading.Create("SendPacketSelectRandomDriver");
        
        // The loop body runs at most once. break serves as an early exit so that
        // Loading.ReleaseObject below runs on every path.
        while (true)
        {
            RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;
            // Relies on randomData.driverData having been set, as RandomDriverPopup does after a
            // purchase.
            long randomDriverIndex = randomData.driverData.randomIndex;

            
            NetQuery.SelectRandomDriver query = new NetQuery.SelectRandomDriver();
            query.SetData((int)randomDriverIndex, isEquip );
            
            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
            
            // Network errors and server refusals change no local state and skip the redraw.
            if (dispatcherResult.isNetError == true)
            {                      
                if(Glocalization.instance.spec.isDebugLog)
                    Debug.Log("NetQuery.SelectRandomDriver networkError");
                break;
            }
            
            if (dispatcherResult.isSuccess == false)
            {
                if(Glocalization.instance.spec.isDebugLog)
                Debug.Log("NetQuery.SelectRandomDriver Fail : " + dispatcherResult.errorCode );

                break;
            }
            
            // Equip marks the random character attached and selects its server index. Unequip
            // detaches it and takes driverType from the normal driver CRSystem has selected.
            if (isEquip == true)
            {
                randomData.Attach(true);
                CRSystem.instance.SelectDriver(randomData.driverData.serverIndex);
            }
            else
            {
                randomData.Attach(false);
                
                Player.instance.driverType = CRSystem.instance.GetSelectedDriverType();
            }
            
            UpdateUIAll();
            break;
        }
        
        Loading.ReleaseObject();        
    }
    
    private void BuyDriverFailServer()
    {
        // Only releases the loading overlay.
        Loading.ReleaseObject();
    }
    
    private void OnViewTrophy()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        
        ShopTrophy.Create(HTTP.instance.accountSeq);    
    }
    
    private void OnBuyGold()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        
        // m_PoupResult is set in OnActive, so this relies on the panel having been activated.
        Vector3 pos = new Vector3(0, 0, -400);
        GoldMain.Create(m_PoupResult, pos);
    }
    
    
    #endregion
    
    public void RandomDriverEquip()
    {
        // Clears isSelect on driver keys 0 to count-1, so no normal driver in that range stays
        // marked.
        for (int i = 0; i < DriverDataBase.inst.GetDriverListCount(); i++)
        {
            CRSystem.instance.drivers[i].isSelect = false;
        }
    }
    
    public void ReleaseAllOriginDriverState()
    {
        // Same loop as UpdateNormalDriverUnitUI, except every owned driver gets "CharEuip" and
        // none shows the equipped label.
        for (int i = 0; i < DriverDataBase.inst.GetDriverListCount() ; i++)
        {
            if (CRSystem.instance.drivers[i].haveDriver == false)
            {
                NGUITools.SetActive(costInfo[i], true);
                
                string labelKey = i + "_" + "Driver" + "_Label";
                local.SetLabelActive( labelKey, false );
            }
            else
            {
                NGUITools.SetActive(costInfo[i], false);
                
                string labelKey = i + "_" + "Driver" + "_Label";
                if(Glocalization.instance.spec.isDebugLog)
                    Debug.Log(labelKey);
                
                local.SetLabelActive( labelKey, true );
                local.SetLocalize( labelKey, "CharEuip" );                
            }
        }
    }

    public EquipItemSlotUI equipUI;
    public void UpdataEquipSlotUIShow(bool isShow)
    {        
        // Shows or hides the whole equip-slot object.
        NNUtil.SetActive(equipUI.gameObject, isShow);
    }
}
