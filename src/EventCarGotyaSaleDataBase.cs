/*
 * Stores the trophy prices for an event car draw and its retry, set together by Set or one at a
 * time through the properties.
 */
using UnityEngine;

public class EventCarGotyaSaleDataBase : EventDataBaseBase
{
	#region ProtectedField
	protected int m_TrophyCost;
	protected int m_RetryTrophyCost;
	#endregion ProtectedField 

	/// <summary>
	/// Overwrites both prices in one call.
	/// </summary>
	public void Set(int trophyCost, int retryTrophyCost)
    {
		m_TrophyCost = trophyCost;
		m_RetryTrophyCost = retryTrophyCost;
    }

	#region PublicProperty
	public int trophyCost
	{
		get
        {
			return m_TrophyCost;
		}
		set
        {
			m_TrophyCost = value;
        }
	}
	public int retryTrophyCost
	{
		get
		{
			return m_RetryTrophyCost;
		}
		set
        {
			m_RetryTrophyCost = value;
        }
	}
	#endregion PublicProperty

}
