/*
 * Drives the lobby equipment page. On activation it sets the title, the inventory-extension price
 * and the selected driver's picture and text, resets to the item-list tab and starts a chain of
 * two server requests. The chain first stores inventory info in user data, then stores the
 * equipped item list, reinitializes m_MainUI and warns when the inventory is full. Tab handlers
 * set m_currtab, pass it to m_MainUI and toggle the active and disabled tab buttons and panels.
 * Buying inventory space checks dmGold against the price, confirms through a popup, sends the
 * purchase, then updates gold and logs it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class LobbyEquipmentPage : NNTabDialogPage
{
	protected LobbyMain m_MainMenu = null;  
	public LobbyGameReadyButton readyButton;
	public EquipItemList m_MainUI;
	public EquipItemSlotUI equipslotUI;

	public GameObject m_EquipItemListObj;
	public GameObject m_EquipItemReinforceObj;
	public GameObject m_equipBtn;
	public GameObject m_equipDisableBtn;
	public GameObject m_reinforceBtn;
	public GameObject m_reinforceDisableBtn;

	public enum eDriverInfo
	{
		title = 0,
		desc
	}

	public UILabel[] driverInfoLabel;
	public UISprite driverInfoSprite;

	//핸돌 시너지
	public GameObject m_HandolSynergyObj;
	public UILabel synergyLabel;

	//저장공간 확장
	public UILabel extendInvenCost;
	/// <summary>
	/// Read from the item cost table on each activation; it is compared with dmGold, and its label
	/// shows the same value.
	/// </summary>
	private int InvenCost;
	public AudioSource invenAddSnd;

	public enum eTabState
	{
		eItemList,
		eItemReinforce,
		eMaxCount
	}

	private eTabState m_currtab;

	public GameObject ItemListObj;

	// 강화 정보
	public EquipmentReinforceInfoUI reinforceInfoUI;

	protected PopupStd.ResultHandle m_EquipmentGotchaResultHandle;

    #region [외부 함수]
    #endregion

    #region [접근자]
    #endregion

    #region [변이자]
    #endregion

    #region [확장자]
    #endregion

    #region [유니티 함수]
    public override void OnInitialize()
	{
		base.OnInitialize();
      	
		m_MainMenu = m_Parent as LobbyMain;
    }

	public override void OnActive()		// 느낌상 페이지가 옯겨진다는건 초기화가 되었다고 봐도 무방할듯
	{
		base.OnActive();
		
		// Recreated on every activation and passed to every gotcha popup opened afterwards.
		m_EquipmentGotchaResultHandle = new PopupStd.ResultHandle(this.OnGotchaPopupResult);
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Equipment");

		InvenCost = EquipItem.EquipItemDataBase.instance.m_EquipItemCost.ExtendInvenTrophy;
		extendInvenCost.text = InvenCost.ToString();

		UIAtlas atlsobj;
		// The atlas is assigned before UpdateSelectDriverUI sets a sprite name from it.
		atlsobj = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic","Atlas_DriverPic");
		driverInfoSprite.atlas = atlsobj;

		//생성시 마모도 툴박스 리스트 체크
		readyButton.CheckToolBoxItem();

		UpdateSelectDriverUI();

		// TabInit resets only the local tab and its widgets; m_MainUI's tab state changes only
		// through SetTabState.
		TabInit();
        // The request chain starts after the UI reset, so its results refresh m_MainUI while the
        // item-list tab is showing.
        _SendInventoryInfo();  
	}

	public override void OnDeactive()
	{
		base.OnDeactive(); 
		// Leaving the page clears the item scroll list; the next OnActive rebuilds it through the
		// request chain.
		m_MainUI.RemoveEquipItemScrollList();		
	}
	#endregion

	void TabInit()
	{
		m_currtab= eTabState.eItemList;
		ItemlistTabUI();
	}

	void ItemlistTabUI()
	{
		NNUtil.SetActive(m_equipBtn,true);
		NNUtil.SetActive(m_equipDisableBtn,false);
		NNUtil.SetActive(m_reinforceBtn,false);
		NNUtil.SetActive(m_reinforceDisableBtn,true);
		NNUtil.SetActive(ItemListObj, true);

		reinforceInfoUI.OnDeactive();
		NNUtil.SetActive(reinforceInfoUI.gameObject, false);

	}

	/// <summary>
	/// The reinforce panel is activated before OnActive runs on it. ItemlistTabUI does the reverse,
	/// calling OnDeactive first and then hiding it.
	/// </summary>
	void ItemreinforceUI()
	{
		NNUtil.SetActive(m_equipBtn,false);
		NNUtil.SetActive(m_equipDisableBtn,true);
		NNUtil.SetActive(m_reinforceBtn,true);
		NNUtil.SetActive(m_reinforceDisableBtn,false);
		NNUtil.SetActive(ItemListObj,false);

		NNUtil.SetActive(reinforceInfoUI.gameObject, true);
		reinforceInfoUI.OnActive();
	}

    #region [버튼]

	public void OnShowEquipment()
    {
        _SendInventoryInfo();
    }
      
	private void _SendInventoryInfo()
    {            
           // Started by string name, so StopCoroutine with the same name can stop it;
           // OnShowEquipment reruns the whole two-request chain.
           StartCoroutine("SendPacketInventoryInfo");
    }
			
	void OnEquipmentGotchaPop() 
	{
		// The inventory counts as full once the item count reaches the slot count; then a popup
		// keyed EquipItemInvenFull is shown instead of the gotcha popup.
		if (CRSystem.UserData.equipInventory.GetEquipItemCount() >= CRSystem.UserData.equipInventory.inventorycount)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull");
		}
		else
		{
			EquipItemGotchaPopup.Create(this.m_EquipmentGotchaResultHandle);
		}
	}

	void OnExit()
	{		
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.DriverPage);
	}
	
	void SetTabState(eTabState changetab)
	{
		m_currtab= changetab;
		m_MainUI.SetTabState(m_currtab);	// 장착, 강화
	}

	void OnItemReinforceTab()
	{
		SetTabState(eTabState.eItemReinforce);
		UpdateTab();
	}

	/// <summary>
	/// Only the list tab calls m_MainUI.Init after UpdateTab; switching to the reinforce tab gets
	/// just the UpdateUI inside UpdateTab.
	/// </summary>
	void OnItemListTab()
	{	
		SetTabState(eTabState.eItemList);	
		UpdateTab();     
		m_MainUI.Init();
	}

	void UpdateTab()
	{	
		switch(m_currtab)
		{
			case eTabState.eItemList:
			{
				ItemlistTabUI();
				break;
			}

			case eTabState.eItemReinforce:
			{
				ItemreinforceUI();
				break;
			}

			// eMaxCount, or any other value, falls back to TabInit, which restores the item-list
			// tab.
			default:
				TabInit();
				break;
		}

		m_MainUI.UpdateUI();
	}

	#endregion

    /// <summary>
    /// The overlay is released before the second request raises its own, and the equipped-list
    /// request runs even when this inventory request failed.
    /// </summary>
    public IEnumerator SendPacketInventoryInfo()
    {
		Loading.Create("SendPacketInventoryInfo");
		NetQuery.InventoryInfo query = new NetQuery.InventoryInfo();
		query.SetRequestData();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
		if (dispatcherResult.isSuccess)
		{
			NetRecive.InventoryInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.InventoryInfo>();
			_SetInventoryInfo(recivePacket);
		}
		Loading.ReleaseObject();

		//유저통합으로 수정
		yield return StartCoroutine(SendPacketEquipItemListInfo());      
    }

	public IEnumerator SendPacketEquipItemListInfo()
    {
		Loading.Create("_SendEquipItemListInfo");
		NetQuery.EquipItemListInfo query = new NetQuery.EquipItemListInfo();
		query.SetRequestData();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
		if (dispatcherResult.isSuccess)
		{
			NetRecive.EquipItemListInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipItemListInfo>();
			CRSystem.UserData.SetEquipItemData(recivePacket);
		}
		Loading.ReleaseObject();
 
		// Runs whether or not the request succeeded, using whatever equipment data user data
		// already holds.
		m_MainUI.Init();

		// Same fullness test as OnEquipmentGotchaPop, used here only for a guide popup.
		if (CRSystem.UserData.equipInventory.GetEquipItemCount() >= CRSystem.UserData.equipInventory.inventorycount)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull_Guide");
		}
		equipslotUI.OnActive();
    }

	private void _SetInventoryInfo(NetRecive.InventoryInfo recivedata)
	{
	  CRSystem.UserData.SetInventoryData(recivedata);
	  m_MainUI.UpdateUI();
	}


	void UpdateSelectDriverUI()
	{
		// selectedDriver is used as-is for the sprite name and plus one for the localization keys.
		int numdriver = Player.instance.selectedDriver;

		// 핸돌시너지 처리
		if (numdriver == 13 || numdriver == 14)
		{
			NGUITools.SetActive(m_HandolSynergyObj,true);
			switch(numdriver)
			{
			case 13:
				synergyLabel.text = Localization.instance.Get("Bonus_602");
				break;
			case 14:
				synergyLabel.text = Localization.instance.Get("Bonus_Napoli");
				break;
			}
		}
		else
		{
			NGUITools.SetActive(m_HandolSynergyObj,false);
		}

		driverInfoSprite.spriteName = "PTDriverPc"+(numdriver).ToString();

		// Example: driver 0 uses sprite PTDriverPc0 and the keys Char1 and Char1Exp.
		numdriver+=1;
	
		driverInfoLabel[0].text =Localization.instance.Get("Char"+numdriver);
		driverInfoLabel[1].text = Localization.instance.Get("Char"+numdriver+"Exp");
	}

	#region 저장공간 확장

	void OnBuyInvenLimit()
	{
		// With enough dmGold, a confirm popup calls _SendBuyInvenLimit on OK; otherwise a popup
		// offers OnBuyTrophy. Both are invoked by name on this gameObject.
		if(PlayerDataBase.userInfo.dmGold >= InvenCost)
		{
			// 트로피 사용확인 팝업
			PopUp.Create(PopUp.eStyle.OkCancel,this.gameObject,"_SendBuyInvenLimit",null,"BuyInvenLimit");
		}
		else
		{
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyTrophy", null, "ShortTrophy");
		}
	}

	void _SendBuyInvenLimit()
	{
		StartCoroutine("_SendBuyInventory");
	}

	IEnumerator _SendBuyInventory()
	{
		Loading.Create("_SendBuyInventory");
		NetQuery.BuyInventory query = new NetQuery.BuyInventory();
		query.SetRequestData();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
		if (dispatcherResult.isSuccess)
		{
			NetRecive.BuyInventory recivePacket = dispatcherResult.GetReciveData<NetRecive.BuyInventory>();
			_UpdateIvenSpaceCount(recivePacket);
			invenAddSnd.Play();
		}
		Loading.ReleaseObject();

	}

	void _UpdateIvenSpaceCount(NetRecive.BuyInventory recivedata)
	{
		CRSystem.UserData.SaveBuyInventoryData(recivedata);
		m_MainUI.UpdateUI();
		
		// trophy log
		long old = PlayerDataBase.userInfo.dmGold- recivedata.gold;
		PlayerDataBase.userInfo.dmGold=recivedata.gold;
		Generic_HTTP_Log.EquipUpgradeInvenLimit(recivedata.inventorycount,old,recivedata.gold);
	}

	#endregion
	void OnBuyTrophy()
	{
	    if (OfflineManager.instance.isOfflineMode)
	    {
	        OfflineManager.instance.OfflineFailedPop();
	        return;
	    }
		Vector3 pos = new Vector3(0.0f, 0.0f, -150.0f);
		ShopTrophy.Create(pos, HTTP.instance.accountSeq);
	}

	void OnGotchaPopupResult(PopupResult Result)
	{
		// Cancel refreshes the list and reopens the gotcha popup through the fullness check; Done
		// only refreshes.
		if (Result.resultType == PopupResult.eResultType.Cancel)
		{
			if (Glocalization.instance.spec.isDebugLog) Debug.Log("gotcha close");
			m_MainUI.Init();
			m_MainUI.UpdateUI();
			OnEquipmentGotchaPop();
		}

		if (Result.resultType == PopupResult.eResultType.Done)
		{
			m_MainUI.Init();
			m_MainUI.UpdateUI();
		}
	}
}
