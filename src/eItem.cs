/// <summary>
/// Item presets the player's car can use, as bits of Player.itemPresetUsingFlags.
/// </summary>
public enum eItem : uint
{
	None = 0,
	PumpkinHead = 1,
}
