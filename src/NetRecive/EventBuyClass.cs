/*
 * Parses the class car purchase reply: the remaining trophies, the bought car's sequence and the
 * missions array, with completeMissions and completeMissionCount as aliases.
 */
using UnityEngine;

namespace NetRecive
{
	public class EventBuyClass : NetReciveData
	{
		public enum eType
		{
			missions,
			remainTrophyCnt,
			carSeq,
			Count,
		}
		public EventBuyClass() {}
		public long remainTrophyCnt{                get{                                                 return jsonData.GetLong (eType.remainTrophyCnt.ToString ());                    }                }
		public long carSeq{                get{ return jsonData.GetLong (eType.carSeq.ToString ());}                }//클래스 자동차 구입시 
		public int[] missions{ get{return jsonData.GetIntArray(eType.missions.ToString());}} //** 해금된 트로피 조건
		/// <summary>
		/// Returns 0 when missions is null; the array is fetched again on each access.
		/// </summary>
		public int missionCnt{                get{                                                 if (missions == null){return 0;}return missions.Length;}                    }
		/// <summary>
		/// Reads the literal remainGoldAmt key, which has no eType entry.
		/// </summary>
		public long cashA_jewel { get { return jsonData.GetLong("remainGoldAmt"); } }
		public int completeMissionCount { get { return missionCnt; } }
		public int[] completeMissions { get { return missions; } }
	}
}
