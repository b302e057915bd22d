/*
 * DraveLio Android sender that passes initialize, purchase, send-present and store-change requests
 * to the Java billing object as string arguments. Purchase and send-present look up the item's
 * price and name in StorePayDataBase and read the user's nickname and ID from
 * SocialPlatformDataBase, so both must already be loaded.
 */
using UnityEngine;

public class BillingPlatformPluginSender_DraveLio_Android : BillingPlatformPluginSender_Android {
	
	public override void Initialize( BillingPlatformData.InitializeData param )
	{
		m_JavaObject.Call( "Initialize" );
	}
	
	public override void Purchase( BillingPlatformData.PurchaseData param )
	{
		// The as cast gives null for any other payload type, so only DraveLio purchase data can be
		// handled here.
		BillingPlatformData.DraveLio.PurchaseData _param = param as BillingPlatformData.DraveLio.PurchaseData;
		
		StorePayData itemData = StorePayDataBase.instance.GetData( _param.itemData.itemCode );
		float price = itemData.GetPrice( StorePayDataBase.instance.priceCurrencyType );
		
		// The price is multiplied by 100 before being turned into text; for example, 2.5 is sent
		// as "250". The rate and transaction ID are sent as text too.
		m_JavaObject.Call( "Purchase"
						,_param.itemData.itemCode
						,itemData.itemName
						,(price * 100f).ToString()
						,_param.billRegistResultData.appName
						,SocialPlatformDataBase.instance.userData.nickName
						,_param.billRegistResultData.rate.ToString()
						,SocialPlatformDataBase.instance.userData.userID
						,_param.billRegistResultData.appID
						,_param.billRegistResultData.notifyURL
						,_param.transactionID.ToString()
						);
	}
	
	public override void PurchaseSendPresent( BillingPlatformData.PurchaseSendPresentData param )
	{
		BillingPlatformData.DraveLio.PurchaseSendPresentData _param = param as BillingPlatformData.DraveLio.PurchaseSendPresentData;
		
		StorePayData itemData = StorePayDataBase.instance.GetData( _param.itemData.itemCode );
		float price = itemData.GetPrice( StorePayDataBase.instance.priceCurrencyType );
		
		// The item code is passed twice and the receiving account sequence last; this order must
		// match the Java method's parameters.
		m_JavaObject.Call( "PurchaseSendPresent"
						,_param.itemData.itemCode
						,itemData.itemName
						,(price * 100f).ToString()
						,_param.itemData.itemCode
						,_param.billRegistResultData.appName
						,SocialPlatformDataBase.instance.userData.nickName
						,_param.billRegistResultData.rate.ToString()
						,SocialPlatformDataBase.instance.userData.userID
						,_param.billRegistResultData.appID
						,_param.billRegistResultData.notifyURL
						,_param.transactionID.ToString()
						,_param.reciveAcountSeq
						);
	}
	
	public override void ChangeStore( BillingPlatformData.ChangeStoreData param )
	{
		m_JavaObject.Call( "ChangeStore", param.storeType );
	}
}
