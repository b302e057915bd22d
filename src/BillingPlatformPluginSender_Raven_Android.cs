/*
 * Raven Android sender that passes initialize, purchase, send-present, remaining-transaction and
 * consume requests to the Java billing object. Purchase and PurchaseSendPresent expect the Raven
 * payload types that the Raven factory builds.
 */
using UnityEngine;
using BillingPlatformData;

public class BillingPlatformPluginSender_Raven_Android : BillingPlatformPluginSender_Android {
	public override void Initialize( BillingPlatformData.InitializeData param )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "billing init" );
		
		m_JavaObject.Call( "Initialize" );
	}
	
	public override void Purchase( PurchaseData param )
	{
		// Only PurchaseData_Raven works here, because the as cast gives null for any other type.
		BillingPlatformData.PurchaseData_Raven _param = param as PurchaseData_Raven;

		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "BillingplatformPluginSender_Raven_Android billing init" );
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "data.itemData.transactionId" + _param.itemData.transactionId );
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "data.itemData.itemCode" + _param.itemData.itemCode );
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "HTTP.instance.accountSeq.ToString()" + HTTP.instance.accountSeq.ToString() );
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "data.itemData.amount" + _param.itemData.amount) ;
		
		// The account sequence is read from HTTP.instance at call time rather than from the
		// payload's acountSeq.
		m_JavaObject.Call( "Purchase"
						,_param.itemData.transactionId
						,_param.itemData.itemCode
						,HTTP.instance.accountSeq.ToString()
						,_param.itemData.amount
						);
	}
	
	public override void PurchaseSendPresent( BillingPlatformData.PurchaseSendPresentData param )
	{
		BillingPlatformData.PurchaseSendPresent_Raven _param = param as PurchaseSendPresent_Raven;
		
		// reciveAcountSeq must be a decimal integer string; for example, "12345" becomes 12345 and
		// is passed as a Java long. Null or non-numeric text makes long.Parse throw.
		long receiverAccountSeq = long.Parse( _param.reciveAcountSeq );
		
		m_JavaObject.Call( "PurchaseSendPresent"
						,_param.token                       
						,_param.acountSeq		             
						,_param.itemData.itemCode
						,receiverAccountSeq
						);
	}
	
	public override void GetRemainTransaction()
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "call GetRemainTransaction" );

		m_JavaObject.Call( "GetRemainTransaction" );	
	}

	public override void ConsumeItems()
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "call ConsumeItems" );

		 m_JavaObject.Call( "ConsumeItems" );
	}
}
