/*
 * Builds the FaceBook variant of the platform and its plugin receiver: the receiver comes from
 * MakeInstance, the platform from a plain constructor.
 */
using UnityEngine;

public class SocialPlatformFactory_DraveLioFaceBook : SocialPlatformFactory
{
	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform result = null;
		result = new SocialPlatform_DraveLioFaceBook();
		return result;
	}

	public override SocialPlatformPluginReciver CreatePluginReciver()
	{
		SocialPlatformPluginReciver result = null;
		result = SocialPlatformPluginReciver.MakeInstance<SocialPlatformPluginReciver_DraveLioFaceBook>();
		return result;
	}
}
