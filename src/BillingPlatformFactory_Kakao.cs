/// <summary>
/// Factory for the Kakao backend: it builds the Kakao platform and plain payloads the same way as
/// the editor factory. It also supplies a plugin receiver, created through
/// BillingPlatformPluginReciver.MakeInstance for the Kakao receiver type. Purchase data gets the
/// item code, and gift data also gets the receiving account sequence taken from targetSequence.
/// </summary>
public class BillingPlatformFactory_Kakao : BillingPlatformFactory
{
	override public BillingPlatform CreatePlatform()
	{
		return new BillingPlatform_Kakao();
	}

	override public BillingPlatformData.InitializeData CreateInitializeData()
	{
		return new BillingPlatformData.InitializeData();
	}

    override public BillingPlatformPluginReciver CreatePluginReciver()
    {
        BillingPlatformPluginReciver recv = BillingPlatformPluginReciver.MakeInstance<BillingPlatformPluginReciver_Kakao>();
        return recv;
    }

    override public BillingPlatformData.PurchaseData CreatePurchaseData(string itemCode)
    {
        BillingPlatformData.PurchaseData param = null;
        param = new BillingPlatformData.PurchaseData();
        param.itemData.itemCode = itemCode;
        return param;
    }

    override public BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData( string itemCode, string targetSequence )
    {
        BillingPlatformData.PurchaseSendPresentData param = null;
        param = new BillingPlatformData.PurchaseSendPresentData();
        param.itemData.itemCode = itemCode;
        param.reciveAcountSeq = targetSequence;
        return param;
    }
}
