/*
 * Pairs the DraveLio360 platform with its plugin receiver. CreatePlatform returns a new
 * SocialPlatform_DraveLio360 on every call. CreatePluginReciver obtains a
 * SocialPlatformPluginReciver_DraveLio360 through SocialPlatformPluginReciver.MakeInstance.
 */
using UnityEngine;
using SocialPlatformData.DraveLio360;

public class SocialPlatformFactory_DraveLio360 : SocialPlatformFactory 
{
	public SocialPlatformFactory_DraveLio360()
	{
	}

	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform outPlatform = null;

		outPlatform = new SocialPlatform_DraveLio360();

		return outPlatform;
	}

	public override SocialPlatformPluginReciver CreatePluginReciver()
	{
		SocialPlatformPluginReciver outPluginReciver = null;

		outPluginReciver = SocialPlatformPluginReciver.MakeInstance<SocialPlatformPluginReciver_DraveLio360>();

		return outPluginReciver;
	}
}
