using UnityEngine;
using SocialPlatformData;

/// <summary>
/// Social platform plugin sender_ kakao_ android.
/// </summary>
public class SocialPlatformPluginSender_Kakao_Android : SocialPlatformPluginSender_Android
{
	public SocialPlatformPluginSender_Kakao_Android() { }

	/// <summary>
	/// Sends to the friend's userID. friendInfo must not be null.
	/// </summary>
	public override void SendMessage( SendMessageData data )
	{
		// func SendMessage( String postString, String receivers )
		m_JavaObject.Call( "SendMessage", data.message, data.friendInfo.userID );
	}
	
	/// <summary>
	/// Uses the same Java method as SendMessage. userID is used rather than GetInviteUserKey.
	/// </summary>
	public override void InviteFriend( InviteFriendData data )
	{
		// func SendMessage( String postString, String receivers )
		m_JavaObject.Call( "SendMessage", data.message, data.friendInfo.userID );
	}
}
