using UnityEngine;

/// <summary>
/// Base social layer: records the current command and its callback, forwards the request to a
/// platform plugin sender, and relays the plugin's result back to that callback.
/// </summary>
public class SocialPlatform : ISocialPlatform, ISocialPlatformResponse
{
	/// <summary>
	/// MaxCount is not a command. It is the idle value that DispatchResponse restores after each
	/// reply.
	/// </summary>
	public enum eCurrnetRequestCommand
	{
		Command_Initialize,
		Command_Register,
		Command_Login,
		Command_GuestLogin,
		Command_Logout,
		Command_GetUserInfo,
		Command_GetAppFriends,
		Command_Unregister,
		Command_SendMessage,
		Command_InviteFriend,
		MaxCount
	}

	/// <summary>
	/// Only one request is tracked at a time; MaxCount means no request is in flight.
	/// </summary>
	protected ResponseHandle.Handle m_CurrentRequestHandle = null;
	protected eCurrnetRequestCommand m_eCurrentRequestCommand = eCurrnetRequestCommand.MaxCount;

	protected ISocialPlatformPluginSender m_PluginSender = null;

	protected static SocialPlatform ms_Instance = null;
	/// <summary>
	/// The platform is created and started only on the first access. If the factory is null, or it
	/// returns null, that first access throws.
	/// </summary>
	public static SocialPlatform instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = SocialPlatformFactory.instance.CreatePlatform();
				ms_Instance.StartUp();
			}
			return ms_Instance;
		}
	}

	/// <summary>
	/// An override that skips this base call leaves m_PluginSender null. Every request is then only
	/// recorded and never forwarded.
	/// </summary>
	protected virtual void StartUp()
	{
		m_PluginSender = _CreatePluginSender();
		if (m_PluginSender != null)
		{
			m_PluginSender.StartUp();
		}
	}

	/// <summary>
	/// The base class has no plugin; a platform without one answers its requests itself.
	/// </summary>
	protected virtual ISocialPlatformPluginSender _CreatePluginSender()
	{
		return null;
	}

	/// <summary>
	/// This overwrites any request still waiting. That request's handle is lost, and a late reply
	/// to it reaches the newer handle instead.
	/// </summary>
	protected void _SetRequest(eCurrnetRequestCommand command, ResponseHandle.Handle handle)
	{
		currentRequestCommand = command;
		m_CurrentRequestHandle = handle;
	}

	public virtual void Initialize(ResponseHandle.Handle handle, bool isLogOn)
	{
		_SetRequest(eCurrnetRequestCommand.Command_Initialize, handle);
		if (m_PluginSender != null)
			m_PluginSender.Initialize(isLogOn);
	}

	public virtual void Register(ResponseHandle.Handle handle)
	{
		// Unlike the other requests, the base class forwards nothing for Register, even with a
		// plugin sender. Only the command and handle are recorded.
		_SetRequest(eCurrnetRequestCommand.Command_Register, handle);
	}

	public virtual void Login(ResponseHandle.Handle handle)
	{
		_SetRequest(eCurrnetRequestCommand.Command_Login, handle);
		if (m_PluginSender != null)
			m_PluginSender.Login();
	}

	public virtual void GuestLogin(ResponseHandle.Handle handle)
	{
		_SetRequest(eCurrnetRequestCommand.Command_GuestLogin, handle);
		if (m_PluginSender != null)
			m_PluginSender.GuestLogin();
	}

	public virtual void Logout(ResponseHandle.Handle handle)
	{
		_SetRequest(eCurrnetRequestCommand.Command_Logout, handle);
		if (m_PluginSender != null)
			m_PluginSender.Logout();
	}

	public virtual void GetUserInfo(ResponseHandle.Handle handle)
	{
		_SetRequest(eCurrnetRequestCommand.Command_GetUserInfo, handle);
		if (m_PluginSender != null)
			m_PluginSender.GetLocalUser();
	}

	public virtual void GetAppFriends(ResponseHandle.Handle handle)
	{
		_SetRequest(eCurrnetRequestCommand.Command_GetAppFriends, handle);
		if (m_PluginSender != null)
			m_PluginSender.GetAppFriendList();
	}

	public virtual void Unregister(ResponseHandle.Handle handle)
	{
		_SetRequest(eCurrnetRequestCommand.Command_Unregister, handle);
		if (m_PluginSender != null)
			m_PluginSender.Unregister();
	}

	public virtual void SendMessage(ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param)
	{
		_SetRequest(eCurrnetRequestCommand.Command_SendMessage, handle);
		if (m_PluginSender != null)
			m_PluginSender.SendMessage(param);
	}

	public virtual void InviteFriend(ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param)
	{
		_SetRequest(eCurrnetRequestCommand.Command_InviteFriend, handle);
		if (m_PluginSender != null)
			m_PluginSender.InviteFriend(param);
	}

	/// <summary>
	/// Empty when no plugin sender exists.
	/// </summary>
	public virtual string GetAssessToken()
	{
		if (m_PluginSender != null)
			return m_PluginSender.GetAccessToken();
		return string.Empty;
	}

	public virtual string GetClientID()
	{
		if (m_PluginSender != null)
			return m_PluginSender.GetClientID();
		return string.Empty;
	}

	/// <summary>
	/// None of these checks the reply against currentRequestCommand. Each one goes to whatever
	/// handle is recorded at that moment.
	/// </summary>
	public virtual void Initialize_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void Register_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void Login_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void GuestLogin_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void Logout_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void GetUserInfo_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void GetAppFriends_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void Unregister_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void SendMessage_Response(ResponseResult result) { DispatchResponse(result); }
	public virtual void InviteFriend_Response(ResponseResult result) { DispatchResponse(result); }

	/// <summary>
	/// The command resets to idle only after the callback runs, so the callback still sees it.
	/// </summary>
	public virtual void DispatchResponse(ResponseResult result)
	{
		// With no handle the result is dropped, but the command still returns to idle.
		if (m_CurrentRequestHandle != null)
		{
			m_CurrentRequestHandle(result);
		}
		// This runs after the callback, so a request the callback starts has its command reset
		// here while its handle stays. If the callback throws, this line is skipped and the
		// command stays set.
		currentRequestCommand = eCurrnetRequestCommand.MaxCount;
	}

	public eCurrnetRequestCommand currentRequestCommand { get { return m_eCurrentRequestCommand; } set { m_eCurrentRequestCommand = value; } }
}
