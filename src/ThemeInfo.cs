/// <summary>
/// Holds a theme name and a loop count as public fields.
/// </summary>
public struct ThemeInfo
{
	public string name;
	public int loopCount;
}
