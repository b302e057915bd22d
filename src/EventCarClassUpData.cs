/*
 * Holds event prices per car class, each with a sale percentage, in a dictionary keyed by class
 * type. Records are built with Init and registered with AddData, which rejects a second record for
 * a class already present. GetData returns null for a class with no record.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventCarClassUpData
{
	#region ProtectedField
	protected CRSystem.eCarClassType m_CarClassType;
	protected int m_Cost;
	protected int m_SalePercentage;                  // 트로피 가격 할인률
	#endregion ProtectedField 

	public EventCarClassUpData()
    {
    }

	public void Init(CRSystem.eCarClassType classType, int Cost, int salePercentage)
    {
		m_CarClassType = classType;
		m_Cost = Cost;
		m_SalePercentage = salePercentage;
    }

	#region PublicProperty
	public CRSystem.eCarClassType carClassType
	{
		get
		{
			return m_CarClassType;
		}
	}
	public int cost
	{
		get
		{
			return m_Cost;
		}
	}
	public int salePercentage
	{
		get
        {
			return m_SalePercentage;
        }
	}
	#endregion PublicProperty
}

public class EventCarClassUpDataBase : EventDataBaseBase
{

	#region ProtectedField
	protected Dictionary<CRSystem.eCarClassType, EventCarClassUpData> m_DataContainer
		= new Dictionary<CRSystem.eCarClassType, EventCarClassUpData>();
	#endregion ProtectedField

	/// <summary>
	/// A duplicate class logs a warning and keeps the first record; the new one is not stored.
	/// </summary>
	public void AddData(EventCarClassUpData data)
    {
		if(m_DataContainer.ContainsKey(data.carClassType))
        {
			Debug.LogWarning("failed same car index in container");
			return;
        }

		m_DataContainer.Add(data.carClassType, data);
    }

	public EventCarClassUpData GetData(CRSystem.eCarClassType classType)
    {
		if (!m_DataContainer.ContainsKey(classType))
			return null;

		return m_DataContainer[classType];
	}
}
