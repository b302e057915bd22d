/// <summary>
/// Holds one store product: its code, name and trophy count, set by Init, plus one price per
/// currency kept in a dictionary. AddPriceData wraps a currency and an amount in a nested PriceData
/// and stores it under that currency, and GetPrice looks it up again.
/// </summary>
public class StorePayData
{
	//------------------------------------------------------
	protected StorePayDataBase.eItemCode			m_ItemCode;
	/// <summary>
	/// StorePayDataBase keys items by this name, so Init must set it before the item is passed to
	/// AddData.
	/// </summary>
	protected string								m_ItemName;
	protected int								m_TrophyCount;
	
	private System.Collections.Generic.Dictionary<StorePayDataBase.ePriceCurrency, PriceData> m_priceContainer = new System.Collections.Generic.Dictionary<StorePayDataBase.ePriceCurrency, PriceData>();	
	
	//------------------------------------------------------
	public StorePayData()
	{
	}
	
	public void Init(StorePayDataBase.eItemCode _eItemCode, string _itemName, int _trophyCount)
	{
		m_ItemCode		= _eItemCode;
		m_ItemName		= _itemName;
		m_TrophyCount	= _trophyCount;
	}
	
	public void AddPriceData(StorePayDataBase.ePriceCurrency ePriceCurrency, float price)
	{
		PriceData priceData = new PriceData();
		
		priceData.Init(ePriceCurrency, price);
		
		// Assigned through the indexer, so adding the same currency twice keeps only the later
		// price.
		m_priceContainer[ePriceCurrency] = priceData; 
	}
	
	public float GetPrice(StorePayDataBase.ePriceCurrency ePriceCurrency)
	{
		if(false == m_priceContainer.ContainsKey(ePriceCurrency)) 
		{
			// A currency with no entry reads as 0, the same as a stored price of 0.
			return 0.0f;
		}
			
		
		PriceData priceData 	= m_priceContainer[ePriceCurrency];
		return priceData.price;
	}
	
	public string						itemName				{		get {return m_ItemName;}			}
	public int							trophyCount				{		get {return m_TrophyCount;}			}
	public StorePayDataBase.eItemCode	itemCode				{		get {return m_ItemCode;}			}
	
	//--------------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------------
	public class PriceData
	{
		private StorePayDataBase.ePriceCurrency		m_ePriceCurrency;
		protected float								m_Price;
		
		//------------------------------------------------------
		public PriceData()
		{
		}
		
		public void Init(StorePayDataBase.ePriceCurrency ePriceCurrency, float price)
		{
			m_ePriceCurrency	= ePriceCurrency;
			m_Price				= price;
		}
		
		public StorePayDataBase.ePriceCurrency priceCurrency			{		get { return m_ePriceCurrency; }		}
		public float price												{		get { return m_Price; }					}
	}
}
