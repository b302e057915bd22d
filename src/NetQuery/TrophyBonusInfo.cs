/*
 * Fetches trophy exchange offers. The request body is an empty object with no token or account
 * fields, and the receiver reads the exchangeInfo array, each entry holding exchangeNo, isDiscount
 * and buyQty; getters pass the index through CheckCount and return empty, false or -1 when it
 * reaches past the end.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{	
	/// <summary>
	/// 트로피 보너스 정보
	/// </summary>
	public class TrophyBonusInfo : NetQueryData
	{
		public TrophyBonusInfo()
		{
			SetParameter( "/shop/trophy/exchange/info", new NetRecive.TrophyBonusInfo() , eHTTPMethodType.POST );		
		}
		
		public void Build()
		{			
			JsonData.WriteObjectStart();				
			JsonData.WriteObjectEnd();	 	
		}	
		public void SetData() { Build(); }
	}	
}



namespace NetRecive
{
	public class TrophyBonusInfo : NetReciveData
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
		//	properties.
		// ==================================================
		public JSONObject[] exchangeInfo
		{
			// Read anew from jsonData on every access, including inside CheckCount.
			get	{	return jsonData.GetJSONArray( eType.exchangeInfo.ToString() );	}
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
			// An index of Length or more returns -1; a valid entry returns its buyQty as an int.
			if( CheckCount(a_index) == false )
				return -1;

			return exchangeInfo[a_index].GetInt( eType.buyQty.ToString() );
		}
		public int JSONArrayCount
		{
			get
			{
				// No exchangeInfo key in the reply means a count of 0.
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
		/// These aliases forward unchanged, so GetBonusAmount also yields -1 for an index past the
		/// end.
		/// </summary>
		public int recivedCount { get { return JSONArrayCount; } }
		public bool GetIsSale(int a_index) { return GetIsDiscount(a_index); }
		public string GetItemCode(int a_index) { return GetExchangeNo(a_index); }
		public int GetBonusAmount(int a_index) { return GetBuyQty(a_index); }
	}		
}
