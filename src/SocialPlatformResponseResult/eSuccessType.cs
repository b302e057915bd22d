namespace SocialPlatformResponseResult
{
	/// <summary>
	/// Login outcome kinds; MaxCount equals the count of real values, four.
	/// </summary>
	public enum eSuccessType
	{
		SuccessLogin,
		DoLogin,
		DoLoginNoGuest,
		AreadyLogin,

		MaxCount
	}
}
