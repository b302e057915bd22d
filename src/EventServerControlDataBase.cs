/*
 * Keeps a per-content enable table built from the server control packet. Build empties the table,
 * matches each received name against the eContentsName member names and stores the received enable
 * flag. IsContentsActive reports true only when the holder is active and the content arrived
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;

using static CRSystem.EventData;


public class EventServerControlDataBase : EventDataBaseBase
{
	/// <summary>
	/// The active check comes first because m_Container stays null until Build runs, and a new
	/// holder starts inactive.
	/// </summary>
	public bool IsContentsActive(eContentsName eContents)
	{
		if (isEventActive == false)
		{
			return false;
		}

		if (m_Container.ContainsKey(eContents) == false)
		{
			return false;
		}

		ActiveContantsData data = m_Container[eContents];
		return     data.m_IsEnable;
	}

	public void Build(NetRecive.ServerEventControl serverData)
	{
		// The flag starts true and is turned off for a null list, an empty list or a list with no
		// recognized names; a list holding only unknown names leaves the table empty and the
		// holder inactive.
		isEventActive = true;

		m_Container = new Dictionary<eContentsName, ActiveContantsData>();

		if (serverData.serverControlList == null)
		{
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("EventServerDisableContentsDataBase() serverData.serverControlList == null");
			}

			isEventActive = false;
		}
		else if (serverData.serverControlList.Length == 0)
		{
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("EventServerDisableContentsDataBase() serverData.serverControlList.Length == 0");
			}

			isEventActive = false;
		}

		if (isEventActive == false)
		{
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("EventServerDisableContentsDataBase() isEventActive == false");
			}

			return;
		}

		for (int i = 0; i < serverData.serverControlList.Length; ++i)
		{
			string temp1 = serverData.GetServerControlName(i);
			bool temp2 = serverData.GetServerControlEnable(i);

			for (int k = 0; k < (int)(eContentsName.MaxCount); ++k)
			{
				eContentsName tempData_1 = (eContentsName)k;

				// Names must equal the enum member names exactly, including case, so "SendTire"
				// matches but "sendtire" does not. A name sent twice keeps the last enable value.
				if (tempData_1.ToString() == temp1)
				{
					ActiveContantsData data = MakeContentsData(tempData_1);
					data.m_IsEnable = temp2;
				}
			}
		}

		if (m_Container.Count == 0)
		{
			isEventActive = false;
		}
	}

	/// <summary>
	/// Returns the existing entry or adds a new disabled one, so the table holds at most one entry
	/// per content.
	/// </summary>
	protected ActiveContantsData MakeContentsData(eContentsName eContents)
	{
		ActiveContantsData data = null;

		if (m_Container.ContainsKey(eContents) == true)
		{
			data = m_Container[eContents];
		}
		else
		{
			data = new ActiveContantsData();
			data.m_eContentsName = eContents;

			m_Container.Add(eContents, data);
		}

		return data;
	}

	public class ActiveContantsData
	{
		public eContentsName m_eContentsName = eContentsName.MaxCount;
		public bool m_IsEnable = false;
	}

	public enum eContentsName
	{
		SendTire = 0,
		RequestPresent,
		SendPresent,
		RivalChaseEvent,
		CharacterRewardSell,
		loginAttendEvent,
		LetterEvent,
		FriendInvite,
		pushTime,
		MarblePop,
		Lottery,
		FirstApproval,
		GoldPlusEvent,
		LotteryPointEvent,

		MaxCount
	}

	Dictionary<eContentsName, ActiveContantsData> m_Container = null;
}
