/*
 * Keeps the client's achievement records and a smaller set of timed special missions in two
 * hashtables keyed by id, held by one static instance that every public static method goes
 * through. AddAchievementList inserts a record or refreshes an existing one. For mission numbers
 * 9003 and 9004 it also creates a SpecialMission, which UpdateCheckDuringTime and UpdateCheckSpeed
 * add time to. Tab queries map each popup tab to one or more mission-type codes. IsRewardExist and
 * CheckNewMark build on those queries to tell GameEventSystem whether any completed reward is
 * still unclaimed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class AchievementManager
{
	/// <summary>
	/// Maps the achievement id, stored as a boxed int, to its AchievementData; lookups must use the
	/// same int id the record was added with.
	/// </summary>
	private Hashtable Achievementtable = new Hashtable();
	
	
	public enum eMissionType
	{
		eAll = 0,
		eContinue=1,
		eDaily,
		eWeekly,
		eUnexcepted,
		eEvent,
		ePlay,
		eDayofWeek,
		eMax,
	}
	public static AchievementManager instance = new AchievementManager();
	/// <summary>
	/// Indexed by the eMissionType value, so the order here must match the enum's order; eDayofWeek
	/// maps to "022".
	/// </summary>
	private string[] missionType = {
			"000", //eAll
			"001", //eContinue
			"002", //eDaily
			"003", //eWeekly
			"004", //eUnexcepted
			"005", //eEvent
			"006", //ePlay
			"022", //eDayofWeek
		};
	
	/// <summary>
	/// Private, so the static instance field above is the one object that all static methods share.
	/// </summary>
	private AchievementManager()
	{
		Achievementtable.Clear();
	}
	
	/// <summary>
	/// Casts the enum to an array index, so only eAll through eDayofWeek have an entry.
	/// </summary>
	public static string GetMissionType(eMissionType missiontype)
	{
		return instance.missionType[(int)missiontype];
	}
	
	public static void Clear()
	{
		instance.Achievementtable.Clear();
	}
	
	/// <summary>
	/// Returns the live table, so a caller that changes it changes the manager's state.
	/// </summary>
	public static Hashtable GetAchievementTable()
	{
		return instance.Achievementtable; 
	}
	
	/// <summary>
	/// Scans every record; the returned array is a new snapshot and is empty when no record has
	/// that mission number.
	/// </summary>
	public static AchievementData[] GetAchievementDataListtoMissionNo(int missionNo)
	{
		List<AchievementData> returnlist = new List<AchievementData>();
		
		foreach(AchievementData serverdata in instance.Achievementtable.Values)
		{
			if(serverdata.missionNo.Equals(missionNo))
			{
				returnlist.Add(serverdata);
			}			
		}
		
		return returnlist.ToArray();
	}
	
	/// <summary>
	/// Continue takes "001", Daily takes "002" and "022", Event takes "004", "005" and "006", and
	/// Weekly takes "003"; any other tab value yields an empty array.
	/// </summary>
	public static AchievementData[] GetAchievementDataListtoTab(AchievementPopup.AchievementTab tab)
	{
		List<AchievementData> returnlist = new List<AchievementData>();
		
		foreach(AchievementData serverdata in instance.Achievementtable.Values)
		{
			switch(tab)
			{
			case AchievementPopup.AchievementTab.eContinue:
				{				
					if(serverdata.missionType.Equals(GetMissionType(eMissionType.eContinue)))
					{
						returnlist.Add(serverdata);
					}
				}
				break;
				
			case AchievementPopup.AchievementTab.eDaily:
				{						
					if(serverdata.missionType.Equals(GetMissionType(eMissionType.eDaily)) || serverdata.missionType.Equals(GetMissionType(eMissionType.eDayofWeek)))
					{
						returnlist.Add(serverdata);
					}				
				}
				break;
				
			case AchievementPopup.AchievementTab.eEvent:
				{					
					if(serverdata.missionType.Equals(GetMissionType(eMissionType.eUnexcepted)) || serverdata.missionType.Equals(GetMissionType(eMissionType.eEvent)) || serverdata.missionType.Equals(GetMissionType(eMissionType.ePlay)))
					{
						returnlist.Add(serverdata);
					}	
				}
				break;
				
			case AchievementPopup.AchievementTab.eWeekly:
				{					
					if(serverdata.missionType.Equals(GetMissionType(eMissionType.eWeekly)))
					{
						returnlist.Add(serverdata);
					}	
				}
				break;
			}	
		}
		
		return returnlist.ToArray();
	}
	
	/// <summary>
	/// Returns null for an unknown id instead of throwing; the Update methods below rely on this to
	/// skip missing ids.
	/// </summary>
	public static AchievementData GetAchievementData(int id)
	{
		if(!instance.Achievementtable.ContainsKey(id))
		{
			return null;
		}
		
		return (AchievementData)instance.Achievementtable[id];
	}
	
	/// <summary>
	/// True as soon as one record in the tab is complete but not yet rewarded; an empty tab gives
	/// false.
	/// </summary>
	public static bool IsRewardExist(AchievementPopup.AchievementTab tab)
	{
		AchievementData[] temp = GetAchievementDataListtoTab(tab);
		
		for(int i = 0 ; i < temp.Length ; i++)
		{
			if(temp[i].IsCompleteMission &&  !temp[i].isReward)			
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// A new id stores the passed object itself and returns before CheckNewMark. A known id copies
	/// the fields into the stored object, so references held elsewhere see the update, and then the
	/// badge state is recomputed.
	/// </summary>
	public static void AddAchievementList(AchievementData serverdata)
	{
		if(!instance.Achievementtable.ContainsKey(serverdata.id))
		{
			instance.Achievementtable.Add(serverdata.id, serverdata);
			
			// Only these two mission numbers get a tracking entry, under the same id, starting
			// with zero time and value and the record's target as the condition.
			if(serverdata.missionNo == 9003 || serverdata.missionNo == 9004)
			{
				AddSpecialMissionList(new SpecialMission(){id = serverdata.id, missionNo = serverdata.missionNo,  conditionVal = serverdata.target_val, returnVal = 0, maintainTime = 0f});
			}
			return;
		}
		
		AchievementData serverata = AchievementManager.GetAchievementData(serverdata.id);
		serverata.id = serverdata.id;
		serverata.missionType = serverdata.missionType;
		serverata.cdnNo = serverdata.cdnNo;
		serverata.missionNo = serverdata.missionNo;
		serverata.missionLV = serverdata.missionLV;
		serverata.reward_type = serverdata.reward_type;
		serverata.reward_itemNo = serverdata.reward_itemNo;
		serverata.reward_qty = serverdata.reward_qty;
		serverata.target_val = serverdata.target_val;
		serverata.cur_val = serverdata.cur_val;
		serverata.isReward = serverdata.isReward;
		serverata.retryGoodsType = serverdata.retryGoodsType;
		serverata.retryGoodQty = serverdata.retryGoodQty;
		serverata.startDatetime = serverdata.startDatetime;
		serverata.endDatetime = serverdata.endDatetime;
		
		CheckNewMark();
	}	
	
	public static void UpdateAchievementData(int id, int targetval)
	{		
		AchievementData temp = GetAchievementData(id);
		
		if(temp != null)
		{
			temp.cur_val = targetval;		
		}
		
	}
	
	public static void UpdateUnexceptedAchievementTime(int id, string starttime, string endtime)
	{		
		AchievementData temp = GetAchievementData(id);
		
		if(temp != null)
		{
			temp.startDatetime = starttime;
			temp.endDatetime = endtime;
		}
		
	}
	
	/// <summary>
	/// The flag is set only for a completed mission, so calling this early leaves isReward false.
	/// </summary>
	public static void UpdateGetRewarded(int id)
	{
		AchievementData temp = GetAchievementData(id);
		
		if(temp != null)
		{
			if(temp.IsCompleteMission)
			{
				temp.isReward = true;
			}
		}
	}
	
	public static void CheckAlarm()
	{
	}
	
	
	
	private Hashtable SpecialMissionTable = new Hashtable();
	
	public static Hashtable GetSpecialMissionTable()
	{
		return instance.SpecialMissionTable; 
	}
	
	/// <summary>
	/// A duplicate id is ignored and the first entry is kept, so its accumulated time is not reset.
	/// </summary>
	public static void AddSpecialMissionList(SpecialMission missiondata)
	{		
		if(!instance.SpecialMissionTable.ContainsKey(missiondata.id))
		{
			instance.SpecialMissionTable.Add(missiondata.id, missiondata);			
		return;
		}
	}
	
	public static SpecialMission[] GetSpecialMissionListtoMissionNo(int missionNo)
	{
		List<SpecialMission> returnlist = new List<SpecialMission>();
		
		foreach(SpecialMission serverdata in instance.SpecialMissionTable.Values)
		{
			if(serverdata.missionNo.Equals(missionNo))
			{
				returnlist.Add(serverdata);
			}			
		}
		
		return returnlist.ToArray();
	}
	
	public static SpecialMission GetSpecialMissionData(int id)
	{
		if(!instance.SpecialMissionTable.ContainsKey(id))
		{
			return null;
		}
		
		return (SpecialMission)instance.SpecialMissionTable[id];
	}
	
	/// <summary>
	/// Dispatches on the mission number; any other number does nothing.
	/// </summary>
	public static void UpdateCheckSpecialMission(int id, int missionNo, int curspeed, float deltatime)
	{
		switch(missionNo)
		{
		case 9003:
			UpdateCheckDuringTime(id, curspeed, deltatime);
			break;
		case 9004:
			UpdateCheckSpeed(id, curspeed, deltatime);
			break;
		}
	}
	
	/// <summary>
	/// At a speed of 400 or more the time accumulates and returnVal is its floor. Below 400 the
	/// timer resets only if the floored time has not reached conditionVal. For example, with
	/// conditionVal 10, a time of 7.9 s resets to 0, but 10.2 s is kept with returnVal 10.
	/// </summary>
	public static void UpdateCheckDuringTime(int id, int curspeed, float deltatime)
	{
		foreach(SpecialMission data in instance.SpecialMissionTable.Values)
		{
			if(data.id.Equals(id))
			{
				//조건 속도보다 크면 연속속도 시간을 증가 시킴.
				if(curspeed >= 400)
				{
					data.maintainTime += deltatime;					
					data.returnVal = Mathf.FloorToInt(data.maintainTime);	
				}
				//조건 수치보다 시간이 작으면 0으로 만듦.
				else if((Mathf.FloorToInt(data.maintainTime)) < data.conditionVal)
				{
					data.maintainTime = 0f;
					data.returnVal = 0;					
				}
			}
		}
	}
	
	/// <summary>
	/// While curspeed is at or above conditionVal, time accumulates and returnVal holds the latest
	/// speed, not the highest. Below it, the entry resets only while less than 60 s have
	/// accumulated. Example: with conditionVal 200, a speed of 210 followed by 190 after 30 s
	/// resets to 0; after 61 s, returnVal stays 210.
	/// </summary>
	public static void UpdateCheckSpeed(int id, int curspeed, float deltatime)
	{
		foreach(SpecialMission data in instance.SpecialMissionTable.Values)
		{
			if(data.id.Equals(id))
			{
				if(curspeed >= data.conditionVal)
				{
					data.maintainTime += deltatime;	
					data.returnVal = curspeed;
				}
				else
				{
					if(data.maintainTime < 60)
					{
						data.maintainTime = 0f;
						data.returnVal = 0;		
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Tabs are checked in the order Daily, Weekly, Continue, Event, and checking stops at the
	/// first tab with an unclaimed reward; the result is sent to GameEventSystem either way.
	/// </summary>
	public static void CheckNewMark()
	{
		bool isReward = false;
		
		isReward = IsRewardExist(AchievementPopup.AchievementTab.eDaily);
		if(!isReward)
		{
			isReward = IsRewardExist(AchievementPopup.AchievementTab.eWeekly);
		}
		if(!isReward)
		{
			isReward = IsRewardExist(AchievementPopup.AchievementTab.eContinue);
		}		
		if(!isReward)
		{
			isReward = IsRewardExist(AchievementPopup.AchievementTab.eEvent);
		}
		
		GameEventSystem.instance.OnAwardNewItem(isReward);
	}
}
