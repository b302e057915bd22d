using UnityEngine;

/// <summary>
/// The base platform creates the DraveLio Android sender. Subclasses replace only this factory
/// method.
/// </summary>
public class SocialPlatform_DraveLio : SocialPlatform
{
	protected override ISocialPlatformPluginSender _CreatePluginSender()
	{
		ISocialPlatformPluginSender result = null;
		if (Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log("ISocialPlatformPluginSender _CreatePluginSender");
		}
		result = new SocialPlatformPluginSender_DraveLio_Android();
		return result;
	}
}
