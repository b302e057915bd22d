/*
 * A lazily built registry of store products keyed by item name, with helpers that map the
 * item-code and currency enums to and from strings. The first access to instance creates the
 * object and has StorePayDataBaseBuilder fill it through AddData. The selected price currency is
 * kept separately for callers to set.
 */
using UnityEngine;

public class StorePayDataBase
{
	//------------------------------------------------------
	public enum eItemCode
	{
		ShopItem_1 = 0,
		ShopItem_2,
		ShopItem_3,
		ShopItem_4,
		ShopItem_5,
		ShopItem_6,
		
		Event_NoneBuyUser,
		Event_BuyUserRebuy,

		MaxCount,
		Undefined,
	}
	
	public enum ePriceCurrency
	{
		KRW,
		USD,
		JPY,
		RMB,
		MaxCount
	}
	//------------------------------------------------------
	private ePriceCurrency								m_PriceCurrencyType;
	protected System.Collections.Generic.Dictionary<string, StorePayData>	m_DataContainer = new System.Collections.Generic.Dictionary<string, StorePayData>();
	
	//------------------------------------------------------
	private static StorePayDataBase						ms_Instance = null;
	
	public static string GetStrCodePriceCurrency(ePriceCurrency _ePriceCurrency)
	{
		// For example, USD gives "PriceCurrency_USD".
		string resultStr = "PriceCurrency_" + _ePriceCurrency.ToString();
		return resultStr;
	}	

	public static eItemCode ConvertItemCode(string value)
	{
		// Only codes 0 to MaxCount - 1, ShopItem_1 through Event_BuyUserRebuy, are compared,
		// case-sensitively. Any other string, including "MaxCount", yields Undefined.
		for(int i = 0; i < (int)eItemCode.MaxCount; ++i)
		{
			eItemCode target = (eItemCode)i;
			if(target.ToString() == value)
			{
				return target;
			}
		}
		
		return eItemCode.Undefined;
	}
	
	public static StorePayDataBase instance
	{
		get
		{
			if(ms_Instance == null)	
			{
				// ms_Instance is assigned before Build so that the builder receives this object.
				// Any use of instance during building then returns it instead of creating another
				// one.
				ms_Instance = new StorePayDataBase();
				ms_Instance.Build();
			}
			
			return ms_Instance;
		}
	}
	
	//------------------------------------------------------
	protected void Build()
	{
		StorePayDataBaseBuilder.Build(ms_Instance);
	}
		
	public void AddData(StorePayData data)
	{
		// The first item with a given name is kept, and later duplicates are dropped with a
		// warning.
		if(m_DataContainer.ContainsKey(data.itemName))
		{
			Debug.LogWarning("failed same car index in container");
			return;
		}
		
		m_DataContainer.Add(data.itemName, data);
	}
	
	public StorePayData GetData(string itemName)
	{
		if(false == m_DataContainer.ContainsKey(itemName))
			return null;
			
		return m_DataContainer[itemName];
	}
	
	public StorePayData GetDataByItemCode(eItemCode _eCode)
	{	
		foreach(System.Collections.Generic.KeyValuePair<string, StorePayData> _pair in m_DataContainer)
		{
			if(_pair.Value.itemCode == _eCode)
				return _pair.Value;
		}
		
		return null;
	}
	
	/// <summary>
	/// Holds KRW, the zero value, until it is set.
	/// </summary>
	public ePriceCurrency		priceCurrencyType				{		get {return m_PriceCurrencyType;}			set {m_PriceCurrencyType = value;}	}
}
