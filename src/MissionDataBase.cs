/*
 * Loads mission definitions from the MissionDataBase resource file and shows a notice for each
 * completed mission. The instance getter spawns the prefab and calls LoadDataBase, which fills
 * missionList in file order and resets the completion state. Mission numbers are 1-based:
 * GetMissionInfo and the notice coroutine both map mission n to list position n-1, so file order
 * has to follow mission numbering. Callers put mission numbers into completedMissionList and call
 * NoticeCompletedMission, which shows the notices one at a time and then clears the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionData
{
	public enum eUnlockType
	{
		unlockBuy = 0,
		unlockClassUp,
	}
	public static class eMissionType { public const eUnlockType BUY_CAR = eUnlockType.unlockBuy; }
	
	//! 해금 차량에 대한 차량 구매 조건에 대한 미션
	public enum eCarMissionType
	{
		noneType = 0,
		totalDistance,     // 최대 달린거리
		totalCombo,        // 최대 콤보
		clashRecord,       // 빠르기 기록
		goldAmt,           // 보유한 골드
		upgradeCar,        // 강화된 차
	}
	
	public int index;
	public eUnlockType type;
	public int carIndex = 0;  // ConnectCar
	public string carName;       // ConnectCarName
	public string carClassString; // ConnectClassStr
	public CRSystem.eCarClassType carClass; // ConnectClass
	public eCarMissionType carMissionType = eCarMissionType.noneType;	
}

public class MissionDataBase : MonoBehaviour
{
	private List<MissionData> missionList;
	
	public bool isCompletedBuyCarMission = false;
	public bool isCompletedClassUpCarMission = false;
	public List<int> completedMissionList;
	
	private static MissionDataBase m_Instance = null;
	public static MissionDataBase instance
	{
		get 
		{
			if(m_Instance == null)
			{
				GameObject inst;
				inst = Instantiate(Resources.Load("DataBase/MissionDataBase")) as GameObject;
				DontDestroyOnLoad(inst);
				m_Instance = inst.GetComponent<MissionDataBase>();
				m_Instance.LoadDataBase();
			}
			return m_Instance;
		}
	}
	
	//! 미션 목록 로드 
	public void LoadDataBase()
	{
		string loadData = AssetBundleManager.instance.GetResourceDBFile("MissionDataBase");
        
        JSONObject jsObject = new JSONObject(loadData);
		
		JSONObject MissionDataBase = jsObject.GetJSONObject("MissionDataBase");
		JSONObject MissionDB = MissionDataBase.GetJSONObject("MissionDB");
		
		JSONObject[] jsonArray = MissionDB.GetJSONArray("MissionInfo");
		
		const string missionIndex = "MissionIndex";
		const string unlockType = "UnlockType";
		const string connectCar = "ConnectCar";	
		const string connectCarName = "ConnectCarName";
		const string ConnectClassStr = "ConnectClassStr";
		const string ConnectClass = "ConnectClass";
		const string carMissionType="carMissionType";
		missionList = new List<MissionData>();
		
		for(int i=0; i<jsonArray.Length; ++i)
		{
			MissionData newMissionData = new MissionData();
			
			// The MissionIndex value is stored but does not decide the entry's place in the list;
			// the place comes from file order.
			newMissionData.index = jsonArray[i].GetInt(missionIndex);
			// Casting an integer to an enum accepts any value, so a number outside the defined
			// members is kept as an unnamed enum value.
			newMissionData.type = (MissionData.eUnlockType)jsonArray[i].GetInt(unlockType);
			newMissionData.carIndex = jsonArray[i].GetInt(connectCar);
			newMissionData.carName =  jsonArray[i].GetString (connectCarName);
			newMissionData.carClassString = jsonArray[i].GetString(ConnectClassStr);
			newMissionData.carClass = (CRSystem.eCarClassType)jsonArray[i].GetInt(ConnectClass);
			newMissionData.carMissionType = (MissionData.eCarMissionType)jsonArray[i].GetInt(carMissionType);		
			
			missionList.Add(newMissionData);
		}
		
		isCompletedBuyCarMission = false;
		isCompletedClassUpCarMission = false;
		completedMissionList = new List<int>();
	}
	
	//! 특정 인덱스에 해당하는 미션 정보 반환
	public MissionData GetMissionInfo(int missionIndex)
	{
		// Mission 1 maps to missionList[0]. Zero, negative numbers and numbers past the end return
		// null; with 5 missions, 6 returns null.
		if(missionIndex < 1)
			return null;
		
		int index = missionIndex - 1;
		if(index < missionList.Count)
		{
			return missionList[index];
		}
		else
		{
			return null;	
		}
	}
	
	//! 완료한 미션 채우기
	public void NoticeCompletedMission()
	{
		// The coroutine runs on this component, so destroying its object stops the notices midway
		// and the list is left uncleared.
		StartCoroutine(NoticeAllCompletedMission());
	}
	
	IEnumerator NoticeAllCompletedMission()
	{		
		string buyCarStr = "CarShopMissionComplete";
		string classUpStr = "ClassUpMissionComplete";
		for(int i=0; i<completedMissionList.Count; ++i)
		{
			// Unlike GetMissionInfo, this lookup has no range check, so each stored number must
			// lie between 1 and the mission count.
			MissionData info = missionList[completedMissionList[i] - 1];
			string msg = string.Empty;		
			// Buy missions fill one placeholder with the car name; class-up missions fill two, the
			// class text and then the car name.
			if(info.type == MissionData.eUnlockType.unlockBuy)
				msg = string.Format( Localization.instance.Get(buyCarStr),  Localization.instance.Get(info.carName) );
			else
			{
				msg = string.Format( Localization.instance.Get(classUpStr), Localization.instance.Get(info.carClassString), Localization.instance.Get(info.carName));
			}		
			
			// The log call comes before the empty-message check, so a mission is logged even when
			// no notice is shown for it.
			Generic_HTTP_Log.MissionCompleted((int)info.type,  completedMissionList[i]		 , info.carIndex);
			
			if(Glocalization.instance.spec.isTestLog)
			{
				Debug.Log("================================= string : " + msg);
			}
			
			if(string.IsNullOrEmpty(msg) == true)
			{
				if(Glocalization.instance.spec.isTestLog)
				{
					Debug.LogWarning("msg is null : " +i);
				}
				continue;
			}
			
			CompleteBuyMent.Create(new Vector3(0,0,-480), new Color(0,0,0,0.5f), msg);	
			// Each shown notice waits 3.2 seconds before the next; skipped ones add no wait, so
			// three shown notices take about 9.6 seconds.
			yield return new WaitForSeconds(3.2f);
		}
		
		// The loop rereads Count on each pass, so numbers added while it runs are shown as well
		// before the final clear.
		completedMissionList.Clear();
	}	
}
