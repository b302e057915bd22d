/*
 * Runs store purchases and gift purchases as coroutines against the billing platform selected in
 * Glocalization, and exposes the outcome through result. MakeInstance picks a subclass by platform
 * and hosts it on a new GameObject. Callers start PurchaseProcess or PurchaseSendPresent with
 * StartCoroutine, wait for it to end, read result, then call DestroyInstance. Each purchase
 * creates a ResponseSyncReciver and passes its handle to BillingPlatform. It then waits until the
 * platform calls back and turns a failure into a BillingProcessorErrorData.
 */
using UnityEngine;
using System.Collections;

public class BillingProcessor : MonoBehaviour
{
	protected ResponseResult m_Result;
	
	public static BillingProcessor MakeInstance() {
		if(Glocalization.instance.billingPlatform==BillingPlatformDefines.eBillingPlatform.DraveLio)
		{
			return _MakeInstance<BillingProcessorForDraveLio>();
		}
		else if(Glocalization.instance.billingPlatform==BillingPlatformDefines.eBillingPlatform.Global)
		{
			return _MakeInstance<BillingProcessorForGlobal>();
		}		
		else
		{
			// Platforms other than the two named ones get this base class, whose purchase
			// coroutines are virtual.
			return _MakeInstance<BillingProcessor>();
		}
	}
	
	protected static T _MakeInstance<T>() where T : BillingProcessor {
		
		GameObject go = new GameObject( "BillingProcessor" );
		// AddComponent with a Type returns a plain Component, so the typed instance is fetched
		// with GetComponent on the next line.
		go.AddComponent( typeof(T) );
		T billringReceiver = go.GetComponent<T>();
		return billringReceiver;
	}
	
	public void DestroyInstance() {
		DestroyImmediate( gameObject );
	}
	
	public ResponseResult result {
		get { return m_Result; }
	}
	
	//구매
	public virtual IEnumerator PurchaseProcess( string itemID ) {
				
		// A fresh result replaces the previous one, so reading result before the coroutine ends
		// gives isSuccess false with no error code.
		m_Result = new ResponseResult();
		
		// The loop body runs at most once; every path ends in break, which lets the failure branch
		// leave early.
		for( ; ; ) {
			
			ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();	
			
			BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData( itemID );
			BillingPlatform.instance.Purchase( responseReciver.responseHandle, data );			
			yield return StartCoroutine( responseReciver.WaitForRecive() );
			
			ResponseResult result = responseReciver.result;		
			// The receiver is destroyed once its result has been copied out, before either branch
			// runs.
			responseReciver.DestroyInstance();
			
			if( result.isSuccess == false ) {
				BillingPlatformResponseResult.PurchaseFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseFail>();
				// The platform's error code becomes a string code under the BillingSystemFail
				// category.
				BillingProcessorErrorData errorData = BillingProcessorErrorData.Create( BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString() );				
				m_Result.InitFail( errorData.errorCode, errorData );
				break;
			}
								
			// Success carries no payload, so callers can only check isSuccess.
			m_Result.InitSuccess( null );
			break;		
		}
	}
	
	//선물하기 구매	
	public virtual IEnumerator PurchaseSendPresent( string itemID, long targetUserSequence ) {

		m_Result = new ResponseResult();
			
		for( ; ; ) {

			// The target user sequence is sent to the platform as its decimal string.
			BillingPlatformData.PurchaseSendPresentData data = BillingPlatformFactory.instance.CreatePurchaseSendPresentData( itemID, targetUserSequence.ToString() );

			ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();			
			BillingPlatform.instance.PurchaseSendPresent( responseReciver.responseHandle, data );			
			yield return StartCoroutine( responseReciver.WaitForRecive() );

			ResponseResult result = responseReciver.result;		
			responseReciver.DestroyInstance();

			if( result.isSuccess == false ) {
				BillingPlatformResponseResult.PurchaseSendPresentFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseSendPresentFail>();
				BillingProcessorErrorData errorData = BillingProcessorErrorData.Create( BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString() );				
				m_Result.InitFail( errorData.errorCode, errorData );
				break;
			}
											
			m_Result.InitSuccess( null );
			break;					
		}
	}
	
}
