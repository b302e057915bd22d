/*
 * Factory for editor runs that returns a new SocialPlatform_Editor; it does not override
 * CreatePluginReciver.
 */
using UnityEngine;

public class SocialPlatformFactory_Editor : SocialPlatformFactory 
{
	public SocialPlatformFactory_Editor()
	{
	}
		
	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform outPlatform = null;
		
		//create SocialPlatform
		outPlatform = new SocialPlatform_Editor();

		return outPlatform;
	}
}
