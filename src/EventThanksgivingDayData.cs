/*
 * Thanksgiving reward table. Each EventThanksgivingDayData pairs a run distance and an index with
 * a prize type and an untyped parameter, and EventThanksgivingDayDataBase keeps these entries in a
 * list. AddData treats the distance as the key. Both lookups scan the list in insertion order and
 * return the first match, or null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventThanksgivingDayDefines
{
	/// <summary>
	/// MaxCount closes the list and also serves as the unset prize type in
	/// EventThanksgivingDayData.
	/// </summary>
	public enum eThanksgivingPrizeType
	{
		Turbo = 0,
		OneShot,
		BestOil,
		Emergency,
		Gold,
		Trophy,
		ItemPackage,

		MaxCount
	}
}

public class EventThanksgivingDayData
{
	////////////////////////////////////////////////////////////
	public void Init(int index, int distance, EventThanksgivingDayDefines.eThanksgivingPrizeType prizeType, object param)
	{
		m_Distance = distance;
		m_PrizeType = prizeType;
		m_Param = param;
		m_Index = index;
	}

	public string rewardTextID
	{
		get { return m_RewardTextID; }
		set { m_RewardTextID = value; }
	}

	public int index
	{
		get { return m_Index; }
	}

	public int runDistance
	{
		get { return m_Distance; }
	}

	public EventThanksgivingDayDefines.eThanksgivingPrizeType prizeType
	{
		get { return m_PrizeType; }
	}

	/// <summary>
	/// Stored as object, so readers cast it to whatever type goes with prizeType.
	/// </summary>
	public object param
	{
		get { return m_Param; }
	}

	////////////////////////////////////////////////////////////
	protected int m_Distance;
	protected EventThanksgivingDayDefines.eThanksgivingPrizeType m_PrizeType = EventThanksgivingDayDefines.eThanksgivingPrizeType.MaxCount;
	protected int m_Index;
	protected object m_Param;
	protected string m_RewardTextID;

	////////////////////////////////////////////////////////////
}

public class EventThanksgivingDayDataBase : EventDataBaseBase
{
	////////////////////////////////////////////////////////////
	public void AddData(EventThanksgivingDayData data)
	{
		// A repeated run distance is rejected with a warning and the first entry is kept. The
		// index is not checked, so two entries can share an index, and GetDataByIndex then returns
		// the earlier one.
		if (_GetDataByRunDistance(data.runDistance) != null)
		{
			Debug.LogWarning("Same is EventThanksgivingDayData inviteCount index");
			return;
		}

		m_DataContainer.Add(data);
	}

	/// <summary>
	/// Matches the exact distance only; a distance between two stored thresholds returns null
	/// rather than the nearest entry.
	/// </summary>
	public EventThanksgivingDayData GetData(int runDistance)
	{
		return _GetDataByRunDistance(runDistance);
	}

	public EventThanksgivingDayData GetDataByIndex(int index)
	{
		return _GetDataByDataIndex(index);
	}

	private EventThanksgivingDayData _GetDataByDataIndex(int index)
	{
		foreach (EventThanksgivingDayData curData in m_DataContainer)
		{
			if (curData.index == index)
			{
				return curData;
			}
		}

		return null;
	}

	/// <summary>
	/// This is the number of stored entries, not the highest index or distance.
	/// </summary>
	public int DataMaxCount()
	{
		return m_DataContainer.Count;
	}

	private EventThanksgivingDayData _GetDataByRunDistance(int runDistance)
	{
		foreach (EventThanksgivingDayData curData in m_DataContainer)
		{
			if (curData.runDistance == runDistance)
			{
				return curData;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the live list, so additions made through it bypass the duplicate check in AddData.
	/// </summary>
	public List<EventThanksgivingDayData> GetContainer()
	{
		return m_DataContainer;
	}

	////////////////////////////////////////////////////////////
	protected List<EventThanksgivingDayData> m_DataContainer = new List<EventThanksgivingDayData>();

	////////////////////////////////////////////////////////////
}
