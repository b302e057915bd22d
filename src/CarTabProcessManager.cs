/*
 * Builds and holds the two car-shop lists, cars not owned and cars owned, from the global car
 * container. The constructor makes one empty list per tab slot. Init clears them, recomputes each
 * car's trialCount, then routes every car through both insert methods, and each insert method
 * keeps only the cars it accepts. The current tab value selects which list the getters return. The
 * Reset methods rebuild one list from the container without touching trialCount, so they rely on
 * values set by an earlier Init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 카 상점 관련 모델 리스트.
/// </summary>
public class CarTabProcessManager {

	//tabType 별로 리스트 2개
	public enum TabType
	{
		Tab_DontHave = 0,
		Tab_Have = 1,

		Tab_Max,
	}

	TabType m_eCurrentTab;

	ArrayList m_CarTabList = new ArrayList();

	public CarTabProcessManager(){
		
		// Tab_Max is the slot count, so each list's position equals its TabType value.
		for (int i = 0; i < (int)TabType.Tab_Max; i++)
		{

			List<CarDynamicData> tempList = new List<CarDynamicData>();
			m_CarTabList.Add(tempList);
		}
	}

	public List<CarDynamicData> GetCurrentTabTypeCarList()	{
		return m_CarTabList[(int)m_eCurrentTab] as List<CarDynamicData>;
	}

	public int GetCurrentTabTypeCarListCount()	{
		return ( m_CarTabList[(int)m_eCurrentTab] as List<CarDynamicData> ).Count;
	}

	public int GetCarListCountByTabType( TabType eType )	{
		return ( m_CarTabList[(int)eType] as List<CarDynamicData> ).Count;
	}

	public TabType tabType {
			get {
				return m_eCurrentTab;
			}
			set {
				m_eCurrentTab = value;
			}
	}

	public void Init()
	{
		if( Glocalization.instance.spec.isDebugLog ) { Debug.Log("CarTabProcessManager.Init"); }

		ArrayList carList = CarInfoManager.instance.carInfoArrayContainer;
		ClearList();

		// Owned cars get zero trials. For other cars the remaining count is max rides minus
		// current rides; if several trial entries share the car number, the last one wins. For
		// example, max 3 and current 1 gives 2.
		for (int k = carList.Count - 1; k >= 0; k--)
		{
			CarDynamicData carInfo = carList[k] as CarDynamicData;
			//트라이얼 계산.
			if( true == carInfo.isHaveCar ) {
				carInfo.trialCount = 0;
			}
			else {
				foreach (CRSystem.TrialData item in CRSystem.s_dp_Local.m_trial_info2) {
					if( item.carNo == carInfo.index ) {
						carInfo.trialCount = item.maxRideCnt - item.currentRideCnt;
					}
				}
			}
		}

		// A car lands in at most one list, since the two inserts test opposite values of
		// isHaveCar.
		for (int k = carList.Count - 1; k >= 0; k--)
		{
			CarDynamicData carInfo = carList[k] as CarDynamicData;
			InsertTabDontHaveCarList( carInfo );
			InsertTabHaveCarList( carInfo );
		}

		// After Init the current tab is always the not-owned list.
		tabType = TabType.Tab_DontHave;
	}

	public void ClearList()	{

		for (int i = 0; i < (int)TabType.Tab_Max; i++)
		{
			List<CarDynamicData> carList = m_CarTabList[i] as List<CarDynamicData>;
		
			carList.Clear();
		}
	}

	public void Free()
	{
		for (int i = 0; i < (int)TabType.Tab_Max; i++)
		{
			List<CarDynamicData> carList = m_CarTabList[i] as List<CarDynamicData>;
		
			carList.Clear();
		}

		if( Glocalization.instance.spec.isDebugLog ) { Debug.Log("CarTabProcessManager.Free"); }

	}

	//보유하지 않은 차에 삽입.
	public bool InsertTabDontHaveCarList(CarDynamicData carInfo)
	{
		if (carInfo.isHaveCar)
		{
			return false;
		}

		// Not-owned cars are listed only when flagged for store display.
		if (!carInfo.isViewStore) 
		{
			return false;
		}

		//포마 차가 보인다고 해서 아직 획득할 수 있다는 의미는 아니다. 접근 권한이 없으면 제외시킨다.
		if( carInfo.carName == "Poma" && false == CRSystem.s_dp_Local.isPomaAccess ) {
			return false;
		}
		
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_DontHave] as List<CarDynamicData>;	
		carList.Add(carInfo);
		
		//정렬.
		carList.Sort((x,y) => x.trialCount.CompareTo(y.trialCount));
		// The ascending sort followed by Reverse leaves the list in descending trialCount order,
		// redone on every insert, so cars with the most trials left come first.
		carList.Reverse();

		return true;
	}

	//보유한 차에 삽입.
	public bool InsertTabHaveCarList(CarDynamicData carInfo)
	{	
		//보유하지 않은 차는 무시.
		if (!carInfo.isHaveCar)
		{
			return false;
		}

		//모델 리스트에 추가.
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_Have] as List<CarDynamicData>;	
		carList.Add(carInfo);

		return true;
	}

	//보유한 차 리스트 다시 만들기.
	public bool ResetTabHaveCarList()
	{
		//모델 리스트에 추가.
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_Have] as List<CarDynamicData>;
		carList.Clear();

		ArrayList arrayCarInfo = CarInfoManager.instance.carInfoArrayContainer;
		// Walking the container backwards matches Init's order, so the rebuilt list keeps the same
		// sequence.
		for(int i = arrayCarInfo.Count - 1; 0 <= i; i--)
		{
			CarDynamicData carInfo = arrayCarInfo[i] as CarDynamicData;
			InsertTabHaveCarList(carInfo);
		}

		return true;
	}

	//미보유한 차 리스트 다시 만들기.
	public bool ResetTabDontHaveCarList()
	{
		//모델 리스트에 추가.
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_DontHave] as List<CarDynamicData>;	
		carList.Clear();

		ArrayList arrayCarInfo = CarInfoManager.instance.carInfoArrayContainer;
		for(int i = arrayCarInfo.Count - 1; 0 <= i; i--)
		{
			CarDynamicData carInfo = arrayCarInfo[i] as CarDynamicData;
			InsertTabDontHaveCarList(carInfo);
		}

		return true;
	}
}
