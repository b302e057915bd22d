/*
 * Makes the FaceBook platform create its own Android sender type, which inherits all DraveLio
 * sending behaviour.
 */
using UnityEngine;

public class SocialPlatform_DraveLioFaceBook : SocialPlatform_DraveLio
{
	protected override ISocialPlatformPluginSender _CreatePluginSender()
	{
		ISocialPlatformPluginSender result = null;
		result = new SocialPlatformPluginSender_DraveLioFaceBook_Android();
		return result;
	}
}
