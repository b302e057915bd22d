/// <summary>
/// Chooses the platform-specific factory from the regional configuration the first time it is used.
/// </summary>
public class SocialPlatformFactory
{
	protected static SocialPlatformFactory ms_Instance = null;
	public static SocialPlatformFactory instance
	{
		get
		{
			// The factory is decided once, so later changes to the Glocalization settings don't
			// change it. A platform value not listed below leaves ms_Instance null, so the switch
			// runs again on every access and null is returned.
			if (ms_Instance == null)
			{
				SocialPlatformFactory factory = null;
				switch (Glocalization.instance.socialPlatform)
				{
					case SocialPlatformDefines.eSocialPlatform.Kakao:
						factory = new SocialPlatformFactory_Kakao();
						break;
					case SocialPlatformDefines.eSocialPlatform.DraveLio:
						// Any expand value other than these two variants falls back to the plain
						// DraveLio factory.
						if (Glocalization.instance.socialPlatformExpand == SocialPlatformDefines.eSocialPlatformExpand.DraveLio_360)
							factory = new SocialPlatformFactory_DraveLio360();
						else if (Glocalization.instance.socialPlatformExpand == SocialPlatformDefines.eSocialPlatformExpand.DraveLio_FaceBook)
							factory = new SocialPlatformFactory_DraveLioFaceBook();
						else
							factory = new SocialPlatformFactory_DraveLio();
						break;
					case SocialPlatformDefines.eSocialPlatform.EditorMode:
						factory = new SocialPlatformFactory_Editor();
						break;
					case SocialPlatformDefines.eSocialPlatform.CustomMode:
						factory = new SocialPlatformFactory_Custom();
						break;
				}
				ms_Instance = factory;
			}
			return ms_Instance;
		}
	}

	/// <summary>
	/// The base factory creates nothing; each platform factory overrides what it supports.
	/// </summary>
	public virtual SocialPlatform CreatePlatform()
	{
		return null;
	}

	public virtual SocialPlatformPluginReciver CreatePluginReciver()
	{
		return null;
	}

	public virtual SocialPlatformData.SendMessageData CreateSendMessageData(string message, SocialPlatformData.SocialPlatformFriendData friendInfo, SocialPlatformDefines.eSendMessageType messageType = SocialPlatformDefines.eSendMessageType.Normal)
	{
		SocialPlatformData.SendMessageData data = new SocialPlatformData.SendMessageData();
		data.message = message;
		data.friendInfo = friendInfo;
		data.messageType = messageType;
		return data;
	}

	public virtual SocialPlatformData.InviteFriendData CreateInviteFriendData(string message, SocialPlatformData.SocialPlatformFriendData friendInfo)
	{
		SocialPlatformData.InviteFriendData data = new SocialPlatformData.InviteFriendData();
		data.message = message;
		data.friendInfo = friendInfo;
		return data;
	}
}
