/*
 * Tire gift holder that adds a settable car ID to the inherited active flag; the ID is 0 until
 * something writes it.
 */
using UnityEngine;
using static CRSystem.EventData;

public class EventTireGiftDataBase : EventDataBaseBase
{
	////////////////////////////////////////////////////////////
	public int eventCarID
	{
		get { return m_EventCarID; }
		set { m_EventCarID = value; }
	}

	////////////////////////////////////////////////////////////
	protected int m_EventCarID;
}
