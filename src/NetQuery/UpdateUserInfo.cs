/*
 * Sends the player's nickname and profile picture URL to the server. Build takes both from the
 * shared social platform user data at build time and writes them into a userInfoReq beside the
 * token and account fields; the receiver defines no readable fields.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{		
	public class UpdateUserInfo : NetQueryData
	{		
		public UpdateUserInfo()
		{
			SetParameter( "/user/info/update/", new NetRecive.UpdateUserInfo() , eHTTPMethodType.POST );
		}
		
		public void Build()
		{
			JsonData.WriteObjectStart();
			JsonData.WritePropertyName("userInfoReq");
			{
				JsonData.WriteObjectStart();				
				Generic_HTTP.PushToken(JsonData); 
				Generic_HTTP.PushAccuntSeq(JsonData);
				
				SocialPlatformData.SocialPlatformUserData userData =  SocialPlatformDataBase.instance.userData;
				JsonData.WritePropertyName("nickName");										JsonData.Write( userData.nickName );
				JsonData.WritePropertyName("pictureUrl");									JsonData.Write( userData.profileImageUrl );
				
				JsonData.WriteObjectEnd();			
			}	
			JsonData.WriteObjectEnd();
		}
		/// <summary>
		/// Forwards to Build.
		/// </summary>
		public void UpdateUserInfoQuery() { Build(); }
	}
}





namespace NetRecive
{
	public class UpdateUserInfo : NetReciveData
	{		
		public enum eType
		{	
			Count,
		}
	}	
}
