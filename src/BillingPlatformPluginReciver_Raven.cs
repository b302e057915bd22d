using UnityEngine;
using System.Text;
using static BillingPlatformDefines;

/// <summary>
/// BillingPlatformPluginReciver 기본구조
/// </summary>
	public class BillingPlatformPluginReciver_Raven : BillingPlatformPluginReciver {

			/// <summary>
			/// On this platform arg is the item code itself, not JSON.
			/// </summary>
			public override void SuccessPurchase( string arg )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.Log( name + "SuccessPurchase :" + arg );
			
				ResponseResult rr = new ResponseResult();
				BillingPlatformResponseResult.Purchase result = new BillingPlatformResponseResult.Purchase();
				result.itemData.itemCode = arg;
				rr.InitSuccess( result );
				BillingPlatform.instance.Purchase_Response( rr );
			}

			/// <summary>
			/// The error code is passed through unconverted. Only gift failures are mapped through
			/// _ConvertIAPToBillingPlatform.
			/// </summary>
			public override void FailPurchase( string arg )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.Log( name + "FailPurchase ::" + arg );
				
				
				BillingPlatformResponseResult.PurchaseFail result = new BillingPlatformResponseResult.PurchaseFail();
				result.errorCode = arg;
				
				ResponseResult rr = new ResponseResult();
				rr.InitFail( result.errorCode.ToString(), result );
				
				BillingPlatform.instance.Purchase_Response( rr );		
			}
			
			public override void SuccessPurchaseSendPresent( string arg )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.Log( name + "SuccessPurchaseSendPresent :" + arg );
				
				
				// Expects JSON with "itemId" and a numeric "receiverAccountSeq". The sequence is
				// turned back into a string to match the result field.
				JSONObject json = new JSONObject( arg );
			
						
				string	itemId		= json.GetString( "itemId" );  
				long 	recvSeq		= json.GetLong( "receiverAccountSeq" );  
				
				
				ResponseResult rr = new ResponseResult();
				BillingPlatformResponseResult.PurchaseSendPresent result = new BillingPlatformResponseResult.PurchaseSendPresent();
				result.itemData.itemCode = itemId;
				result.reciveAcountSeq = recvSeq.ToString();
				
				rr.InitSuccess( result );
				
				BillingPlatform.instance.PurchaseSendPresent_Response( rr );
			}

			public override void FailPurchaseSendPresent( string arg )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.Log( name + "FailPurchaseSendPresent :" + arg );

				
				BillingPlatformResponseResult.PurchaseSendPresentFail result = new BillingPlatformResponseResult.PurchaseSendPresentFail();
				result.errorCode = _ConvertIAPToBillingPlatform( arg );
				
				ResponseResult rr = new ResponseResult();
				rr.InitFail( result.errorCode.ToString(), result );
				
				
				BillingPlatform.instance.PurchaseSendPresent_Response( rr );
			}
			
			/// <summary>
			/// The payload is forwarded as-is as transactionData.
			/// </summary>
			public override void SucceedTransaction( string arg )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.Log( name + "SucceedTransaction :" + arg );
				
				ResponseResult rr = new ResponseResult();
				BillingPlatformResponseResult.GetRemainTransaction result = new BillingPlatformResponseResult.GetRemainTransaction();
				result.itemData.transactionData = arg;
						        
				rr.InitSuccess( result );
				BillingPlatform.instance.GetRemainTransaction_Response( rr );
			}
			
			public override void FailTransaction( string arg )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.Log( name + "SucceedTransaction :" + arg );
				
				// The failure result carries its default error code, because arg is not used.
				BillingPlatformResponseResult.GetRemainTransactionFail result = new BillingPlatformResponseResult.GetRemainTransactionFail();
				ResponseResult rr = new ResponseResult();
				rr.InitFail( result.errorCode.ToString(), result );
				
				BillingPlatform.instance.GetRemainTransaction_Response( rr );
			}
			
			/// <remarks>
			/// 라벤 플러그인과 명세화된 코드와 다르기 때문에, 변환시킨다.
			/// R_1003 : 서버에서 채널정보를 적절하게 찾지 못한 경우. 해당오류는 과금 SDK를 다운로드 조회한 이후에 채널정보가 없을 경우에 리턴됨.	 
			/// </remarks>
			protected eResponseError _ConvertIAPToBillingPlatform( string arg )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.Log( "BillingPlatform() BillingPlatformDefines =" + arg );
				
				eResponseError ret = eResponseError.BilingPlatform_ER_0000;
			
				switch( arg )
				{
					// 실패(공통) : BillingServer 내부오류 
					// 지속적으로 오류를 유발할 경우 앱을 재시작 할 수 있도록 유도  
					case "R_1000" :
						ret = eResponseError.BilingPlatform_ER_1000;
						break;
						
					// 단순일시 오류. 지속적으로 발생할 경우 다시 시도할 수 있도록 유지한다
					case "R_1001" :
					case "R_1002" :
						ret = eResponseError.BilingPlatform_ER_1001;
						break;
						
					case "R_1003" :
						ret = eResponseError.BilingPlatform_ER_1002;
						break;
						
					// 실패 : 지원하지 않는 사양입니다.
					case "R_1004" :
						ret = eResponseError.BilingPlatform_ER_1000;
						break;
						
					// 사용자가 결제를 취소할 경우 (비정상 시의 정지로 처리됨)
					case "R_2000" :
						ret = eResponseError.BilingPlatform_ER_1002;
						break;
						
					// 결제 중에 오류 발생으로 이한 중지(비정상 시의 정지로 처리됨)
					case "R_2001" :
						ret = eResponseError.BilingPlatform_ER_1003;
						break;
						
					// 오류 발생으로 이한 중지(비정상 시의 정지로 처리됨)
					case "R_2002" :
						ret = eResponseError.BilingPlatform_ER_1004;
						break;
						
					// 결제 오류 처리 시, IOS는 이것만 호출됨
					case "R_2003" :
						ret = eResponseError.BilingPlatform_ER_1005;
						break;
				
					// 클라이언트에서 팝업을 처리하지 않음.
					case "R_2004" :
						// This is the same value as the default, so R_2004 cannot be told apart
						// from an unknown code.
						ret = eResponseError.BilingPlatform_ER_0000;
						break;
						
					// 구매 불가능 차단
					case "R_2005" :
						ret = eResponseError.BilingPlatform_ER_2005;
						break;
				}
				
				return ret;
			}
	}
