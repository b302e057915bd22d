/*
 * Kakao plugin receiver whose callbacks only log the raw argument, prefixed with the object's
 * name, when debug logging is enabled; none of them calls back into BillingPlatform.
 */
using UnityEngine;


public class BillingPlatformPluginReciver_Kakao : BillingPlatformPluginReciver
{
    /// <summary>
    /// Since nothing here calls Purchase_Response, a success or failure that reaches this receiver
    /// does not invoke the request handle stored in BillingPlatform.
    /// </summary>
    override public void SuccessPurchase( string arg )
    {
        if( Glocalization.instance.spec.isDebugLog == true )
        {
            Debug.Log( name + "SuccessPurchase :" + arg );
        }
    }

    override public void FailPurchase( string arg )
    {
        if( Glocalization.instance.spec.isDebugLog == true )
        {
            Debug.Log( name + "FailPurchase :" + arg );
        }
    }

    override public void SuccessPurchaseSendPresent( string arg )
    {
        if( Glocalization.instance.spec.isDebugLog == true )
        {
            Debug.Log( name + "SuccessPurchaseSendPresent :" + arg );
        }
    }

    override public void FailPurchaseSendPresent( string arg )
    {
        if( Glocalization.instance.spec.isDebugLog == true )
        {
            Debug.Log( name + "FailPurchaseSendPresent :" + arg );
        }
    }
}
