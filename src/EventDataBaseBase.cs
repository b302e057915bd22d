/*
 * Base for each event holder: a single active flag that is false until set and that subclasses may
 * override.
 */
using UnityEngine;

public class EventDataBaseBase
{
	public virtual bool isEventActive
	{
		get
		{
			return m_IsEventActive;
		}
		set
		{
			m_IsEventActive = value;
		}
	}

	protected bool m_IsEventActive;
}
