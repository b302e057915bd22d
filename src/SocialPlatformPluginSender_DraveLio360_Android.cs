/*
 * Sends 360 invites through the Java plugin's InviteFriend method with user ID, phone number and
 * message, instead of the inherited SendMessage call.
 */
using UnityEngine;

public class SocialPlatformPluginSender_DraveLio360_Android : SocialPlatformPluginSender_DraveLio_Android
{
	public override void InviteFriend(SocialPlatformData.InviteFriendData data)
	{
		SocialPlatformData.DraveLio360.NoneAppFriendData noneAppFriendData = data.friendInfo as SocialPlatformData.DraveLio360.NoneAppFriendData;
		m_JavaObject.Call("InviteFriend", new object[] { noneAppFriendData.userID.ToString(), noneAppFriendData.phoneNumber.ToString(), data.message });
	}
}
