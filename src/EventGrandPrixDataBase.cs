/*
 * Grand prix holder that adds a settable car index to the inherited active flag; the index is 0
 * until something writes it.
 */
using UnityEngine;
using static CRSystem.EventData;

public class EventGrandPrixDataBase : EventDataBaseBase
{
	////////////////////////////////////////////////////////////
	public int carIndex
	{
		get { return m_CarIndex; }
		set { m_CarIndex = value; }
	}

	////////////////////////////////////////////////////////////
	protected int m_CarIndex;
}
