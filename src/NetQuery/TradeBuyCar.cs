/*
 * Buys a car by trading in an owned one. Build writes a shopReq with the token and account fields,
 * the target car number shifted up by one, and the trade-in car's number, sequence and
 * compensation class unchanged; the receiver reads the remaining trophy count, the new carSeq and
 * a missions int array.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	public class TradeBuyCar : NetQueryData
	{
		public TradeBuyCar()
		{
			SetParameter( "/shop/car/compensate/", new NetRecive.TradeBuyCar(), eHTTPMethodType.POST );
		}

		public void Build( int _carNo, int _junkCarNo, long _junkCarSeq, string _compensateClass )
		{
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("shopReq");
			{
				JsonData.WriteObjectStart();
				Generic_HTTP.PushToken(JsonData); 
				Generic_HTTP.PushAccuntSeq(JsonData);

				// Only carNo gets the plus-one shift: a _carNo of 2 is sent as 3, while _junkCarNo
				// goes out as passed.
				JsonData.WritePropertyName("carNo");										JsonData.Write( _carNo + 1 ); // 차량번호
				JsonData.WritePropertyName("junkCarNo");									JsonData.Write( _junkCarNo );
				JsonData.WritePropertyName("junkCarSeq");									JsonData.Write( _junkCarSeq );
				JsonData.WritePropertyName("compensateClass");								JsonData.Write( _compensateClass );

				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}
	}
}



namespace NetRecive
{
	public class TradeBuyCar : NetReciveData
	{
		public enum eType
		{
			missions,
			remainTrophyCnt,
			carSeq,
			Count,
		}

		// ==================================================
		//	Property.
		// ==================================================
		public long remainTrophyCnt									
		{					
			get	{ return	jsonData.GetLong(eType.remainTrophyCnt.ToString()); }
		}		
		public long carSeq								
		{					
			get	{ return	jsonData.GetLong(eType.carSeq.ToString()); }
		}
		public int[] missions								
		{					
			get	{ return	jsonData.GetIntArray(eType.missions.ToString()); }
		}
		
		public int realMissionCount
		{
			get
			{ 
				// A reply without missions counts as zero completed missions.
				if( missions == null )
					return 0;

				return missions.Length;
			}		
		}
		/// <summary>
		/// Aliases for the properties above.
		/// </summary>
		public long trophyValue { get { return remainTrophyCnt; } }
		public int completeMissionCount { get { return realMissionCount; } }
		public int[] completeMissions { get { return missions; } }
	}
}
