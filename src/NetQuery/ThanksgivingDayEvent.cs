/*
 * Requests a distance value from the server: the query POSTs a distanceReq object holding only the
 * token and account fields, and the paired receiver exposes the returned distance as a long.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	/// <summary>
	/// 추석 이벤트
	/// </summary>
	public class ThanksgivingDayEvent : NetQueryData
	{
		public ThanksgivingDayEvent()
		{
			SetParameter( "/Event/Chuseok/distance/", new NetRecive.ThanksgivingDayEvent() , eHTTPMethodType.POST );
		}
		
		public void Build()
		{
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("distanceReq");
			{
				JsonData.WriteObjectStart();
				Generic_HTTP.PushToken(JsonData); 
				Generic_HTTP.PushAccuntSeq(JsonData);		
				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}	
		public void ber() { Build(); }
	}	
}



namespace NetRecive
{
	public class ThanksgivingDayEvent : NetReciveData
	{				
		public enum eType
		{
			 distance,
			 MaxCount,
		}	
		
		// ==================================================
		//	property.
		// ==================================================
		public long distance									
		{					
			// The key is the enum member's name, so renaming eType.distance changes which JSON
			// field is read.
			get	{ return	jsonData.GetLong(eType.distance.ToString()); }
		}						
		public long _ODO { get { return distance; } }
	}	
}
