/*
 * Lists the cars the player can trade and the stats and trophy values attached to each. Build
 * sends a carReq containing only the token and account fields. The receiver reads the
 * compensateCars array; each per-index getter first calls CheckCount, then reads one field from
 * that entry, falling back to an empty string for the class and 0 for every numeric field.
 * propCount, and its alias count, give the entry count, 0 when the array is absent.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	/// <summary>
	/// 트레이드 할 수 있는 차량 정보 조회
	/// </summary>
	public class TradeCar : NetQueryData
	{
		public TradeCar()
		{
			SetParameter( "/user/car/compensate/", new NetRecive.TradeCar(), eHTTPMethodType.POST );		
		}		
		public void Build()
		{			
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("carReq");
			{
				JsonData.WriteObjectStart();
				
				Generic_HTTP.PushToken(JsonData); 
				Generic_HTTP.PushAccuntSeq(JsonData);
										
				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}		
		public void TradeCarQuery() { Build(); }
	}	
}



namespace NetRecive
{
	public class TradeCar : NetReciveData
	{		
		/// <summary>
		/// Count is never read as a key; the other members name either the array or a field inside
		/// each entry.
		/// </summary>
		public enum eType
		{
			compensateCars,
			carClass,
			carClassTrophy,
			carAccel,
			carAccelTrophy,
			carSpeed,
			carSpeedTrophy,
			carSkill,
			carSkillTrophy,
			carFuleCost,
			carFuleCostTrophy,
			Count,
		}

		// ==================================================
		//	Property.
		// ==================================================
		public JSONObject[]	compensateCars
		{
			// Not cached: each getter reads the array from jsonData once in CheckCount and again
			// for the field.
			get	{	return jsonData.GetJSONArray( eType.compensateCars.ToString() );	}
		}		
		
		public int propCount
		{
			get 
			{ 
				if( compensateCars != null )
					return compensateCars.Length;

				return 0;
			}		
		}

		// ==================================================
		//	API.
		// ==================================================
		
		public string GetCarClass(int a_index)
		{
			if( CheckCount(a_index) == false )
				return string.Empty;	
			
			return compensateCars[a_index].GetString( eType.carClass.ToString() );
		}
		
		public int GetCarClassTrophy(int a_index)
		{
			// Each stat has a trophy field read the same way, so GetCarAccel and GetCarAccelTrophy
			// read the same entry for a given index.
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carClassTrophy.ToString() );
		}
		public int GetCarAccel(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carAccel.ToString() );
		}
		
		public int GetCarAccelTrophy(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carAccelTrophy.ToString() );
		}
		
		
		public int GetCarSpeed(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carSpeed.ToString() );
		}
		
		public int GetCarSpeedTrophy(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carSpeedTrophy.ToString() );
		}
		
		
		public int GetCarSkill(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carSkill.ToString() );
		}
		
		public int GetCarSkillTrophy(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carSkillTrophy.ToString() );
		}
		public int GetCarFuleCost(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carFuleCost.ToString() );
		}
		
		public int GetCarFuleCostTrophy(int a_index)
		{
			if( CheckCount(a_index) == false )
				return 0;	
			
			return compensateCars[a_index].GetInt( eType.carFuleCostTrophy.ToString() );
		}
		
		protected bool CheckCount(int a_index)
		{			
			// Only indexes at or beyond Length are rejected: with two entries, index 1 passes and
			// index 2 logs a warning and returns false.
			if( compensateCars.Length <= a_index )
			{	
				Debug.LogWarning("invelid index");
				return false;			
			}
			return true;
		}
		
		public string carClass(int a_index)
		{
			return GetCarClass(a_index);
		}
		/// <summary>
		/// Alias of propCount.
		/// </summary>
		public int count { get { return propCount; } }
	}		
}
