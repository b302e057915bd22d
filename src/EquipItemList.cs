/*
 * Builds and maintains a scrolling list of equipment item rows laid out by the UIGrid on this
 * object. Init refreshes the inventory count label, then rebuilds every row from the inventory.
 * Each row is instantiated from a prefab, parented here, and given its index and data. The data
 * list and the row list are kept separately, so removing an item needs both RemoveEquipItemData
 * and RemoveEquipItemList. UpdateEquipItemListfromServer fetches the list from the server, stores
 * it, rebuilds the rows and then reapplies the remembered tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipItemList : MonoBehaviour {

	public GameObject equipitemScroll;

	public List<EquipItemDynamicData> itemdataList = new List<EquipItemDynamicData>();


	public EquipItemSlotUI equipUI;
	public EquipmentReinforceInfoUI reinforceUI;

	public UILabel m_equipitemCount;
	public UIButton InvenBuyBtn;

	private Transform myTrans;

	private List<EquipItemScroll> equipitemScrollList = new List<EquipItemScroll>();

	/// <summary>
	/// Remembered by SetTabState so that after a rebuild, where every row starts on the item-list
	/// tab, the rows can be put back on the current tab.
	/// </summary>
	private LobbyEquipmentPage.eTabState m_currtab;

	/// <summary>
	/// Once inventory capacity reaches this value, UpdateUI disables the buy button.
	/// </summary>
	private readonly int invenMax = 100;

	/// <summary>
	/// Counts data entries, not row objects.
	/// </summary>
	public int equipItemCount{get{return itemdataList.Count;}}

	public void Init() 
	{
        // The label is refreshed before the rows are rebuilt; both read the same inventory.
        UpdateUI();
        InitEquipItemScroll();
	}

	public void scrollReposition()
	{
		gameObject.GetComponent<UIGrid>().Reposition();
    }

	public void RemoveEquipItemScrollList()
	{
		foreach(EquipItemScroll partScroll in equipitemScrollList)
		{
			// DestroyImmediate takes the rows out of the hierarchy at once, so a Reposition later
			// in the same frame lays out only the new rows.
			DestroyImmediate(partScroll.gameObject);
		}
		equipitemScrollList.Clear();
    }

	public void UpdateUI()
	{
		// The localized format takes two values: the number of items held and the inventory
		// capacity.
		m_equipitemCount.text = string.Format(Localization.instance.Get("EquipItemInvenCount"), CRSystem.instance.equipItemInven.GetEquipItemCount(), CRSystem.instance.equipItemInven.inventorycount);

		if(CRSystem.instance.equipItemInven.inventorycount >= invenMax)
		{
			InvenBuyBtn.isEnabled = false;
		}
	}

	private void InitEquipItemScroll()
    {
		// Both lists are cleared first so that calling Init again does not duplicate rows.
		itemdataList.Clear();
		RemoveEquipItemScrollList();

		Hashtable hashWing = CRSystem.instance.equipItemInven.GetItemList();
		EquipItemDynamicData tempitem = null;

		// Hashtable enumeration order is unspecified, so row order follows the table rather than
		// the order in which items were acquired.
		foreach(DictionaryEntry entry in hashWing)
		{
			tempitem = CRSystem.instance.equipItemInven.GetItembyIdx(entry.Key.ToString());
			itemdataList.Add(tempitem);
		}

		for (int i = 0; i < itemdataList.Count; i++)
		{
			EquipItemScroll partScroll = CreateEquipItemScrollUnit(i);
			gameObject.GetComponent<UIGrid>().Reposition();
			
			EquipItemDynamicData data = itemdataList[i];

			partScroll.Init(i , data, gameObject);
		}

		gameObject.GetComponent<UIGrid>().Reposition();
	}

	private EquipItemScroll CreateEquipItemScrollUnit(int count)
	{
		GameObject part = Instantiate(equipitemScroll) as GameObject;
		// Index 7 gives "0007_EquipItem". Four-digit padding keeps alphabetical name order equal
		// to index order for up to 9999 rows.
		string name = string.Format("{0:D4}_EquipItem", count);
		part.name = name;
		part.transform.parent = transform;
		// Scale and position are reset after reparenting, so the row starts at the grid origin at
		// unit size before Reposition places it.
		part.transform.localScale = new Vector3(1,1,1);
		part.transform.localPosition = new Vector3(0,0,0);
		
		EquipItemScroll temp =  part.GetComponent<EquipItemScroll>();
		// Back-reference the row uses to reach the slot UI, the reinforce UI and the list's own
		// refresh methods.
		temp.equipItemListUI = this;
		
		equipitemScrollList.Add(temp);

		return temp;
	}


	public void RemoveEquipItemData(string sid)
	{
		// Removes only the first entry with this SID. The break is required because the list is
		// being modified inside its own foreach.
		foreach(EquipItemDynamicData EditPartScroll in itemdataList)
		{
			if(EditPartScroll.SID == sid)
			{
				if(Glocalization.instance.spec.isDebugLog)
                   Debug.Log("RemoveEquipItemData : " + sid);
				
				itemdataList.Remove(EditPartScroll);
				break;
			}
		}
	}

	public void RemoveEquipItemList(string sid)
	{
		// myindex becomes the removed row's index, and lastindex is the row count before removal.
		int myindex = 0;
		int lastindex = equipitemScrollList.Count;

		foreach(EquipItemScroll EditPartScroll in equipitemScrollList)
		{
			if(EditPartScroll.SID == sid)
			{
				if(Glocalization.instance.spec.isDebugLog)
                   Debug.Log("RemoveEquipItemList : " + sid);
				
				myindex = EditPartScroll.index;
				DestroyImmediate(EditPartScroll.gameObject);
				equipitemScrollList.Remove(EditPartScroll);
				break;
			}
		}

		if(myindex != lastindex)
		{
			//이동
			Vector3 position;
			
			int index = 0;
			
			// Renumbers the remaining rows in order and slides the rows after the removed one by
			// one cell. For example, with rows 0 to 4, removing row 2 leaves rows 0 and 1 in
			// place. Old rows 3 and 4 become 2 and 3 and tween over 0.2 seconds by one cellHeight
			// on y into the gap.
			foreach(EquipItemScroll itemEquipScroll in equipitemScrollList)
			{
				if(myindex > index)
				{
					//이동 안함
					itemEquipScroll.index = index;
					
					index++;
				}
				else
				{
					//이동해야함
					itemEquipScroll.index = index;
					position = itemEquipScroll.transform.localPosition;
					
					TweenPosition.Begin(itemEquipScroll.gameObject , 0.2f , new Vector3(position.x, position.y + gameObject.GetComponent<UIGrid>().cellHeight, position.z));
					index++;
				}	
			}
		}
	}

	public void AddEquipItemData(string sid)
	{
		// A SID missing from the inventory is logged and ignored, leaving both lists unchanged.
		EquipItemDynamicData data = CRSystem.instance.equipItemInven.GetItembyIdx(sid);
		
		if(data == null)
		{
			if(Glocalization.instance.spec.isDebugLog)
                Debug.Log("item not find form iteminven : " + sid);
			return;
		}
			
		itemdataList.Add(data);

		// The new entry is appended, so its row gets the last index and Reposition places it at
		// the end of the grid.
		int index = itemdataList.Count - 1;

		EquipItemScroll partScroll = CreateEquipItemScrollUnit(index);
		gameObject.GetComponent<UIGrid>().Reposition();
		
		data = itemdataList[index];

		partScroll.Init(index , data, gameObject);

	}

	public void SetTabState(LobbyEquipmentPage.eTabState etab)
	{
		m_currtab = etab;
		foreach(EquipItemScroll partScroll in equipitemScrollList)
		{
			partScroll.SetTabBtnState(etab);
		}
	}


	public void UpdateEquipItemListfromServer()
	{
		// Started by name, so StopCoroutine with the same name can end it.
		StartCoroutine("SendPacketEquipItemListInfo");
	}

    public IEnumerator SendPacketEquipItemListInfo()
	{
		Loading.Create("_SendEquipItemListInfo");

		NetQuery.EquipItemListInfo query = new NetQuery.EquipItemListInfo();

        query.Build();

		NetDispatcherResult dispatcherResult = new NetDispatcherResult();

		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

		if(dispatcherResult.isSuccess)
		{
            NetRecive.EquipItemListInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipItemListInfo>();

            // The reply is stored before Init because the rebuild reads from the inventory.
            CRSystem.instance.SetEquipItemListInfo(recivePacket);

			Init();
		}

		Loading.ReleaseObject();

		// The tab is reapplied even when the request fails.
		SetTabState(m_currtab);
	}


}
