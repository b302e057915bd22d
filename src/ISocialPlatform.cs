/// 각 플랫폼에 맞는 SocialPlatform 을 사용하기 위한 인터페이스
public interface ISocialPlatform
{
	/// <summary>
	/// Every operation takes a ResponseHandle.Handle. Initialize is the only one that adds a flag,
	/// and only SendMessage and InviteFriend take a SocialPlatformData payload.
	/// </summary>
	void Initialize(ResponseHandle.Handle handle, bool isLogOn);
	void Register(ResponseHandle.Handle handle);
	void Login(ResponseHandle.Handle handle);
	void Logout(ResponseHandle.Handle handle);
	void GetUserInfo(ResponseHandle.Handle handle);
	void GetAppFriends(ResponseHandle.Handle handle);
	void Unregister(ResponseHandle.Handle handle);
	void SendMessage(ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param);
	void InviteFriend(ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param);
}
