/// <summary>
/// The secondary scenes the options open.
/// </summary>
public class SubGame
{
	public enum eSubGame
	{
		SeverClosedInfo,
		GameGuide,
	}
}
