/*
 * Reads the boss info reply: the hidden boss point, a bosses array whose entries carry bossType
 * and point, and a top-level bossLevel read by a literal key instead of through eType.
 */
namespace NetRecive {
	public class BossInfo : NetReciveData {

		public enum eType {
			hiddenBossPoint,
			bosses,
			bossType,
			point,     
			MaxCount
		}

		public BossInfo() {
		}

		public int hiddenBossPoint {
			get {
				return jsonData.GetInt(eType.hiddenBossPoint.ToString());
			}
		}

		public JSONObject[] bosses {
			get {
				return jsonData.GetJSONArray(eType.bosses.ToString());
			}
		}

		/// <summary>
		/// A missing bosses array counts as zero bosses.
		/// </summary>
		public int bossCount {
			get {
				if (bosses != null) {
					return bosses.Length;
				}
				return 0;
			}
		}
		
		protected bool InvalidIndex(int index) {
			if (bosses.Length <= index) {
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			} 
			return true;
		}

		/// <summary>
		/// Returns 0 for an index at or past the end of the array; GetUnlockPoint below forwards to
		/// getPoint.
		/// </summary>
		public int getBossType(int index) {
			if (false == InvalidIndex(index)) return 0;
			return bosses[index].GetInt(eType.bossType.ToString());
		}

		public int getPoint(int index) {
			if (false == InvalidIndex(index)) return 0;
			return bosses[index].GetInt(eType.point.ToString());
		}

        public int bossLevel { get { return jsonData.GetInt("bossLevel"); } }
        public int GetUnlockPoint(int index) { return getPoint(index); }
    }
}
