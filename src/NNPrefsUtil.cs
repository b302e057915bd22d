using UnityEngine;

/// <summary>
/// PlayerPrefs access for the game's settings; a boolean is kept as the int 1 or 0.
/// </summary>
public class NNPrefsUtil
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static bool GetBoolean(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBoolean(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}
}
