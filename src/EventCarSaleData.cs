/*
 * Holds event sale prices per car, keyed by car index. Init fills one record, and AddData
 * registers it unless that car index already has one. In that case it logs a warning and keeps the
 * first record. GetData returns null for an unregistered car.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventCarSaleData
{
	#region ProtectedField
	protected int m_CarIndex;
	protected int m_TrophyCost;
	protected int m_SalePercentage;                  // 트로피 가격 할인률
	#endregion ProtectedField 

	public EventCarSaleData()
    {
    }

	public void Init(int carIndex, int trophyCost, int salePercentage)
    {
		m_CarIndex = carIndex;
		m_TrophyCost = trophyCost;
		m_SalePercentage = salePercentage;
    }

	#region PublicProperty
	public int carIndex
	{
		get
        {
			return m_CarIndex;
        }
	}
	public int trophyCost
	{
		get
		{
			return m_TrophyCost;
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

public class EventCarSaleDataBase : EventDataBaseBase
{

	#region ProtectedField
	protected Dictionary<int, EventCarSaleData> m_DataContainer
		= new Dictionary<int, EventCarSaleData>();
	#endregion ProtectedField

	public void AddData(EventCarSaleData data)
    {
		if(m_DataContainer.ContainsKey(data.carIndex))
        {
			Debug.LogWarning("failed same car index in container");
			return;
        }

		m_DataContainer.Add(data.carIndex, data);
    }

	/// <summary>
	/// Returns null rather than throwing when the car has no entry.
	/// </summary>
	public EventCarSaleData GetData(int carIndex)
    {
		if (!m_DataContainer.ContainsKey(carIndex))
			return null;

		return m_DataContainer[carIndex];
	}
}
