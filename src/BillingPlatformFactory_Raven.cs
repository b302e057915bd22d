/*
 * Factory for the Raven billing variant. It creates the Raven platform and receiver, and stamps
 * each initialize, purchase and send-present payload with the session values it reads from the
 * HTTP singleton when the payload is built. The HTTP session therefore has to be set up before
 * these methods run; otherwise the payloads carry whatever HTTP holds at that moment.
 */
using UnityEngine;

public class BillingPlatformFactory_Raven : BillingPlatformFactory {
	
	public override BillingPlatform CreatePlatform()
	{
		return new BillingPlatform_Raven();
	}
	
	public override BillingPlatformData.InitializeData CreateInitializeData()
	{
		BillingPlatformData.InitializeData_Raven data = new BillingPlatformData.InitializeData_Raven();
		data.token			= HTTP.instance.token;
		data.acountSeq		= HTTP.instance.accountSeq;
		data.cryptoKey		= HTTP.instance.cryptoKey;
		data.initialVector	= HTTP.instance.initialVector;
		return data;
	}
	
	public override BillingPlatformPluginReciver CreatePluginReciver()
	{
		BillingPlatformPluginReciver reciver = BillingPlatformPluginReciver.MakeInstance<BillingPlatformPluginReciver_Raven>();
		return reciver;
	}
	
	public override BillingPlatformData.PurchaseData CreatePurchaseData( string itemCode )
	{
		BillingPlatformData.PurchaseData_Raven data = new BillingPlatformData.PurchaseData_Raven();
		data.token				= HTTP.instance.token;
		data.acountSeq			= HTTP.instance.accountSeq;
		data.itemData.itemCode	= itemCode;
		return data;
	}
	
	public override BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData( string itemCode, string targetSequence )
	{
		BillingPlatformData.PurchaseSendPresent_Raven data = new BillingPlatformData.PurchaseSendPresent_Raven();
		data.token				= HTTP.instance.token;
		data.acountSeq			= HTTP.instance.accountSeq;
		// targetSequence stays a string here, but the Raven sender later runs it through
		// long.Parse, so it must be numeric.
		data.reciveAcountSeq	= targetSequence;
		data.itemData.itemCode	= itemCode;
		return data;
	}
}
