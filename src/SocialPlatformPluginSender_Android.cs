using UnityEngine;

/// <summary>
/// Android sender: each command calls the Java method of the same name on the static plugin object
/// "socialPlatform". Messages and invitations depend on the platform and are sent by subclasses.
/// </summary>
public class SocialPlatformPluginSender_Android : ISocialPlatformPluginSender
{
	protected AndroidJavaObject m_JavaObject;

	public virtual void StartUp()
	{
		m_JavaObject = JavaPluginMainActivity.instance.GetStaticObject("socialPlatform");
	}

	public virtual void Initialize(bool isLogOn)
	{
		m_JavaObject.Call("Initialize", isLogOn);
	}

	public virtual void Login()
	{
		m_JavaObject.Call("Login");
	}

	public virtual void GuestLogin()
	{
		m_JavaObject.Call("GuestLogin");
	}

	public virtual void Logout()
	{
		m_JavaObject.Call("Logout");
	}

	public virtual string GetAccessToken()
	{
		return m_JavaObject.Call<string>("GetAccessToken");
	}

	public virtual void GetLocalUser()
	{
		m_JavaObject.Call("GetLocalUser");
	}

	public virtual void GetAppFriendList()
	{
		m_JavaObject.Call("GetAppFriendList");
	}

	public virtual void InviteFriend(SocialPlatformData.InviteFriendData data)
	{
	}

	public virtual void SendMessage(SocialPlatformData.SendMessageData data)
	{
	}

	public virtual string GetClientID()
	{
		return m_JavaObject.Call<string>("GetClientID");
	}

	public virtual void Unregister()
	{
		m_JavaObject.Call("Unregister");
	}
}
