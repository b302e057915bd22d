/*
 * Posts the social ID saved in PlayerPrefs inside a loginReq object, or an empty string if none is
 * saved, and hands the reply to NetRecive.WhiteList. Unlike the other requests that push them, it
 * adds no token or account sequence.
 */
namespace NetQuery {
	/// <summary>
	/// ホワイトリスト店鋪チェック
	/// 概要:
	/// endPoint:	/	user/auth/whiteList
	/// メソッド:	POST
	/// </summary>
	public class WhiteList : NetQueryData {
		public WhiteList() : base() {
			url = "/user/auth/whiteList/";
			reciver = new NetRecive.WhiteList();
			m_MethodType = NetDispatcher.eHTTPMethodType.POST;
		}
		
		public void Build() {
			writer.WriteObjectStart();
			writer.WritePropertyName("loginReq");
			
			writer.WriteObjectStart();
			writer.WritePropertyName("cn");
			writer.Write(UnityEngine.PlayerPrefs.GetString("GSP_Social_ID", string.Empty));
			
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SendQuery() { Build(); }
	}//end class
} //end namespace
