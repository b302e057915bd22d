/*
 * DraveLio variant of the billing plugin receiver, turning purchase and send-present callbacks
 * into ResponseResults for BillingPlatform.instance. Success arguments are parsed as JSON to fill
 * the item code and, for send-present, the receiving account sequence. Purchase failures pass the
 * raw argument through as the error code. Send-present failures are first mapped from plugin
 * strings to eResponseError values.
 */
using UnityEngine;
using System.Text;
using static BillingPlatformDefines;

/// <summary>
/// BillingPlatformPluginReciver 기본구조
/// </summary>
	public class BillingPlatformPluginReciver_DraveLio : BillingPlatformPluginReciver {

		public override void SuccessPurchase( string arg )
		{
			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( name + "SuccessPurchase :" + arg );
			
			// arg is expected to be a JSON object with an ItemID field, whose value becomes the
			// result's item code.
			JSONObject json = new JSONObject( arg );
			
			string	itemId		= json.GetString( "ItemID" );  
			
			ResponseResult rr = new ResponseResult();
			BillingPlatformResponseResult.Purchase result = new BillingPlatformResponseResult.Purchase();
			result.itemData.itemCode = itemId;
			
			rr.InitSuccess( result );
			
			BillingPlatform.instance.Purchase_Response( rr );
		}

		public override void FailPurchase( string arg )
		{
			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( name + "FailPurchase :" + arg );
			
			BillingPlatformResponseResult.PurchaseFail result = new BillingPlatformResponseResult.PurchaseFail();
			// The raw plugin string is stored unchanged here, unlike the send-present path, which
			// maps it through _ConvertToBillingErrorCode.
			result.errorCode = arg;
			
			ResponseResult rr = new ResponseResult();
			rr.InitFail( result.errorCode.ToString(), result );

						
			BillingPlatform.instance.Purchase_Response( rr );		
		}
		
		public override void SuccessPurchaseSendPresent( string arg )
		{
			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( name + "SuccessPurchaseSendPresent :" + arg );
			
			
			JSONObject json = new JSONObject( arg );
			
					
			// The receiving sequence is read as a string and stored as is, with no numeric
			// conversion.
			string 	recvSeq		= json.GetString( "rcvAcountSeq" );  
			string	itemId		= json.GetString( "userId" );  
			
			
			ResponseResult rr = new ResponseResult();
			BillingPlatformResponseResult.PurchaseSendPresent result = new BillingPlatformResponseResult.PurchaseSendPresent();
			result.itemData.itemCode = itemId;
			result.reciveAcountSeq = recvSeq;
			
			rr.InitSuccess( result );
			
			BillingPlatform.instance.PurchaseSendPresent_Response( rr );
		}

		public override void FailPurchaseSendPresent( string arg )
		{
			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( name + "FailPurchaseSendPresent :" + arg );

			
			BillingPlatformResponseResult.PurchaseSendPresentFail result = new BillingPlatformResponseResult.PurchaseSendPresentFail();
			result.errorCode = _ConvertToBillingErrorCode( arg );
			
			ResponseResult rr = new ResponseResult();
			rr.InitFail( result.errorCode.ToString(), result );
			
			
			BillingPlatform.instance.PurchaseSendPresent_Response( rr );
		}
		
		/// <summary>
		/// Maps plugin error strings to eResponseError. A text token and a numeric string can map
		/// to the same value; for example, both "PURCHASE_CANCELD" and "5" give ER_1003. Any
		/// unlisted string, including null, falls through to ER_0000.
		/// </summary>
		protected eResponseError _ConvertToBillingErrorCode( string arg )
		{
			eResponseError ret = eResponseError.BilingPlatform_ER_0000;
			
			switch( arg )
			{
				case "NO_SUPPORTED_API":			
											ret = eResponseError.BilingPlatform_ER_1000;
											break;
				
				case "INITIALIZE_FAIL":
											ret = eResponseError.BilingPlatform_ER_1001;
											break;
			
				case "PURCHASE_CANCELD":
				case "5":
											ret = eResponseError.BilingPlatform_ER_1003;
											break;
				
				case "NO_SUPPORTED_GOOGLEPLAY":
											ret = eResponseError.BilingPlatform_ER_1004;
											break;
				
				case "Payment in progress":
				case "9":
											ret = eResponseError.BilingPlatform_ER_2000;
											break;
			}
			
			return ret;
		}
	}
