/*
 * One row of the equipment list. It shows an item's grade art, icon, name with its reinforce level
 * and option texts, and offers equip, sell and reinforce-register actions. Each action first
 * checks the row's tab: if the row is on another tab, the press only switches the whole list to
 * the needed tab, so a second press performs the action. Equip and sell go through confirmation
 * popups that call back by method name on this GameObject, then through server requests. On
 * success the item leaves the local inventory and the owning list is refetched. Registering places
 * the item into a reinforce slot locally and returns any item already in that slot to the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


public class EquipItemScroll : MonoBehaviour {

	public UIButton SellButton;
	public UIButton EquipButton;
	public UIButton RegisterButton;
	
	public UISprite itemGradeBGImg;
	public UISprite itemImg;
	public UISprite itemGradeImg;
	public UILabel itemName;
	public UILabel itemMainoptionLabel;
	public UILabel itemSuboptionLabel_1;
	public UILabel itemSuboptionLabel_2;
	

	private Vector3 originPos;

	private long costValue;

	public GameObject EquipGroupObj;
	public GameObject ReinforceGroupObj;
	
	public EquipItemList equipItemListUI;

	public enum eTabState
	{
		eEquipTab = 0,
		eReinforceTab,
		MaxCount,
	}

	private LobbyEquipmentPage.eTabState m_currTabState;

	/// <summary>
	/// Set by Init and renumbered by EquipItemList.RemoveEquipItemList when an earlier row is
	/// removed.
	/// </summary>
	private int _index;
	public int index{get{return _index;} set{_index = value;}}

	private string _sid;
	public string SID{get{return _sid;} set{_sid = value;}}

	private EquipItemDynamicData m_Itemdata;

	/// <summary>
	/// Items at this reinforce level or above are refused for the base reinforce slot.
	/// </summary>
	private readonly int maxLV = 5;


	public void Init(int id, EquipItemDynamicData data , GameObject parent)
	{
		index = id;
		SID = data.SID;
		m_Itemdata = data;
		
		
		// Both grade sprite names are composed from the grade's string form with a fixed prefix
		// and suffix.
		itemGradeBGImg.spriteName = string.Format("img_grade_{0}_bg", data.itemGrade.ToString());
		itemImg.spriteName = data.staticData.iconFileName;
		itemGradeImg.spriteName = string.Format("img_grade_{0}", data.itemGrade.ToString());
		

		StringBuilder sb = new StringBuilder();
		sb.Append(Localization.instance.Get(data.staticData.itemName));

		// The " +{0}" placeholder is added only for positive levels. Level 3 gives "Name +3",
		// while level 0 formats a string with no placeholder, so the level is ignored.
		if(data.reinforceLV > 0)
			sb.Append(" +{0}");

		itemName.text = string.Format(sb.ToString() , data.reinforceLV);



		string tempStr;

		tempStr = string.Format(Localization.instance.Get(data.staticData.mainOption.Description) , m_Itemdata.GetMainOptionValueDesc());
		itemMainoptionLabel.text = tempStr;
		

		tempStr = string.Format(Localization.instance.Get(data.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)) , m_Itemdata.GetOptionVal_Desc_1());
		// A formatted result equal to the literal "SubOptionDesc_0" is shown as an empty label.
		itemSuboptionLabel_1.text = tempStr == "SubOptionDesc_0" ? string.Empty : tempStr;
		
		tempStr = string.Format(Localization.instance.Get(data.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)) , m_Itemdata.GetOptionVal_Desc_2());
		itemSuboptionLabel_2.text = tempStr == "SubOptionDesc_0" ? string.Empty : tempStr;

		// Every Init resets the row to the item-list tab. This is why EquipItemList reapplies its
		// remembered tab after rebuilding.
		m_currTabState = LobbyEquipmentPage.eTabState.eItemList;
		UpdateTab();
	}

	public void SetTabBtnState(LobbyEquipmentPage.eTabState etab)
	{
		m_currTabState = etab;
		
		UpdateTab();
	}

	/// <summary>
	/// A tab value other than these two leaves both groups unchanged.
	/// </summary>
	private void UpdateTab()
	{
		switch(m_currTabState)
		{
			case LobbyEquipmentPage.eTabState.eItemList:
				NNUtil.SetActive(EquipGroupObj, true);
				NNUtil.SetActive(ReinforceGroupObj, false);
				break;

			case LobbyEquipmentPage.eTabState.eItemReinforce:
				NNUtil.SetActive(EquipGroupObj, false);
				NNUtil.SetActive(ReinforceGroupObj, true);
				break;
		}
	}

	#region EquipGroup
	/// <summary>
	/// On the item-list tab, CheckEquipItem sends the request directly only when the selected slot
	/// is empty and no equipped item shares the main option. Otherwise it opens a popup whose OK
	/// path sends the request later.
	/// </summary>
	private void OnEquip()
	{
		if(m_currTabState != LobbyEquipmentPage.eTabState.eItemList)
		{
		  equipItemListUI.SetTabState(LobbyEquipmentPage.eTabState.eItemList);
		}
		else
		{
			if(CheckEquipItem())
			{
				StartCoroutine("_SendEquipItem");
			}
		}		
	}

	 private IEnumerator _SendEquipItem()
	{
		Loading.Create("_SendEquipItem");

		NetQuery.EquipItem query = new NetQuery.EquipItem();
		// The slot comes from the slot UI's selection, which CheckSameSkillbyAllSlot may have
		// moved to the slot with the matching main option.
		query.Build(CRSystem.instance.GetEquipDBType(),
		            (int)equipItemListUI.equipUI.selecedSlot,
					SID,
		            CRSystem.instance.equipItemInven.GetItembyIdx(SID).index);

		NetDispatcherResult dispatcherResult = new NetDispatcherResult();

		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

		if(dispatcherResult.isSuccess)
		{
			// Order on success: drop the item from the local inventory, play the sound, refresh
			// slot info from the server, then refetch the list.
			CRSystem.instance.equipItemInven.RemoveItem(SID);

			equipSnd.Play();

			yield return StartCoroutine(equipItemListUI.equipUI._SendSlotInfo(CRSystem.instance.GetEquipDBType()));



			// The refetch runs on the list object because the rebuild destroys this row, and
			// coroutines on a destroyed object stop. Yielding the returned Coroutine waits for it
			// to finish.
			yield return equipItemListUI.StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));

		}

		Loading.ReleaseObject();
	}

	/// <summary>
	/// OK handler of the same-skill popup. It equips into the first slot whose item shares this
	/// item's main option, replacing that item.
	/// </summary>
	private void _CoveredEquipItem()
	{
		int CoveredSlotPos = GetSlotposHaveSameSkill();

		StartCoroutine(_SendEquipItem(CoveredSlotPos));
	}

	private IEnumerator _SendEquipItem(int slotpos)
	{
		Loading.Create("_SendEquipItem");

		NetQuery.EquipItem query = new NetQuery.EquipItem();
		query.Build(CRSystem.instance.GetEquipDBType(),
		            slotpos,
					SID,
		           CRSystem.instance.equipItemInven.GetItembyIdx(SID).index);

		NetDispatcherResult dispatcherResult = new NetDispatcherResult();

		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

		if(dispatcherResult.isSuccess)
		{
			CRSystem.instance.equipItemInven.RemoveItem(SID);

			equipSnd.Play();

			yield return StartCoroutine(equipItemListUI.equipUI._SendSlotInfo(CRSystem.instance.GetEquipDBType()));
			

			
			yield return equipItemListUI.StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));

		}

		Loading.ReleaseObject();
	}

	/// <summary>
	/// Equips locally without a request: records the item in PlayerDataBase, updates and selects
	/// the slot UI, removes the item from inventory, then refetches the list.
	/// </summary>
	private void _SetEquipItem(int slotPos , EquipItemDynamicData itemdata)
	{
		PlayerDataBase.instance.SetEquipItem(itemdata, (EquipSlotDefines.eSlotType)slotPos);
		equipItemListUI.equipUI.SetEquipItemUI(itemdata, (EquipSlotDefines.eSlotType)slotPos);
		equipItemListUI.equipUI.SetSelectSlot((EquipSlotDefines.eSlotType)slotPos);


		
		CRSystem.instance.equipItemInven.RemoveItem(itemdata.SID);

		equipItemListUI.StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));
	}
	#endregion 




	/// <summary>
	/// Wraps the list refetch in its own loading overlay and sets the tab again after the refetch's
	/// own tab reset.
	/// </summary>
	private IEnumerator UpdateItem(LobbyEquipmentPage.eTabState etab)
	{
		Loading.Create("UpdateItem");
		yield return equipItemListUI.StartCoroutine(equipItemListUI.SendPacketEquipItemListInfo());

		equipItemListUI.SetTabState(etab);
		Loading.ReleaseObject();

	}

	#region Sell

	private void OnSell(GameObject obj)
	{
		if(m_currTabState != LobbyEquipmentPage.eTabState.eItemList)
		{
		   equipItemListUI.SetTabState(LobbyEquipmentPage.eTabState.eItemList);
		}
		else
		{
			// The popup shows the sell price looked up by the item's grade as an index. Its OK
			// button calls _SellItemOK by name.
			PopUp.Create(PopUp.eStyle.OkCancel, 
			         gameObject, 
			         "_SellItemOK",
			         null, 
			         "Equip_sell",
					 EquipItem.EquipItemDataBase.instance.m_SellCostDB.m_SellCost[(int)this.m_Itemdata.itemGrade]);
		}
	}

	private void _SellItemOK()
	{
		StartCoroutine(_SendSellItem(this.SID));
	}

	 private IEnumerator _SendSellItem(string itemsid)
	{
		Loading.Create("_SendSellItem");

		
		NetQuery.EquipItemSell query = new NetQuery.EquipItemSell();
		query.Build(itemsid);

		NetDispatcherResult dispatcherResult = new NetDispatcherResult();

		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

		if(dispatcherResult.isSuccess)
		{
			CRSystem.instance.equipItemInven.RemoveItem(itemsid);
			// The refetch is started without waiting, so the gold from the reply is stored while
			// the list may still be loading.
			equipItemListUI.StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));


            NetRecive.EquipItemSell recvPacket = dispatcherResult.GetReciveData<NetRecive.EquipItemSell>();
            PlayerDataBase.instance.gold = recvPacket.gold;
		}

		Loading.ReleaseObject();
	}
	#endregion
	
	#region Reinforce

	private void OnRegister()
	{
		if(this.m_currTabState != LobbyEquipmentPage.eTabState.eItemReinforce)
		{
		   equipItemListUI.SetTabState(LobbyEquipmentPage.eTabState.eItemReinforce);
		}
		else
		{
			// A maxed item can still be registered as material; only the base slot refuses it.
			if(equipItemListUI.reinforceUI.currselectedSlot == EquipmentReinforceInfoUI.eSelectSlot.eBaseItem
			   && this.m_Itemdata.reinforceLV >= maxLV)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty , "EquipItemMaxLV");
				return;
			}

			if(!CheckReinforceRegist(this.SID))
			{
				Loading.ReleaseObject();
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty , "NotEquipItemGrade");
				return;
			}

			// The grade check passed, so placement proceeds.
			StartCoroutine(RegistItem(SID));
		}
	}

	 /// <summary>
	 /// Purely local, and finishes in one frame. Any item already in the current slot is returned
	 /// to the list. The chosen item is placed in the slot and removed from both the data and row
	 /// lists. The tab is then reapplied so the re-added row shows the reinforce group.
	 /// </summary>
	 private IEnumerator RegistItem(string itemsid)
	{
		Loading.Create("RegistItem");
		
		if(equipItemListUI.reinforceUI.GetItemByCurrSlot() != null)
		{
			equipItemListUI.AddEquipItemData(equipItemListUI.reinforceUI.GetItemByCurrSlot().SID);
		}



		EquipItemDynamicData itemdata = CRSystem.instance.equipItemInven.GetItembyIdx(itemsid);
		equipItemListUI.reinforceUI.SetItemEquip(itemdata);
		equipItemListUI.RemoveEquipItemData(itemsid);
		equipItemListUI.RemoveEquipItemList(itemsid);
		equipItemListUI.SetTabState(m_currTabState);
		
		Loading.ReleaseObject();

		yield return 0;
	}

	/// <summary>
	/// Keeps the base item's grade at or below the material's grade whenever both slots are filled;
	/// an empty opposite slot always passes. For example, with a base of grade 2, a material of
	/// grade 1 is refused and a material of grade 3 is accepted.
	/// </summary>
	private bool CheckReinforceRegist(string sid)
	{
		if(equipItemListUI.reinforceUI.currselectedSlot == EquipmentReinforceInfoUI.eSelectSlot.eMaterialItem)
		{
			EquipItemDynamicData MaterialItem = CRSystem.instance.equipItemInven.GetItembyIdx(sid);

			if(equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eBaseItem) == null)
				return true;

			if(equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eBaseItem).itemGrade <= MaterialItem.itemGrade)
				return true;
			else 
				return false;
		}
		else
		{

			if(equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eMaterialItem) == null)
				return true;


   			EquipItemDynamicData BaseItem = CRSystem.instance.equipItemInven.GetItembyIdx(sid);

			if(equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eMaterialItem).itemGrade >= BaseItem.itemGrade)
				return true;
			else 
				return false;
		}
	}

	#endregion






	#region CheckFunc
	private bool CheckEquipItem()
	{
	

		// Same-skill is checked first, and the check also moves the selected slot to the slot
		// holding the match.
		if(CheckSameSkillbyAllSlot())
		{
			PopUp.Create(PopUp.eStyle.OkCancel,
			         gameObject,
			         "_CoveredEquipItem",
			         null,
			         "Equip_sameskill");

			return false;
		}


		// A null entry means the selected slot is empty, so equipping needs no confirmation.
		EquipItemDynamicData CurrSloteqipitem = PlayerDataBase.instance.equipItems[ (int)equipItemListUI.equipUI.selecedSlot ];

		if(CurrSloteqipitem == null)
		{
			return true;
		}


		StringBuilder sb = new StringBuilder();

		sb.Append(Localization.instance.Get(CurrSloteqipitem.staticData.itemName));
		if(CurrSloteqipitem.reinforceLV > 0)
			sb.Append(" +{0}");

		string itemNamePara1 = string.Format(sb.ToString() , CurrSloteqipitem.reinforceLV);



		// Setting Length to 0 empties the builder so it can be reused for the second name.
		sb.Length = 0;


		sb.Append(Localization.instance.Get(m_Itemdata.staticData.itemName));
		if(m_Itemdata.reinforceLV > 0)
			sb.Append(" +{0}");

		string itemNamePara2 = string.Format(sb.ToString() , m_Itemdata.reinforceLV);

		// Confirms replacing the currently equipped item, passing both display names. OK calls
		// _SendEquipItem by name.
		PopUp.Create(PopUp.eStyle.OkCancel,
		             gameObject,
		             "_SendEquipItem",
		             null,
		             "Equip_sameslot",
					itemNamePara1,
					itemNamePara2);

		return false;
	}

	/// <summary>
	/// True when the selected slot has no equipped item.
	/// </summary>
	private bool CheckEquipEmptySlot()
	{
		if(PlayerDataBase.instance.equipItems[(int)equipItemListUI.equipUI.selecedSlot] != null)
			return false ;

		return true;
	}


	/// <summary>
	/// Scans the slots in order and stops at the first item whose main option index matches.
	/// Selecting that slot is a side effect the later equip request depends on.
	/// </summary>
	private bool CheckSameSkillbyAllSlot()
	{
		for(int i = 0 ; i < PlayerDataBase.instance.equipItems.Length ; i++)
		{
			if(PlayerDataBase.instance.equipItems[i] == null)
				continue;

			if(m_Itemdata.staticData.mainOption.Index == PlayerDataBase.instance.equipItems[i].staticData.mainOption.Index)
			{
				equipItemListUI.equipUI.selecedSlot = (EquipSlotDefines.eSlotType)i;
				return true ;
			}
		}

		return false ;
	}

	/// <summary>
	/// The same scan without changing the selection. When nothing matches, it returns
	/// equipItems.Length, one past the last valid slot index.
	/// </summary>
	private int GetSlotposHaveSameSkill()
	{
		for(int i = 0 ; i < PlayerDataBase.instance.equipItems.Length ; i++)
		{
			if(PlayerDataBase.instance.equipItems[i] == null)
				continue;

			if(m_Itemdata.staticData.mainOption.Index == PlayerDataBase.instance.equipItems[i].staticData.mainOption.Index)
			{
				return i ;
			}
		}
		

		return PlayerDataBase.instance.equipItems.Length ;
	}
	#endregion

	/// <summary>
	/// Played after each successful server equip.
	/// </summary>
	public AudioSource equipSnd;
}
