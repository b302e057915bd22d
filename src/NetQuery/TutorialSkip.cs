/*
 * Tells the server whether the tutorial was skipped: Build writes a tutorialReq with the token and
 * account fields and the isSkip flag, the query is POSTed, and the paired receiver defines no
 * fields.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	/// <summary>
	/// 조종법 건너뛰기 시 보상을 수령한다
	/// </summary>
	public class TutorialSkip : NetQueryData
	{
		public TutorialSkip()
		{
			SetParameter( "/event/tutorial", new NetRecive.TutorialSkip() , eHTTPMethodType.POST );
		}
		
		public void Build(bool _isSkip)
		{
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("tutorialReq");
			{
				JsonData.WriteObjectStart();
				Generic_HTTP.PushToken(JsonData); 
				Generic_HTTP.PushAccuntSeq(JsonData);	
											
				JsonData.WritePropertyName("isSkip");				JsonData.Write( _isSkip );
				
				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}	
		/// <summary>
		/// Forwards to Build with the same flag.
		/// </summary>
		public void SetNo(bool _isSkip) { Build(_isSkip); }
	}	
}



namespace NetRecive
{
	public class TutorialSkip : NetReciveData
	{				
	}	
}
