/*
 * Buys a car that has been unlocked and reads back the effects. Build sends a shopReq with the
 * token and account fields and the car number shifted up by one. The receiver reads top-level
 * values such as the remaining trophy count, the new carSeq, skillNo, curPoint, bossType and a
 * missions int array, plus an Achievements array of objects whose fields come through index
 * getters guarded by CheckCount. The short-named members and aliases at the end forward to these.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{		
	public class UnlockBuyCar : NetQueryData
	{		
		public UnlockBuyCar()
		{
			SetParameter( "/shop/car/unlockbuy/", new NetRecive.UnlockBuyCar() , eHTTPMethodType.POST );
		}
		
		public void Build( int _carNo )
		{
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("shopReq");
			{
				JsonData.WriteObjectStart();				
				Generic_HTTP.PushToken(JsonData); 
				Generic_HTTP.PushAccuntSeq(JsonData);
				
				                                           
				// A zero-based 0 is sent as 1.
				JsonData.WritePropertyName("carNo");										JsonData.Write( _carNo + 1 ); // 차량번호
				
				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}
		public void bfl(int _carNo) { Build(_carNo); }
	}
}





namespace NetRecive
{
	public class UnlockBuyCar : NetReciveData
	{
		/// <summary>
		/// The enum mixes top-level keys with keys inside each Achievements entry; Count is never
		/// read.
		/// </summary>
		public enum eType
		{		
			// 미션
			missions,
			remainTrophyCnt,
			carSeq,
			skillNo,
			curPoint,
						
			bossType,

			// 도감
			Achievements,
			missionType,
			cdnNo,
			missionSeq,
			targetValue,			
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
		public int skillNo								
		{					
			get	{ return	jsonData.GetInt(eType.skillNo.ToString()); }
		}
	
		public int curPoint								
		{					
			get	{ return	jsonData.GetInt(eType.curPoint.ToString()); }
		}	
			
		public int bossType								// 해당 미션을 클리어하기 위해서, 팔아야할 차량타입. 서버 nation 코드와 동일.
		{					
			// Shifted down by one, the reverse of the request's car number: a server bossType of 3
			// becomes 2.
			get	{ return	jsonData.GetInt(eType.bossType.ToString()) - 1; }
		}		
				
		public int[] missions								// 자동차 미션 리스트. :
		{					
			get	{ return	jsonData.GetIntArray(eType.missions.ToString()); }
		}
		
		public int realMissionCount
		{
			get
			{ 
				if( missions == null )
					return 0;

				return missions.Length;
			}		
		}
				
		public JSONObject[] Achievements							
		{					
			get	{ return	jsonData.GetJSONArray(eType.Achievements.ToString()); }
		}
		// ==================================================
		//	api.
		// ==================================================
		
		public string GetMissionType( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return string.Empty;

			return Achievements[a_index].GetString( eType.missionType.ToString() );
		}			
		public int GetCdnNo( int a_index )
		{
			// Numeric getters return -1 for an index past the end, and the string getter returns
			// an empty string.
			if( CheckCount( a_index ) == false )
				return -1;

			return Achievements[a_index].GetInt( eType.cdnNo.ToString() );
		}
		public int GetMissionSeq( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return -1;

			return Achievements[a_index].GetInt( eType.missionSeq.ToString() );
		}
		public int GetTargetValue( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return -1;

			return Achievements[a_index].GetInt( eType.targetValue.ToString() );
		}
		public int AchievementsCount
		{
			get
			{ 
				// A missing Achievements array counts as 0 entries, which is also what ࢻ returns.
				if( Achievements == null )
					return 0;

				return Achievements.Length;
			}		
		}
		protected bool CheckCount( int a_index )
		{
			// Checks against Achievements only, so it bounds these getters and not missions.
			if( Achievements.Length <= a_index )
			{
				Debug.LogWarning("invalid index");
				return false;
			}

			return true;
		}
		public string missionType( int a_index )
		{
			return GetMissionType( a_index );
		}
		public long ࢯ { get { return remainTrophyCnt; } }
		public int ࢻ { get { return AchievementsCount; } }
		public int ࠏ(int a_index) { return GetMissionSeq(a_index); }
		public string bfm(int a_index) { return GetMissionType(a_index); }
		public int bfn(int a_index) { return GetCdnNo(a_index); }
		public int bfo(int a_index) { return GetTargetValue(a_index); }
		/// <summary>
		/// bossIndex carries the minus-one shift from bossType.
		/// </summary>
		public int bossIndex { get { return bossType; } }
		public int originSkill { get { return skillNo; } }
		/// <summary>
		/// Reads practiceLevel by a literal key, not through eType.
		/// </summary>
		public int practiceLevel { get { return jsonData.GetInt("practiceLevel"); } }
		public int completeMissionCount { get { return realMissionCount; } }
		public int[] completeMissions { get { return missions; } }
	}	
}
