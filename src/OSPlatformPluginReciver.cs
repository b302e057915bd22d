using UnityEngine;

/// <summary>
/// Receives the OS callbacks by method name on the GameObject "OSPlatform_PluginReciver".
/// </summary>
public class OSPlatformPluginReciver : PluginReciver
{
	protected static OSPlatformPluginReciver ms_Instance = null;

	public static OSPlatformPluginReciver instance
	{
		get
		{
			if (ms_Instance == null)
			{
				// Made once, on first access; any platform that isn't iOS gets the Android
				// receiver, both on the same GameObject name.
				if (OSPlatform.instance is OSPlatform_IOS)
					ms_Instance = _MakeInstance<OSPlatformPluginReciver_IOS>("OSPlatform_PluginReciver");
				else
					ms_Instance = _MakeInstance<OSPlatformPluginReciver_Android>("OSPlatform_PluginReciver");
			}
			return ms_Instance;
		}
	}

	public virtual void UnityLog(string arg)
	{
		Debug.Log(arg);
	}

	public virtual void OnResum(string arg)
	{
		OSPlatform.instance.OnResum();
	}

	public virtual void OnRequestRestart(string arg)
	{
		OSPlatform.instance.OnRequestRestart(arg);
	}

	public virtual void OnBackground()
	{
		OSPlatform.instance.OnBackground();
	}
}
