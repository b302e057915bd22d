/*
 * Kakao platform whose only change is to always create the Android Kakao plugin sender.
 */
using UnityEngine;

public class BillingPlatform_Kakao : BillingPlatform
{
    override protected IBillingPlatformPluginSender _CreatePluginSender()
    {
        IBillingPlatformPluginSender pluginSender = null;
        pluginSender = new BillingPlatformPluginSender_Kakao_Android();
        return pluginSender;
    }
}
