/*
 * Factory for the DraveLio billing variant. It builds the DraveLio platform, a plain base
 * initialize payload and a DraveLio plugin receiver on its own game object. Its purchase and
 * send-present payloads are seeded only with the item code, plus the receiving account sequence
 * for send-present.
 */
using UnityEngine;

public class BillingPlatformFactory_DraveLio : BillingPlatformFactory {
	
	public override BillingPlatform CreatePlatform()
	{
		return new BillingPlatform_DraveLio();
	}
	
	public override BillingPlatformData.InitializeData CreateInitializeData()
	{
		// No DraveLio-specific initialize fields are needed, because the DraveLio sender's
		// Initialize ignores its argument.
		return new BillingPlatformData.InitializeData();
	}
	
	public override BillingPlatformPluginReciver CreatePluginReciver()
	{
		BillingPlatformPluginReciver reciver = BillingPlatformPluginReciver.MakeInstance<BillingPlatformPluginReciver_DraveLio>();
		return reciver;
	}
	
	public override BillingPlatformData.PurchaseData CreatePurchaseData( string itemCode )
	{
		BillingPlatformData.DraveLio.PurchaseData data = new BillingPlatformData.DraveLio.PurchaseData();
		data.itemData.itemCode = itemCode;
		return data;
	}
	
	public override BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData( string itemCode, string targetSequence )
	{
		BillingPlatformData.DraveLio.PurchaseSendPresentData data = new BillingPlatformData.DraveLio.PurchaseSendPresentData();
		data.itemData.itemCode = itemCode;
		data.reciveAcountSeq = targetSequence;
		return data;
	}
}
