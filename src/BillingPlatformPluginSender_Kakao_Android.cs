/*
 * Kakao Android sender that overrides initialize, purchase and gift purchase with empty bodies, so
 * these calls stop at this level.
 */
using UnityEngine;


public class BillingPlatformPluginSender_Kakao_Android : BillingPlatformPluginSender_Android
{
    override public void Initialize(BillingPlatformData.InitializeData param)
    {
    }

    override public void Purchase(BillingPlatformData.PurchaseData param)
    {
    }

    public override void PurchaseSendPresent(BillingPlatformData.PurchaseSendPresentData param)
    {
    }
}
