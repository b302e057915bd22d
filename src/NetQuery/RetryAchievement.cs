/*
 * Sends a retry request for one mission and reads a trophy count and period strings from the
 * reply. Build nests the token, the account sequence and missionSeq inside a gameMissionReq
 * object, and SetMissionNo only forwards to Build. The reply exposes remainTrophyCnt,
 * startDatetime and endDatetime, plus currentTrophy and expireDatetime, which return
 * remainTrophyCnt and endDatetime unchanged.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class RetryAchievement : NetQueryData
	{
		public RetryAchievement()
		{
            OnSetUp("/achievement/burst/retry", new NetRecive.RetryAchievement(), eHTTPMethodType.POST );
		}
		public void Build( int missionSeq )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("gameMissionReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			writer.WritePropertyName("missionSeq");
			writer.Write(missionSeq);
		
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SetMissionNo(int missionSeq) { Build(missionSeq); }
	}
}

namespace NetRecive
{
	public class RetryAchievement : NetReciveData
	{
		public RetryAchievement()
	    {
	    }
	
		/// <summary>
		/// Member names double as JSON keys through ToString; MaxCount only ends the list and is
		/// not read.
		/// </summary>
		public enum eType
		{
			remainTrophyCnt,
			startDatetime,
			endDatetime,

			MaxCount
		}
	
		public string startDatetime
		{
			get { return jsonData.GetString( eType.startDatetime.ToString() ); }
		}
        
		public string endDatetime
		{
			get { return jsonData.GetString(eType.endDatetime.ToString()); }
		}
        
        public long remainTrophyCnt
        {
            get { return jsonData.GetLong(eType.remainTrophyCnt.ToString()); }
        }
        
		public long currentTrophy { get { return remainTrophyCnt; } }
		public string expireDatetime { get { return endDatetime; } }
	}
}
