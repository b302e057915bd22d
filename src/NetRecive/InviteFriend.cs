/*
 * Reads the invite response. It holds top-level counts (total invites and remaining tires), an int
 * array of records, and an Achievements array whose entries carry a mission type, cdn number,
 * mission sequence and target value. Indexed getters check the Achievements array before reading,
 * and the _Length properties return 0 when their array is absent. Many members at the end forward
 * to these values under other names, and exp and tier read keys that eType does not list.
 */
using UnityEngine;


namespace NetRecive
{
	public class InviteFriend : NetReciveData
	{
		public enum eType
		{
			inviteCnt,		// int		累計紹介者数
			remainTireCnt,	// int		残功績タイヤ数(「ヒーローをフレンド紹介」の残数)
			records,		// int[]	マイルストーン介
			Achievements,	// JSONArray 功績情報リスト

			// Achievements.
			missionType,	// String	功績種別
			cdnNo,			// int		ノーマル/ハードNo
			missionSeq,		// int		ミッションSEQ
			targetValue,	// int		紹介達成数

			Count,
		}


		/// <summary>
		/// 累計紹介者数.
		/// </summary>
		public int inviteCnt
		{
			get
			{
				return jsonData.GetInt(eType.inviteCnt.ToString());
			}
		}

		/// <summary>
		/// 残功績タイヤ数.
		/// </summary>
		public int remainTireCnt
		{
			get
			{
				return jsonData.GetInt(eType.remainTireCnt.ToString());
			}
		}

		/// <summary>
		/// マイルストーン介.
		/// </summary>
		public int[] records
		{
			get
			{
				// Read again with GetIntArray on each access, so records_Length fetches it twice.
				return jsonData.GetIntArray(eType.records.ToString());
			}
		}

		/// <summary>
		/// マイルストーン介.
		/// </summary>
		public int records_Length
		{
			get
			{
				if (records == null) return 0;
				return records.Length;
			}
		}


		/// <summary>
		/// 功績情報リスト.
		/// </summary>
		public JSONObject[] Achievements
		{
			get
			{
				return jsonData.GetJSONArray(eType.Achievements.ToString());
			}
		}

		/// <summary>
		/// 功績種別.
		/// </summary>
		public string GetMissionType(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}
			return Achievements[index].GetString(eType.missionType.ToString());
		}

		/// <summary>
		/// ノーマル/ハードNo.
		/// </summary>
		public int GetCdnNo(int index)
		{
			if (!validIndex(index))
			{
				// A bad index gives -1 from every int getter here and an empty string from the
				// mission type getter.
				return -1;
			}
			return Achievements[index].GetInt(eType.cdnNo.ToString());
		}

		/// <summary>
		/// ミッションSEQ.
		/// </summary>
		public int GetMissionSeq(int index)
		{
			if (!validIndex(index))
			{
				return -1;
			}
			return Achievements[index].GetInt(eType.missionSeq.ToString());
		}

		/// <summary>
		/// 紹介達成数.
		/// </summary>
		public int GetTargetValue(int index)
		{
			if (!validIndex(index))
			{
				return -1;
			}
			return Achievements[index].GetInt(eType.targetValue.ToString());
		}



		/// <summary>
		/// 功績情報リスト.
		/// </summary>
		public int Achievements_Length
		{
			get
			{
				if (Achievements == null) return 0;
				return Achievements.Length;
			}
		}


		/// <summary>
		/// Checks indices against the Achievements array, which every indexed getter here reads.
		/// With two achievements, index 2 fails.
		/// </summary>
		protected bool validIndex(int index)
		{
			if (Achievements.Length <= index)
			{
				Debug.LogWarning("invalid index");
				return false;
			}
			return true;
		}

		public string missionType(int index) {
			
			string temp = GetMissionType (index);

			return temp;
		}

		/// <summary>
		/// inviteCnt is exposed again as invitecnt, curInviteCount and achievementLastInviteCount,
		/// and remainTireCnt as money. The achievement count is exposed as allClearAchivCnt,
		/// achievement and missionCount.
		/// </summary>
		public int invitecnt { get { return inviteCnt; } }
		public int curInviteCount { get { return inviteCnt; } }
		public int achievementLastInviteCount { get { return inviteCnt; } }
		public int money { get { return remainTireCnt; } }
		public int allClearAchivCnt { get { return Achievements_Length; } }
		public int achievement { get { return Achievements_Length; } }
		public int missionCount { get { return Achievements_Length; } }
		/// <summary>
		/// Mission sequence, target value, mission type and cdn number each have alias getters.
		/// GetMissionProgress returns the cdn number, not a progress value from the response.
		/// </summary>
		public int GetAchievementClearMstId(int index) { return GetMissionSeq(index); }
		public int GetAchivementID(int index) { return GetMissionSeq(index); }
		public int GetMissionID(int index) { return GetMissionSeq(index); }
		public int GetAchievementClearTargetVal(int index) { return GetTargetValue(index); }
		public int GetTargetVal(int index) { return GetTargetValue(index); }
		public int GetMissionValue(int index) { return GetTargetValue(index); }
		public string GetAchievementClearMissionType(int index) { return GetMissionType(index); }
		public int GetAchievementCdnNo(int index) { return GetCdnNo(index); }
		public int GetCDNNumber(int index) { return GetCdnNo(index); }
		public int GetMissionProgress(int index) { return GetCdnNo(index); }
		/// <summary>
		/// exp and tier use literal keys outside eType and read from the top level of the response.
		/// </summary>
		public int exp { get { return jsonData.GetInt("exp"); } }
		public int tier { get { return jsonData.GetInt("tier"); } }
		/// <summary>
		/// rewardTier, broadcastGcCnt and isAchieve all return the records count, while
		/// gcTierRewardID, broadcastInvite and uniqueNo return the records array itself.
		/// </summary>
		public int rewardTier { get { return records_Length; } }
		public int[] gcTierRewardID { get { return records; } }
		public int broadcastGcCnt { get { return records_Length; } }
		public int[] broadcastInvite { get { return records; } }
		public int isAchieve { get { return records_Length; } }
		public int[] uniqueNo { get { return records; } }
	}
}
