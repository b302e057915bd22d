/*
 * Raven billing platform whose only change is supplying the Raven Android plugin sender.
 */
using UnityEngine;

public class BillingPlatform_Raven : BillingPlatform {
	
	protected override IBillingPlatformPluginSender _CreatePluginSender()
	{
		return new BillingPlatformPluginSender_Raven_Android();
	}
}
