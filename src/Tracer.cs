using UnityEngine;

/// <summary>
/// Trace lines for following the game's flow in the log.
/// </summary>
public class Tracer
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
