using UnityEngine;

/// <summary>
/// Android sender shared by the DraveLio variants. The 360 sender overrides InviteFriend.
/// </summary>
public class SocialPlatformPluginSender_DraveLio_Android : SocialPlatformPluginSender_Android
{
	public override void SendMessage(SocialPlatformData.SendMessageData data)
	{
		// The Java method receives the message key and then the text, so a friend without
		// messageUserKey is passed null.
		m_JavaObject.Call("SendMessage", new object[] { data.friendInfo.messageUserKey, data.message });
	}

	public override void InviteFriend(SocialPlatformData.InviteFriendData data)
	{
		// Invitations go through the same Java "SendMessage" method, so an invite is delivered as
		// an ordinary message.
		m_JavaObject.Call("SendMessage", new object[] { data.friendInfo.messageUserKey, data.message });
	}
}
