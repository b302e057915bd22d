/*
 * Kakao factory. CreatePlatform builds a new SocialPlatform_Kakao on every call.
 * CreatePluginReciver obtains a SocialPlatformPluginReciver_Kakao through
 * SocialPlatformPluginReciver.MakeInstance.
 */
using UnityEngine;

public class SocialPlatformFactory_Kakao : SocialPlatformFactory 
{
	public SocialPlatformFactory_Kakao()
	{
	}

	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform outPlatform = null;

		outPlatform = new SocialPlatform_Kakao();

		return outPlatform;
	}

	public override SocialPlatformPluginReciver 		CreatePluginReciver()
	{
		SocialPlatformPluginReciver outPluginReciver = null;

		outPluginReciver = SocialPlatformPluginReciver.MakeInstance<SocialPlatformPluginReciver_Kakao>();

		return outPluginReciver;
	}
}
