/// <summary>
/// Identifiers for the social platform, its variants, message kinds and the loading text codes.
/// </summary>
public class SocialPlatformDefines
{
	public enum eSocialPlatform
	{
		Kakao,
		DraveLio,
		EditorMode,
		CustomMode,
		MaxCount
	}

	/// <summary>
	/// Picks the DraveLio variant.
	/// </summary>
	public enum eSocialPlatformExpand
	{
		None,
		DraveLio_Original,
		DraveLio_360,
		DraveLio_FaceBook,
		MaxCount
	}

	public enum eSendMessageType
	{
		Normal,
		Gift,
		MaxCount
	}

	public enum eStringCode
	{
		Social_WaitLogin,
		Social_WaitGetUserInfo,
		MaxCount
	}
}
