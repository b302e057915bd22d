/*
 * Sends a tire present to another account and reads dormancy rewards, records and achievement
 * entries from the reply. Build writes a tireReq with the token, the account sequence, the target
 * account, the dormancy flag and CRSystem.isGameCenterLogin; Set and Init both forward to Build.
 * On the reply side, scalar values are read by key, records is an int array counted by
 * RecordCount, and the Achievements array is read one field at a time through CheckArrayIndex. The
 * many alias members at the end return those same values under other names.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SendTire : NetQueryData
	{
		public SendTire()
		{
            OnSetUp("/tire/present/send/", new NetRecive.SendTire(), eHTTPMethodType.POST);
		}
		public void Build( long target_accountSeq, bool isDormancy )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("tireReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			writer.WritePropertyName("targetAccountSeq");
			writer.Write(target_accountSeq);
		    writer.WritePropertyName("isDormancy");
		    writer.Write(isDormancy);
		    writer.WritePropertyName("isGameCenterLogin");
		    // The Game Center flag is read from CRSystem at the moment Build runs, not passed in
		    // by the caller.
		    writer.Write(CRSystem.isGameCenterLogin);
		    
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void Set(long target_accountSeq, bool isDormancy) { Build(target_accountSeq, isDormancy); }
		public void Init(long target_accountSeq, bool isDormancy) { Build(target_accountSeq, isDormancy); }
	}
}

namespace NetRecive
{
	public class SendTire : NetReciveData
	{
		public SendTire()
		{
		}
		
		
		/// <summary>
		/// Names are used as JSON keys through ToString. missionType, cdnNo, missionSeq and
		/// targetValue are keys inside each Achievements entry rather than at top level.
		/// </summary>
		public enum eType
		{
			dormancyTireSendCnt,
			dormancyGoldAmt,
			dormancyScore,
			carSeq,
			records,
			Achievements,
			missionType,
			cdnNo,
			missionSeq,
			targetValue,

			Count,
		}
		
		public long dormancyTireSendCnt
		{
			get { return jsonData.GetLong(eType.dormancyTireSendCnt.ToString()); }
		}

		public long dormancyGoldAmt
		{
			get { return jsonData.GetLong(eType.dormancyGoldAmt.ToString()); }
		}
		public int dormancyScore
		{
			get { return jsonData.GetInt(eType.dormancyScore.ToString()); }
		}
		public long carSeq
		{
			get { return jsonData.GetLong(eType.carSeq.ToString()); }
		}
		
		public int[] records
		{
			get	{return jsonData.GetIntArray( eType.records.ToString());}
		}
		
		public int RecordCount
		{
			get	{ if (records == null) return 0; return records.Length; }
		}

		public JSONObject[] Achievements {
			get
			{
				return jsonData.GetJSONArray( eType.Achievements.ToString());
			}
		}

		public string missionType( int index)
		{
			if (CheckArrayIndex(index) == false)
				return string.Empty;

			return Achievements[index].GetString( eType.missionType.ToString());
		}
		/// <summary>
		/// A rejected index returns -1 rather than 0, as it does in missionSeq and targetValue;
		/// missionType returns an empty string instead.
		/// </summary>
		public int cdnNo( int page_index)
		{
			if (CheckArrayIndex(page_index) == false)
				return -1;
			
			return Achievements[page_index].GetInt( eType.cdnNo.ToString());
		}
		public int missionSeq( int page_index)
		{
			if (CheckArrayIndex(page_index) == false)
				return -1;
			
			return Achievements[page_index].GetInt( eType.missionSeq.ToString());
		}
		public int targetValue( int index)
		{
			if (CheckArrayIndex(index) == false)
				return -1;
			
			return Achievements[index].GetInt( eType.targetValue.ToString());
		}
		
		public int itemRowCount
		{
			get	{	if ( Achievements == null)
				return 0;
				
			    return Achievements.Length;}
		}
		
		/// <summary>
		/// An index passes only when it is below Achievements.Length. For a three-entry array,
		/// index 3 logs a warning and fails.
		/// </summary>
		protected bool CheckArrayIndex( int page_index)
		{
			if (Achievements.Length <= page_index)
			{
				UnityEngine.Debug.LogWarning("invalid index");
				return false;
			}
			
			return true;
		}

		public int iAchieveCount { get { return itemRowCount; } }
		public int GetAchieveId(int index) { return missionSeq(index); }
		public int GetCount(int index) { return targetValue(index); }
		public string GetMissionType(int index) { return missionType(index); }
		public int GetMissionCndNo(int index) { return cdnNo(index); }
		public int iGiftCount { get { return RecordCount; } }
		public int getnum { get { return RecordCount; } }
		public int[] fMyScore { get { return records; } }
		public int[] ranking { get { return records; } }
		/// <summary>
		/// These two keys are literal strings, not eType members, so they sit outside the enum's
		/// key list.
		/// </summary>
		public long recive_gift_tir_time { get { return jsonData.GetLong("giftTire_time"); } }
		public int send_gift_trio_count { get { return jsonData.GetInt("inviteReward_count"); } }
	}
}
