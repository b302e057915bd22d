/// 각 플랫폼에 맞는 SocialPlatform 에게 적당한 명령을 전달하기 위한 인터페이스
public interface ISocialPlatformPluginSender
{
	/// <summary>
	/// Commands passed to the native social plugin, answered later through the response interface.
	/// </summary>
	void StartUp();
	void Initialize(bool isLogOn);
	void Login();
	void GuestLogin();
	void Logout();
	string GetAccessToken();
	void GetLocalUser();
	void GetAppFriendList();
	void InviteFriend(SocialPlatformData.InviteFriendData data);
	void SendMessage(SocialPlatformData.SendMessageData data);
	string GetClientID();
	void Unregister();
}
