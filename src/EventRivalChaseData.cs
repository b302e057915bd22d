/*
 * Rival chase reward table. Each EventRivalChaseData pairs a rival win count and an index with a
 * prize type and an untyped parameter, and EventRivalChaseDataBase keeps these entries in a list.
 * AddData treats the win count as the key. Both lookups scan the list in insertion order and
 * return the first match, or null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using static CRSystem.EventData;

public class EventRivalChaseDefines
{
	/// <summary>
	/// MaxCount closes the list and also serves as the unset prize type in EventRivalChaseData.
	/// </summary>
	public enum eRivalPrizeType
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

public class EventRivalChaseData
{
	////////////////////////////////////////////////////////////
	public void Init(int index, int rivalWinCount, EventRivalChaseDefines.eRivalPrizeType prizeType, object param)
	{
		m_RivalWinCount = rivalWinCount;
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

	public int rivalWinCount
	{
		get { return m_RivalWinCount; }
	}

	public EventRivalChaseDefines.eRivalPrizeType prizeType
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
	protected int m_RivalWinCount;
	protected EventRivalChaseDefines.eRivalPrizeType m_PrizeType = EventRivalChaseDefines.eRivalPrizeType.MaxCount;
	protected int m_Index;
	protected object m_Param;
	protected string m_RewardTextID;

	////////////////////////////////////////////////////////////
}

public class EventRivalChaseDataBase : EventDataBaseBase
{
	////////////////////////////////////////////////////////////
	public void AddData(EventRivalChaseData data)
	{
		// A repeated win count is rejected with a warning and the first entry is kept. The index
		// is not checked, so two entries can share an index, and GetDataByIndex then returns the
		// earlier one.
		if (_GetDataByRivalWinCount(data.rivalWinCount) != null)
		{
			Debug.LogWarning("Same is EventInviteFriendData inviteCount index");
			return;
		}

		m_DataContainer.Add(data);
	}

	public EventRivalChaseData GetData(int rivalWinCount)
	{
		return _GetDataByRivalWinCount(rivalWinCount);
	}

	public EventRivalChaseData GetDataByIndex(int index)
	{
		return _GetDataByRivalIndex(index);
	}

	private EventRivalChaseData _GetDataByRivalIndex(int index)
	{
		foreach (EventRivalChaseData curData in m_DataContainer)
		{
			if (curData.index == index)
			{
				return curData;
			}
		}

		return null;
	}

	/// <summary>
	/// This is the number of stored entries, not the highest index or win count.
	/// </summary>
	public int DataMaxCount()
	{
		return m_DataContainer.Count;
	}

	private EventRivalChaseData _GetDataByRivalWinCount(int rivalWinCount)
	{
		foreach (EventRivalChaseData curData in m_DataContainer)
		{
			if (curData.rivalWinCount == rivalWinCount)
			{
				return curData;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the live list, so additions made through it bypass the duplicate check in AddData.
	/// </summary>
	public List<EventRivalChaseData> GetContainer()
	{
		return m_DataContainer;
	}

	////////////////////////////////////////////////////////////
	protected List<EventRivalChaseData> m_DataContainer = new List<EventRivalChaseData>();

	////////////////////////////////////////////////////////////
}
