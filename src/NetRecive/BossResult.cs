/*
 * Reads the reply to the boss star-reward request. It holds reward and promotion flags, and the
 * granted item's group, code, quantity, equipment number, name, grade and two option numbers. It
 * also holds a bossWinInfo array whose entries carry curPoint and unlockMissionFlag. Each property
 * reads jsonData again on every access. The trailing properties are aliases that rename raw
 * fields, e.g. amount returns qty and isRankUp returns promotionFlag.
 */
namespace NetRecive {
	public class BossResult : NetReciveData {

		public enum eType {
			starRewardFlag,
			itemGroup,
			itemCode,
			qty,
			equipItemNo,
			equipItemName,
			grade,
			optionNo1,
			optionNo2,
			bossWinInfo,
			curPoint,
			unlockMissionFlag,
			promotionFlag,
			Count
		}

		public BossResult() {
		}

		public bool starRewardFlag {
			get {
				return jsonData.GetBoolean(eType.starRewardFlag.ToString());
			}
		}

		public int itemGroup {
			get {
				return jsonData.GetInt(eType.itemGroup.ToString());
			}
		}

		public int itemCode {
			get {
				return jsonData.GetInt(eType.itemCode.ToString());
			}
		}

		public int qty {
			get {
				return jsonData.GetInt(eType.qty.ToString());
			}
		}

		public int equipItemNo {
			get {
				return jsonData.GetInt(eType.equipItemNo.ToString());
			}
		}

		public string equipItemName {
			get {
				return jsonData.GetString(eType.equipItemName.ToString());
			}
		}

		public string grade {
			get {
				return jsonData.GetString(eType.grade.ToString());
			}
		}

		public int optionNo1 {
			get {
				return jsonData.GetInt(eType.optionNo1.ToString());
			}
		}

		public int optionNo2 {
			get {
				return jsonData.GetInt(eType.optionNo2.ToString());
			}
		}

		public JSONObject[] bossWinInfo {
			get {
				return jsonData.GetJSONArray(eType.bossWinInfo.ToString());
			}
		} 

		/// <summary>
		/// A missing bossWinInfo array counts as zero bosses.
		/// </summary>
		public int bossCount {
			get {
				if (bossWinInfo != null) {
					return bossWinInfo.Length;
				}
				return 0;
			}
		}

		/// <summary>
		/// Returns 0 for an index at or past the array length, otherwise that entry's curPoint.
		/// With 5 entries, index 5 gives 0.
		/// </summary>
		public int GetCurPoint(int index) {
			if (!InvalidIndex(index)) return 0;
			return bossWinInfo[index].GetInt(eType.curPoint.ToString());
		}

		/// <summary>
		/// An index past the end yields false, so it reads as not unlocked.
		/// </summary>
		public bool GetUnlock(int index) {
			if (!InvalidIndex(index)) return false;
			return bossWinInfo[index].GetBoolean(eType.unlockMissionFlag.ToString());
		}

		/// <summary>
		/// True means the index lies inside bossWinInfo; false comes back with a warning.
		/// </summary>
		protected bool InvalidIndex(int index) {
			if (bossWinInfo.Length <= index) {
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			} 
			return true;
		}

		public bool promotionFlag {
			get {
				return jsonData.GetBoolean(eType.promotionFlag.ToString());
			}
		}
        public bool isPossiblePartsReward { get { return starRewardFlag; } }
        public int completedbossCount { get { return bossCount; } }
        public int GetBossTime(int index) { return GetCurPoint(index); }
        public bool IsCompleteBoss(int index) { return GetUnlock(index); }
        public bool isRankUp { get { return promotionFlag; } }
        public int rewardType { get { return itemGroup; } }
        public int itemType { get { return itemCode; } }
        public int amount { get { return qty; } }
        public int equipIndex { get { return equipItemNo; } }
        public string itemGrade { get { return grade; } }
        public int subOption1 { get { return optionNo1; } }
        public int subOption2 { get { return optionNo2; } }
    }
}
