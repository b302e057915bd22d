/*
 * Stores the friend event status taken from a packet. Set also marks the event active, so a holder
 * that never receives Set stays inactive with a null status.
 */
using UnityEngine;
using static CRSystem.EventData;

public class EventFriendDataBase : EventDataBaseBase
{
	////////////////////////////////////////////////////////////
	public void Set(NetRecive.EventFriendInfo packet)
	{
		isEventActive = true;
		m_EventStatus = packet.eventStatus;
	}

	////////////////////////////////////////////////////////////
	public string eventStatus
	{
		get { return m_EventStatus; }
	}

	////////////////////////////////////////////////////////////
	protected CRSystem.RankData m_DriveData;
	protected CRSystem.RankData m_HurdleData;
	protected CRSystem.RankData m_TotalData;
	protected string m_EventStatus;

	////////////////////////////////////////////////////////////
}
