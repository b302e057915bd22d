/// <summary>
/// Factory for editor runs: it builds the editor platform, which replies to its requests at once,
/// and plain payloads. The purchase data gets the item code, and the gift data gets the item code
/// plus the receiving account sequence. It leaves CreatePluginReciver at the base null.
/// </summary>
public class BillingPlatformFactory_Editor : BillingPlatformFactory
{

	override public BillingPlatform CreatePlatform()
	{
		return new BillingPlatform_Editor();
	}

	override public BillingPlatformData.InitializeData CreateInitializeData()
	{
		return new BillingPlatformData.InitializeData();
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
