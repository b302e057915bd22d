/// <summary>
/// The colours of the Pony car.
/// </summary>
public enum ePonyType
{
	None = 0,
	White,
}
