namespace NetRecive {
	/// <summary>
	///  両社用運営部署が認証したユーザーの場合true
	///  そうでない場合はfalse
	/// </summary>	
	public class WhiteList : NetReciveData {
		public enum eType
		{
			isWhiteList,
			MaxCount,
		}
		
		public WhiteList() : base() {
		}
		
		
				
		///両社用運営部署が認証したユーザーの場合true
		public bool isWhiteList {
			get{
				return jsonData.GetBoolean(eType.isWhiteList.ToString());
			}
		}
				
		public bool isJoinUser { get { return isWhiteList; } }
	} //end class
} //end namespace
