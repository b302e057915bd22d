using UnityEngine;

/// <summary>
/// Factory for the base DraveLio platform and its receiver.
/// </summary>
public class SocialPlatformFactory_DraveLio : SocialPlatformFactory
{
	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform result = null;
		result = new SocialPlatform_DraveLio();
		return result;
	}

	public override SocialPlatformPluginReciver CreatePluginReciver()
	{
		SocialPlatformPluginReciver result = null;
		// The receiver is created through MakeInstance rather than new, like the other factories.
		result = SocialPlatformPluginReciver.MakeInstance<SocialPlatformPluginReciver_DraveLio>();
		return result;
	}
}
