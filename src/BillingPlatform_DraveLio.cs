/*
 * DraveLio billing platform whose only change is supplying the DraveLio Android plugin sender.
 */
using UnityEngine;

public class BillingPlatform_DraveLio : BillingPlatform {
	
	protected override IBillingPlatformPluginSender _CreatePluginSender()
	{
		return new BillingPlatformPluginSender_DraveLio_Android();
	}
}
