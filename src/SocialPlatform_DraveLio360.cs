/*
 * Gives the 360 platform its own Android sender, which replaces how friend invites are sent.
 */
using UnityEngine;

public class SocialPlatform_DraveLio360 : SocialPlatform_DraveLio
{
	protected override ISocialPlatformPluginSender _CreatePluginSender()
	{
		ISocialPlatformPluginSender result = null;
		result = new SocialPlatformPluginSender_DraveLio360_Android();
		return result;
	}
}
