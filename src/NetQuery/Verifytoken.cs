/*
 * Posts a certificate value, wrapped in a verifyLoginReq object, to the app-check endpoint. The
 * reply goes to NetRecive.Verifytoken, and VerifytokenQuery only calls Build.
 */
using UnityEngine;
namespace NetQuery
{
	public class Verifytoken : NetQueryData
	{
		public Verifytoken (): base()
		{
			
			url = "/user/auth/app/check/";
			reciver = new NetRecive.Verifytoken();
			m_MethodType = NetDispatcher.eHTTPMethodType.POST;
		}
		
		public void Build (string argCertValue)
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("verifyLoginReq");
			writer.WriteObjectStart();
			
			writer.WritePropertyName("certValue");
			writer.Write(argCertValue);
			
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
			
			// Logged only with the debug flag set, and after both objects are closed so the text
			// is complete.
			if(Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("send certValue packet =" + writer.ToString());
			}
		}	
		public void VerifytokenQuery(string argCertValue) { Build(argCertValue); }
	} //end class
} //end namespace
