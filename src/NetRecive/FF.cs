/*
 * Reads the reply registered by NetQuery.FF from the inherited jsonData. Each property uses its
 * enum member's name as the JSON key, so renaming a member changes the key that is read. The
 * scalar values come from tt, mt, cm, nd, rs and ms. The Achievements array is read per index
 * through getters guarded by CheckList. Every access reads jsonData again; nothing is cached.
 */
using UnityEngine;

namespace NetRecive
{
	public class FF : NetReciveData
	{
		public FF()
		{
		}

		public enum eType
		{
			tt,
			mt,
			cm,
			nd,
			rs,
			ms,

			Achievements,
			missionType,
			cdnNo,
			missionSeq,
			targetValue,
			Count
		};

		public JSONObject[] ReceiveAchievement
		{
			get { return jsonData.GetJSONArray(eType.Achievements.ToString()); }
		}

		public long maxTurboCount
		{
			get
			{
				return jsonData.GetLong(eType.mt.ToString());
			}
		}
		public long totalAcquiredTurboCount
		{
			get
			{
				return jsonData.GetLong(eType.tt.ToString());
			}
		}

		public int rewardCeatureMaxCount
		{
			get
			{
				return jsonData.GetInt(eType.cm.ToString());
			}
		}

		public int usedTempCeatureNumberCount
		{
			get
			{
				return jsonData.GetInt(eType.nd.ToString());
			}
		}

		public int[] usedBonusModel
		{
			get
			{
				return jsonData.GetIntArray(eType.rs.ToString());
			}
		}
		/// <summary>
		/// Counts the entries of the rs array, and gives 0 when GetIntArray returns null.
		/// </summary>
		public int rewardCeatureCount
		{
			get
			{
				if (usedBonusModel == null)
				{
					return 0;
				}
				return usedBonusModel.Length;
			}
		}

		public int[] backupCring
		{
			get
			{
				return jsonData.GetIntArray(eType.ms.ToString());
			}
		}
		/// <summary>
		/// Like rewardCeatureCount, but over the ms array: 0 when it is null, otherwise its length.
		/// </summary>
		public int prevMissionCompCount
		{
			get
			{
				if (backupCring == null)
				{
					return 0;
				}
				return backupCring.Length;
			}
		}
		public string GetMissionType(int index)
		{
			// On an index that CheckList rejects, the string getter returns string.Empty and the
			// int getters below return -1.
			if (!CheckList(index)) return string.Empty;
			return ReceiveAchievement[index].GetString(eType.missionType.ToString());
		}
		public int GetCdnNo(int index)
		{
			if (!CheckList(index)) return -1;
			return ReceiveAchievement[index].GetInt(eType.cdnNo.ToString());
		}
		public int GetMissionSeq(int index)
		{
			if (!CheckList(index)) return -1;
			return ReceiveAchievement[index].GetInt(eType.missionSeq.ToString());
		}
		public int GetTargetValue(int index)
		{
			if (!CheckList(index)) return -1;
			return ReceiveAchievement[index].GetInt(eType.targetValue.ToString());
		}

		public int ReceiveAchievementCount
		{
			get
			{
				// Returns 0 when the Achievements array is null, so callers can loop on this count
				// without their own null check.
				if (ReceiveAchievement == null)
				{
					return 0;
				}
				return ReceiveAchievement.Length;
			}
		}

		/// <summary>
		/// Rejects an index at or past the end of the array and logs a warning. With 3 entries,
		/// index 3 fails and index 2 passes.
		/// </summary>
		protected bool CheckList(int index)
		{
			if (ReceiveAchievement.Length <= index)
			{
				Debug.LogWarning("invalid index");
				return false;
			}
			return true;
		}

		public string missionType(int index)
		{
			return GetMissionType(index);
		}
	}
}
