/*
 * Uses one item on the server: Build writes a useItemReq with the token, account and a long item
 * code, and the receiver reads back the item code, the remaining count and a missions int array.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	/// <summary>
	/// 아이템 사용
	/// </summary>
	public class UseItem : NetQueryData 
	{	
		public UseItem()
		{
			SetParameter( "/play/item/use/", new NetRecive.UseItem() , eHTTPMethodType.POST );
		}
		
		public void Build(long _itemCode)
		{
			// Start and end calls must stay paired: the outer object wraps useItemReq, which wraps
			// the fields.
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("useItemReq");
			{
				JsonData.WriteObjectStart();				
				
				Generic_HTTP.PushToken(JsonData); 	// 인증토큰
				Generic_HTTP.PushAccuntSeq(JsonData);	// 계정고유번호
				
				// Sent as a long here, while the reply's itemCode is read back as an int.
				JsonData.WritePropertyName("itemCode");										JsonData.Write( _itemCode ); // 아이템코드

				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}
	}
}





namespace NetRecive
{
	/// <summary>
	/// 수령
	/// </summary>	
	public class UseItem : NetReciveData
	{
		public enum eType
		{			
			itemCode,											// 아이템를 정상적으로 사용하면 사용한아이템를 리턴한다.
			itemCount,											// 잔여 아이템 갯수.
			missions,											// 클리어된 미션 item, carItem.
			Count,
		}

		// ==================================================
		//	Property.
		// ==================================================				
		public int itemCode
		{
			get	{ return jsonData.GetInt( eType.itemCode.ToString() ); }
		}	
		public int itemCount
		{
			get	{ return jsonData.GetInt( eType.itemCount.ToString() ); }
		}

		public int[] missions								
		{					
			get	{ return	jsonData.GetIntArray(eType.missions.ToString()); }
		}		
		
		public int realMissionCount
		{
			get
			{ 
				// A reply without missions counts as 0 cleared missions.
				if( missions == null )
					return 0;

				return missions.Length;
			}		
		}
	}		
}
