using UnityEngine;

/// <summary>
/// Receives the social plugin's callbacks by method name on the GameObject
/// "SocialPlatform_PluginReciver"; each platform's receiver parses its own payloads.
/// </summary>
public class SocialPlatformPluginReciver : PluginReciver
{
	protected static SocialPlatformPluginReciver ms_Instance = null;

	public static SocialPlatformPluginReciver instance
	{
		get
		{
			if (ms_Instance == null)
				ms_Instance = SocialPlatformFactory.instance.CreatePluginReciver();

			return ms_Instance;
		}
	}

	public static T MakeInstance<T>() where T : SocialPlatformPluginReciver
	{
		return _MakeInstance<T>("SocialPlatform_PluginReciver");
	}

	public virtual void SucceedGetUserInfo(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
			Debug.Log(name + "SucceedGetUserInfo :" + arg);
	}

	public virtual void SuccessAppFriendList(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
			Debug.Log(name + "SuccessAppFriendList :" + arg);
	}

	public virtual void SuccessNoneAppFriendList(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
			Debug.Log(name + "SuccessNoneAppFriendList :" + arg);
	}

	/// <summary>
	/// Messages and invites share the plugin call; the current command decides which response
	/// gets the result.
	/// </summary>
	public virtual void SuccessSendMessage(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
			Debug.Log(name + "SuccessSendMessage :" + arg);

		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		_SendMessageResponse(result);
	}

	public virtual void FailSendMessage(string arg)
	{
		if (Glocalization.instance.spec.isDebugLog)
			Debug.Log(name + "FailSendMessage :" + arg);

		ResponseResult result = new ResponseResult();
		result.InitFail(arg);
		_SendMessageResponse(result);
	}

	protected void _SendMessageResponse(ResponseResult result)
	{
		if (SocialPlatform.instance.currentRequestCommand == SocialPlatform.eCurrnetRequestCommand.Command_InviteFriend)
			SocialPlatform.instance.InviteFriend_Response(result);
		else
			SocialPlatform.instance.SendMessage_Response(result);
	}
}
