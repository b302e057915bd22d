/*
 * Requests the player's achievement list, stores each entry through AchievementManager and fills a
 * pooled scroll view for the current tab. Init starts SendAchievementList; on success
 * ReceiveAchievementList adds the entries and calls InitAchievementScrollUnit, which filters the
 * manager's table by tab, sorts it, sets the all-rewards button and calls CreateAchievement to
 * show the units. m_IsDoingCreateAchievement is raised while the list is rebuilt and lowered once
 * units are shown. A failed request shows a disconnect popup and releases the whole
 * AchievementPopup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementListUI : MonoBehaviour {

	
	/// <summary>
	/// Number of pooled scroll units; UnvisibleAllScroll indexes exactly this many, so scrollList
	/// needs at least six entries.
	/// </summary>
	private const int MaxScrollCount = 6;
	
	public AchievementPopup achievementpopup;  //팝업 메인
		
	public AchievementScrollUnit[] scrollList;
	public AchievementScrollBorder m_Border;  //보더
	public UIGrid m_Grid;
	
	private List<AchievementScrollUnit> achievementUnitList = new List<AchievementScrollUnit>();
	
	
	private List<AchievementData> achievementdatalist = new List<AchievementData>();
	
	/// <summary>
	/// Rows handed to the border as visible; CreateAchievement resets this to 4 before each
	/// rebuild, and SetUnitCount may raise it to 5.
	/// </summary>
	private int m_CurrentViewUnitNumber = 4;
	
	private bool m_IsDoingCreateAchievement = false;
	public bool isDoingCreateAchievement
	{
		get 
		{
			return m_IsDoingCreateAchievement;
		}
	}
	
	
	#region initialize
	
	//--------------------------------------------------------------
	// 초기 변수 정리 => 접속 완료시 실행
	//--------------------------------------------------------------
	public void Init()
	{
		StartCoroutine(SendAchievementList(AchievementManager.GetMissionType(AchievementManager.eMissionType.eAll)));
	}
	#endregion
	
	
	#region Network
	//--------------------------------------------------------------
	public IEnumerator SendAchievementList(string missiontype)
	{
		Loading.Create("Req AchievementList");
		NetQuery.AchievementList kQuery = new NetQuery.AchievementList();
		kQuery.SetQuery(missiontype);
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(kQuery, dispatcherResult));
		
		Loading.ReleaseObject();

		if (dispatcherResult.isSuccess)
		{
			NetRecive.AchievementList recivePacket = dispatcherResult.GetReciveData<NetRecive.AchievementList>();
			
			
			
			// A reply without a list redraws the current tab from what the manager already holds.
			if(recivePacket.list != null)
			{
				ReceiveAchievementList(recivePacket);
			}

			else
			{
				ResetCurrentTabScrollUnit();
			}
		}
		else
		{
			// Failure shows a disconnect notice and releases the whole achievement popup, not just
			// this list.
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty,
			             "disconnectNetwork");
			AchievementPopup.ReleaseObject();
		}
	}
	
	#endregion
	
	private void ReceiveAchievementList(NetRecive.AchievementList serverData)
	{
		AchievementData newachievement = null;
		for(int i = 0; i < serverData.list.Length; i++)
		{
			newachievement = new AchievementData();
			
			newachievement.id				= serverData.GetId(i);
			newachievement.missionType		= serverData.GetM_type(i);
			newachievement.cdnNo			= serverData.GetCdnNo(i);
			newachievement.missionNo		= serverData.GetMiNo(i);
			newachievement.missionLV		= serverData.GetMiLv(i);
			newachievement.reward_type		= serverData.GetR_type(i);
			newachievement.reward_itemNo	= serverData.GetR_n(i);
			newachievement.reward_qty		= serverData.GetR_qty(i);
			newachievement.target_val		= serverData.GetTval(i);
			newachievement.cur_val			= serverData.GetCurval(i);
			newachievement.isReward			= serverData.GetIsReward(i);
			newachievement.retryGoodsType	= serverData.GetRt(i);
			newachievement.retryGoodQty		= serverData.GetRq(i);
			newachievement.startDatetime	= serverData.GetStDate(i);
			newachievement.endDatetime		= serverData.GetedDate(i);

			AchievementManager.AddAchievementList(newachievement);
			
		}

		achievementpopup.UpdateSetNewMark();
		
		InitAchievementScrollUnit(AchievementPopup.CurTabState);
	}
	
	public void ResetCurrentTabScrollUnit()
	{
		InitAchievementScrollUnit(AchievementPopup.CurTabState);
	}


	
	//--------------------------------------------------------------
	// *초기 도전과제리스트 생성(탭생성 , 기본 탭 출력)
	//--------------------------------------------------------------
	public void InitAchievementScrollUnit(AchievementPopup.AchievementTab missiontab)
	{
		
		//Reset
		m_IsDoingCreateAchievement = true;
		m_Border.StopUpdate();
		
		
		//공용 스크롤 데이터 리스트 리셋
		achievementdatalist.Clear();
		
		Hashtable AchievementTamtab = AchievementManager.GetAchievementTable();
		
		AchievementData alldata = null;
		
		// Turned on when any entry in the chosen tab is complete with its reward not yet taken; it
		// enables the collect-all button.
		isallgetrewardbtn = false;
		
		
		foreach(DictionaryEntry item in AchievementTamtab)
		{
			alldata = (AchievementData)AchievementManager.GetAchievementData((int)item.Key);
			
			
			// Each tab keeps only entries whose missionType equals one of its codes; entries with
			// other codes appear in no tab.
			switch(missiontab)
			{
			case AchievementPopup.AchievementTab.eEvent:
				// achievement_Event
				if(alldata.missionType.Equals("004") ||
				   alldata.missionType.Equals("005") ||
				   alldata.missionType.Equals("006"))
				{
					achievementdatalist.Add(alldata);
					if(!isallgetrewardbtn)
					{
						if(alldata.IsCompleteMission && !alldata.isReward)
						{
							isallgetrewardbtn = true;
						}
					}
				}
				break;
				// achievement_Daily
			case AchievementPopup.AchievementTab.eDaily:
				//daily or day_win
				if(alldata.missionType.Equals("002") ||
				   alldata.missionType.Equals("022"))
				{
					achievementdatalist.Add(alldata);
					
					if(!isallgetrewardbtn)
					{
						if(alldata.IsCompleteMission && !alldata.isReward)
						{
							isallgetrewardbtn = true;
						}
					}
				}
				break;
				
			case AchievementPopup.AchievementTab.eWeekly:
				if(alldata.missionType.Equals("003"))
				{
					achievementdatalist.Add(alldata);
					if(!isallgetrewardbtn)
					{
						if(alldata.IsCompleteMission && !alldata.isReward)
						{
							isallgetrewardbtn = true;
						}
					}
				}
				break;
				
				// achievement_Continue
			case AchievementPopup.AchievementTab.eContinue:
				//forever
				if(alldata.missionType.Equals("001"))
				{
					achievementdatalist.Add(alldata);
					if(!isallgetrewardbtn)
					{
						if(alldata.IsCompleteMission && !alldata.isReward)
						{
							isallgetrewardbtn = true;
						}
					}
				}
				break;
			}
		}
		
		// Sorting must come before CreateAchievement, since the border receives the list in
		// display order.
		SortAchievement();
		

		achievementpopup.SetAllGetRewardButton(isallgetrewardbtn);
		
		CreateAchievement();
		
	}

	
	void CreateAchievement()
	{
		Loading.Create("Make Ingame Friend scroll!");
		UnvisibleAllScroll();
		
		int datalistcount = achievementdatalist.Count;
		
		// With nothing to show, every unit stays hidden and the loading indicator is released.
		if(0 >= datalistcount)
		{
			Loading.ReleaseObject();
			return;
		}
		
		
		m_CurrentViewUnitNumber = 4;
		
		// Must follow the reset to 4 above, since SetUnitCount reads and may change
		// m_CurrentViewUnitNumber.
		int count = SetUnitCount(datalistcount);

		// 최대 스크롤의 수는 MaxScrollCount	    
		for (int index = 0; index < count; index++)
		{
			NGUITools.SetActive(scrollList[index].gameObject,true);			
			achievementUnitList.Add(scrollList[index]);
		}

		m_Border.InitBorder(achievementUnitList, achievementdatalist, m_CurrentViewUnitNumber);
		
		// 중앙으로 선택 Unit 포커스
		m_Border.FocusUnit(false, 0);
		
		
		//Grid
		m_Grid.Reposition();
		// Grid reposition and panel reset come after the border set-up so the panel is reset with
		// the new units in place.
		m_Border.m_DragablePanel.ResetPosition();
		
		
		Loading.ReleaseObject();
		
		m_IsDoingCreateAchievement = false;
	}
	

	/// <summary>
	/// Clears the unit list and hides all six pooled units before each rebuild.
	/// </summary>
	void UnvisibleAllScroll()
	{
		achievementUnitList.Clear();
		for (int index = 0; index < MaxScrollCount; index++)
		{
			NGUITools.SetActive(scrollList[index].gameObject,false);
			
		}
	}
	
	//스크롤 수 
	int SetUnitCount(int _ListCount)
	{
		// Worked cases with MaxScrollCount 6 and a view number of 4: 5 entries sets the view
		// number to 5 and uses 5 units; 3 entries uses 3; 10 entries uses 4 + 2 = 6 units, so at
		// most six are used.
		int uiCount = _ListCount;
		
		if (uiCount == MaxScrollCount - 1)
		{
			m_CurrentViewUnitNumber = 5;
			return uiCount;
		}
		
		if(uiCount <= m_CurrentViewUnitNumber)
			return uiCount;
		
		return m_CurrentViewUnitNumber + 2;
		
	}
	
	private bool isallgetrewardbtn = false;
	
	
	/// <summary>
	/// Builds the display order in three passes over the id-sorted list: completed with an
	/// unclaimed reward, then incomplete, then completed and claimed. Each pass removes what it
	/// took, so later passes see only what is left, and ids stay ascending within each group.
	/// Example: ids 1 claimed, 2 incomplete and 3 unclaimed become 3, 2, 1.
	/// </summary>
	void SortAchievement()
	{
		List<AchievementData> list = new List<AchievementData>();
		list.Clear();
		
		// Sort for ID 
		achievementdatalist.Sort(delegate(AchievementData x, AchievementData y)
		                         {
			return x.id.CompareTo(y.id);
		});
		
		
		// 완료 되고 보상을 안받은 미션 배치
		for (int i = 0; i < achievementdatalist.Count; i++)
		{
			if(achievementdatalist[i].IsCompleteMission && !achievementdatalist[i].isReward)
			{
				//분리
				list.Add(achievementdatalist[i]);
			}
		}
		
		for (int i = 0; i < list.Count; i++)
		{
			achievementdatalist.Remove(list[i]);
		}
		
		
		// 완료 되지 않은 미션을 오름차순으로 배치
		for (int i = 0; i < achievementdatalist.Count; i++)
		{
			
			if(!achievementdatalist[i].IsCompleteMission)
			{
				list.Add(achievementdatalist[i]);
			}
		}
		
		for (int i = 0; i < list.Count; i++)
		{
			achievementdatalist.Remove(list[i]);
		}
		
		
		// 완료 되었지만 보상을 이미 받은 미션 배치
		for (int i = 0; i < achievementdatalist.Count; i++)
		{
			if(achievementdatalist[i].IsCompleteMission && achievementdatalist[i].isReward)
			{
				//분리
				list.Add(achievementdatalist[i]);
			}
		}
		
		
		for (int i = 0; i < list.Count; i++)
		{
			achievementdatalist.Remove(list[i]);
		}
		
		achievementdatalist.Clear();
		// Every entry falls into one of the three groups, so the old list is empty by now and list
		// replaces it as the working list.
		achievementdatalist = list;
		
	}
}
