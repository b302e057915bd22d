namespace NetRecive {
	public class BreakIngameFriend : NetReciveData {

		public enum eType {
			Count,
		}

		/// <summary>
		/// The break reply carries no fields this class reads.
		/// </summary>
		public BreakIngameFriend() {
		}
	}
}
