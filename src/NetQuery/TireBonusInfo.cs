/*
 * Asks for tire exchange offers and reads them back as a list. Build writes only an empty root
 * object, with no token or account fields, and the receiver reads the exchangeInfo array, whose
 * entries each carry exchangeNo, isDiscount and buyQty. Index getters go through CheckCount and
 * return defaults when the index is too large.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	/// <summary>
	/// 타이어 보너스 정보
	/// </summary>
	public class TireBonusInfo : NetQueryData
	{
		public TireBonusInfo()
		{
			SetParameter( "/shop/tire/exchange/info", new NetRecive.TireBonusInfo() , eHTTPMethodType.POST );
		}
		
		/// <summary>
		/// The whole body is the JSON text {}.
		/// </summary>
		public void Build()
		{			
			JsonData.WriteObjectStart();				
			JsonData.WriteObjectEnd();			
		}	
		public void SetPacket() { Build(); }
	}	
}



namespace NetRecive
{		

	public class TireBonusInfo : NetReciveData
	{				
		
		public enum eType
		{			
			exchangeInfo,
			exchangeNo,
			isDiscount,
			buyQty,
			MaxCount,
		}	

		// ==================================================
		//	Property.
		// ==================================================
		public JSONObject[] exchangeInfo
		{
			get	{ return	jsonData.GetJSONArray( eType.exchangeInfo.ToString() ); }
		}		
		// ==================================================
		//	api.
		// ==================================================
		public string GetExchangeNo( int a_index )
		{
			if( CheckCount(a_index) == false )
				return string.Empty;

			return exchangeInfo[a_index].GetString( eType.exchangeNo.ToString() );
		}
		public bool GetIsDiscount( int a_index )
		{
			if( CheckCount(a_index) == false )
				return false;

			return exchangeInfo[a_index].GetBoolean( eType.isDiscount.ToString() );
		}
		public int GetBuyQty( int a_index )
		{
			// An index past the end yields -1 here rather than 0.
			if( CheckCount(a_index) == false )
				return -1;

			return exchangeInfo[a_index].GetInt( eType.buyQty.ToString() );
		}
		public int JSONArrayCount
		{
			get
			{
				// A null array counts as zero entries, so callers can loop up to this count
				// without their own null test.
				if( exchangeInfo == null )
					return 0;

				return exchangeInfo.Length;
			}
		}		
		protected bool CheckCount( int a_index )
		{
			if( exchangeInfo.Length <= a_index )
			{
				Debug.LogWarning("invalid index");
				return false;
			}

			return true;
		}
		public string exchangeNo( int a_index )
		{
			return GetExchangeNo( a_index );
		}
			
		/// <summary>
		/// These members forward straight to the getters above, with the same defaults.
		/// </summary>
		public int exchangeTireListLength { get { return JSONArrayCount; } }
		public bool GetExchangeTireListBool(int a_index) { return GetIsDiscount(a_index); }
		public string GetExchangeTireListItemNo(int a_index) { return GetExchangeNo(a_index); }
		public int GetExchangeTireListExtraVal(int a_index) { return GetBuyQty(a_index); }
	}	
}
