/// <summary>
/// The game's random numbers, drawn from the engine's generator: an int range excludes max, a float
/// range includes it.
/// </summary>
public class CustomRandom
{
	public static int Range(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	public static float Range(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}
}
