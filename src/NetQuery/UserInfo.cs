/*
 * Requests the player's info at login. Build writes an infoReq with the token and account fields,
 * the pin id and message user key from the shared social platform user data, a flag set when the
 * login state is not guest, and the game center login flag; the receiver is NetRecive.UserInfo.
 * The seven methods after Build all just call it.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{		
	/// <summary>
	/// 로그인
	/// </summary>
	public class UserInfo : NetQueryData
	{	
		public UserInfo()
		{
			SetParameter( "/user/info/get/", new NetRecive.UserInfo() , eHTTPMethodType.POST );
		}
		
		public void Build()
		{
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("infoReq");
			{
				JsonData.WriteObjectStart();				
				Generic_HTTP.PushToken(JsonData);
				Generic_HTTP.PushAccuntSeq(JsonData);
				
                JsonData.WritePropertyName("channelUserPinId"); JsonData.Write(SocialPlatformDataBase.instance.userData.pinID);
                JsonData.WritePropertyName("isFaceBookUser");   JsonData.Write(!CRSystem.LoginState.isGuest);          // 페북 유저 여부
                JsonData.WritePropertyName("userFacebookId");   JsonData.Write(SocialPlatformDataBase.instance.userData.messageUserKey);                                          // 페북의 고유값
                JsonData.WritePropertyName("isGameCenterLogin"); JsonData.Write(CRSystem.isGameCenterLogin);						// 게임센터 로그인 여부

                // The logged text is the payload written so far, before infoReq and the root
                // object are closed.
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("send packet userinifo =" + JsonData.ToString());				
				
				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}
		public void UserInfoQuery() { Build(); }
		public void OnQuery() { Build(); }
		public void SetAsRequest() { Build(); }
		public void SetData() { Build(); }
		public void SetNo() { Build(); }
		public void bfq() { Build(); }
		public void yieldLoadingType() { Build(); }
	}
}
