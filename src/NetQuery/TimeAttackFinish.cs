/*
 * Reports the end of a time attack run and reads back the resulting balances. Build writes one
 * gameFinishReq object with the token and account fields plus every run statistic passed in, in a
 * fixed order, and the query is POSTed. The receiver then reads remainGoldAmt, remainTireCnt and
 * rewardCarNo from the reply, using enum member names as the JSON keys.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	public class TimeAttackFinish : NetQueryData
	{
		public TimeAttackFinish()
		{
			SetParameter( "/TimeAttack/game/finish/", new NetRecive.TimeAttackFinish(), eHTTPMethodType.POST );
		}

		/// <summary>
		/// Each parameter maps to exactly one JSON field, written as given except _carNo, which is
		/// shifted by one.
		/// </summary>
		public void Build( string _gameMode, int _carNo, long _x, long _y, long _distance, long _speed, long _point, long _combo
		                  ,long _gold, long _score, long _raceValue, long _crashCnt, long _maxSpeedCrashCnt, long _carDestroyCnt
		                  ,long _jumpCnt, string _listno, long _chacha, int _rivalWinCount, bool _isTrial )
		{		
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("gameFinishReq");				
			{
				JsonData.WriteObjectStart();		
				{
					Generic_HTTP.PushToken(JsonData); 
					Generic_HTTP.PushAccuntSeq( JsonData );							
					
					JsonData.WritePropertyName("gameMode");									JsonData.Write( _gameMode ); // 레이스 모드
					// The caller's car number is zero-based while the server gets one more:
					// passing 0 sends carNo 1, passing 4 sends 5.
					JsonData.WritePropertyName("carNo");									JsonData.Write( _carNo + 1	); // 차량번호		
					JsonData.WritePropertyName("x");										JsonData.Write( _x ); // x 좌표 
					JsonData.WritePropertyName("y");										JsonData.Write( _y ); // y 좌표
					JsonData.WritePropertyName("distance");									JsonData.Write( _distance ); // 주행 거리 
					JsonData.WritePropertyName("speed");									JsonData.Write( _speed ); // 현재 속도 
					JsonData.WritePropertyName("point");									JsonData.Write( _point ); // 포인트
					JsonData.WritePropertyName("combo");									JsonData.Write( _combo ); // 콤보수
					JsonData.WritePropertyName("gold");										JsonData.Write( _gold ); // 획득경험치
					JsonData.WritePropertyName("score");									JsonData.Write( _score ); // 스코어
					JsonData.WritePropertyName("raceValue");								JsonData.Write( _raceValue ); // 레이스 밸류
					JsonData.WritePropertyName("crashCnt");									JsonData.Write( _crashCnt ); // 부딪힌 횟수
					JsonData.WritePropertyName("maxSpeedCrashCnt");							JsonData.Write( _maxSpeedCrashCnt ); // 최고 속도에서 충돌 횟수
					JsonData.WritePropertyName("carDestroyCnt");							JsonData.Write( _carDestroyCnt );
					JsonData.WritePropertyName("jumpCnt");									JsonData.Write( _jumpCnt ); // 점프 횟수
					// The skill list goes out as a single string, unparsed.
					JsonData.WritePropertyName("useSkillListNo");							JsonData.Write( _listno );  // 사용 스킬 인덱스 
					JsonData.WritePropertyName("chacha");									JsonData.Write( _chacha );  // 전진, 후진 시간
					JsonData.WritePropertyName("rivalWinCount");							JsonData.Write( _rivalWinCount ); // 대결 횟수
					JsonData.WritePropertyName("isTrial");									JsonData.Write( _isTrial );	// 체험판
				}			
				// Closes gameFinishReq; the next WriteObjectEnd closes the root, so start and end
				// calls must stay paired.
				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}		
	}
}




namespace NetRecive
{
	/// <summary>
	/// 결과
	/// </summary>	
	public class TimeAttackFinish : NetReciveData
	{
		
		/// <summary>
		/// MaxCount is never read as a key; the properties use only the first three names.
		/// </summary>
		public enum eType
		{
			remainGoldAmt,
			remainTireCnt,
			rewardCarNo,
			MaxCount,
		}	

		// ==================================================
		//	Property.
		// ==================================================
		public long remainGoldAmt							
		{					
			get	{ return	jsonData.GetLong(eType.remainGoldAmt.ToString()); }
		}					
		public long remainTireCnt							
		{					
			get	{ return	jsonData.GetLong(eType.remainTireCnt.ToString()); }
		}		
		public int rewardCarNo							
		{					
			// Read as an int and returned without the plus-one shift the request applies to carNo.
			get	{ return	jsonData.GetInt(eType.rewardCarNo.ToString()); }
		}									
	}	
}
