namespace TelnoTro
{
	/// <summary>
	/// Game Center login outcome; MaxCount equals the count of real values, two.
	/// </summary>
	public enum eGameCenterLoginResult
	{
		Success,
		Fail,

		MaxCount
	}
}
