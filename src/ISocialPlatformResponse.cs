/// <summary>
/// Declares one callback for each ISocialPlatform operation, named after that operation with a
/// _Response suffix and receiving a ResponseResult.
/// </summary>
public interface ISocialPlatformResponse
{
	void Initialize_Response(ResponseResult result);
	void Register_Response(ResponseResult result);
	void Login_Response(ResponseResult result);
	void Logout_Response(ResponseResult result);
	void GetUserInfo_Response(ResponseResult result);
	void GetAppFriends_Response(ResponseResult result);
	void Unregister_Response(ResponseResult result);
	void SendMessage_Response(ResponseResult result);
	void InviteFriend_Response(ResponseResult result);
}
