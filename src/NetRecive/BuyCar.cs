/*
 * Reads the car purchase reply. It holds remaining gold, the new car's sequence, a skill number
 * and a boss type converted to zero-based. It also holds an int array of mission numbers and an
 * Achievements array of objects with mission type, cdn number, mission sequence and target value.
 * Per-index achievement getters return an empty string or -1 past the array end. The members after
 * InvalidIndex are forwarding aliases.
 */
namespace NetRecive {
	public class BuyCar : NetReciveData {

		public enum eType {
			missions,
			remainGoldAmt,
			carSeq,
			skillNo,
			bossType,
			Achievements,

			missionType,
			cdnNo,
			missionSeq,
			targetValue,
			Count,
		}

		public BuyCar() {
		}

		public long remainGoldAmt {
			get { return jsonData.GetLong(eType.remainGoldAmt.ToString()); }
		}

		public long carSeq {
			get { return jsonData.GetLong(eType.carSeq.ToString()); }
		}

		public int skillNo {
			get { return jsonData.GetInt(eType.skillNo.ToString()); }
		}

		/// <summary>
		/// A server bossType of 3 becomes index 2.
		/// </summary>
		public int bossType {	
			get { return jsonData.GetInt(eType.bossType.ToString()) - 1; }	// 이유 서버에서 bossType을 인덱싱하는게 1부터 하고 있음
		}

		public int[] missions {
			get { return jsonData.GetIntArray(eType.missions.ToString()); }
		}

		/// <summary>
		/// A missing missions array counts as zero.
		/// </summary>
		public int missionCount {
			get { 
				if(missions == null) {
					return 0;
				}
				return missions.Length;
			} 
		}

		public JSONObject[] Achievements {
			get {
				return jsonData.GetJSONArray(eType.Achievements.ToString());
			}
		} 


		/// <summary>
		/// Past the end, it returns string.Empty instead of reading an entry.
		/// </summary>
		public string GetMissionType(int idx) {
			if(false == InvalidIndex(idx)) return string.Empty;	
			return Achievements[idx].GetString(eType.missionType.ToString());
		}

		public int GetCdnNo(int idx) {
			if (false == InvalidIndex(idx)) return -1;	
			return Achievements[idx].GetInt(eType.cdnNo.ToString());
		}

		public int GetMissionSeq(int idx) {
			if (false == InvalidIndex(idx)) return -1;	
			return Achievements[idx].GetInt(eType.missionSeq.ToString());
		}

		public int GetTargetValue(int idx) {
			if (false == InvalidIndex(idx)) return -1;	
			return Achievements[idx].GetInt(eType.targetValue.ToString());
		}

		/// <summary>
		/// Zero when Achievements is absent, otherwise its length.
		/// </summary>
		public int achievementsCount {
			get { 
				if(Achievements == null) {
					return 0;
				}
				return Achievements.Length;
			} 
		}

		/// <summary>
		/// Returns false, with a warning, when idx is at or past Achievements.Length. For example,
		/// with 2 achievements, idx 2 gives false and the getters return their fallback.
		/// </summary>
		protected bool InvalidIndex(int index) {
			if (Achievements.Length <= index) {
				UnityEngine.Debug.LogWarning("invalid index");
				return false;
			} 
			return true;
		}

		public string missionType(int idx) {
			return GetMissionType(idx);
		}
		public long drr { get { return remainGoldAmt; } }
		public int drv { get { return achievementsCount; } }
		public int axs(int idx) { return GetMissionSeq(idx); }
		public string axq(int idx) { return GetMissionType(idx); }
		public int axr(int idx) { return GetCdnNo(idx); }
		public int ࡏ(int idx) { return GetTargetValue(idx); }
		public int originSkillIndex { get { return skillNo; } }
		public int originSkill { get { return skillNo; } }
		public int completeMissionCount { get { return missionCount; } }
		public int[] completeMissions { get { return missions; } }
	}
}
