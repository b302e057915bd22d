/*
 * Fetches the time attack ranking for the player and their app friends. Build sends a
 * timeattackReq whose friendsUserIds array lists the player's own game server id first and then
 * each app friend's id, so three friends yield four entries. The receiver exposes the friends
 * array and index-based getters that first pass the index through CheckCount and fall back to 0 or
 * an empty string when it is past the end.
 */
using UnityEngine;
using System.Collections.Generic;

using static NetDispatcher;

namespace NetQuery
{
	/// <summary>
	/// 타임어택 전체 랭킹 리스트
	/// </summary>
	public class TimeAttackRankingList : NetQueryData
	{
		public TimeAttackRankingList()
		{
			SetParameter( "/TimeAttack/current/list/", new NetRecive.TimeAttackRankingList() , eHTTPMethodType.POST );
		}
		
		public void Build()
		{
			// The friend list is read from the shared social platform singleton at build time, so
			// it must be loaded before Build runs.
			List<SocialPlatformData.SocialPlatformFriendData> friendList = SocialPlatformDataBase.instance.friendDataList.appFriendList;

			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("timeattackReq");
			{
				JsonData.WriteObjectStart();
				Generic_HTTP.PushToken(JsonData); 
				Generic_HTTP.PushAccuntSeq(JsonData);
				JsonData.WritePropertyName("friendsUserIds");
				JsonData.WriteArrayStart();
				{
					JsonData.Write( SocialPlatformDataBase.instance.userData.gameServerUserID );
					foreach( SocialPlatformData.SocialPlatformFriendData data in friendList )
					{
						JsonData.Write( data.gameServerUserID );
					}
				}
				JsonData.WriteArrayEnd();

				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}	
		public void bes() { Build(); }
	}	
}



namespace NetRecive
{
	public class TimeAttackRankingList : NetReciveData
	{				
		
		public enum eType
		{			
			friends,
			accountSeq,
			score,
			carNo,
			carClass,
			resetTime,
			Count,
		}

		// ==================================================
		//	Property.
		// ==================================================
		public JSONObject[] friends
		{
			// Every getter re-reads the array from jsonData through this property, including the
			// Length check in CheckCount.
			get	{ return	jsonData.GetJSONArray( eType.friends.ToString() ); }
		}		

		// ==================================================
		//	api.
		// ==================================================
		public long GetAccountSeq( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return 0;

			return friends[a_index].GetLong(eType.accountSeq.ToString());
		}

		public int GetScore( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return 0;

			return friends[a_index].GetInt(eType.score.ToString());
		}
		public int GetCarNo( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return 0;

			return friends[a_index].GetInt(eType.carNo.ToString());
		}
		public string GetCarClass( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return string.Empty;

			return friends[a_index].GetString(eType.carClass.ToString());
		}
		protected bool CheckCount( int a_index )
		{
			// Only the upper bound is tested: with five entries, index 5 logs a warning and yields
			// false, while index 4 passes.
			if( friends.Length <= a_index )
			{
				Debug.LogWarning("invelid index");
				return false;				
			}

			return true;
		}
		public string carClass( int a_index )
		{
			return GetCarClass( a_index );
		}
		public string resetTime
		{
			get	{ return	jsonData.GetString( eType.resetTime.ToString() ); }
		}
		public JSONObject[] rankingList { get { return friends; } }
		public int GetTimeAttack(int a_index) { return GetScore(a_index); }
	}		
}
