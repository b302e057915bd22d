/*
 * Base receiver for billing plugin callbacks. It is created lazily as a singleton through the
 * active billing factory, on a game object named BillingPlatform_PluginReciver. Each callback
 * takes a string argument and logs it when debug logging is on. Initialize and change-store
 * callbacks wrap the outcome in a ResponseResult and pass it to BillingPlatform.instance.
 * Purchase, send-present and transaction callbacks only log here; platform subclasses override
 * them to forward results.
 */
using UnityEngine;

public class BillingPlatformPluginReciver : PluginReciver {
	
	protected static BillingPlatformPluginReciver ms_Instance = null;
	
	public static BillingPlatformPluginReciver instance
	{
		get
		{
			// The first access fixes the concrete receiver type, so
			// BillingPlatformFactory.instance must already be the intended platform factory by
			// then.
			if( ms_Instance == null )
				ms_Instance = BillingPlatformFactory.instance.CreatePluginReciver();
			
			return ms_Instance;
		}
	}
	
	public static T MakeInstance<T>() where T : BillingPlatformPluginReciver
	{
		return NNUtil.MakeGameObject<T>( "BillingPlatform_PluginReciver", true );
	}
	
	public virtual void SuccessInitialize( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "SuccessInitialize :" + arg );
		
		ResponseResult rr = new ResponseResult();
		// Success carries no payload; Initialize_Response receives only the outcome.
		rr.InitSuccess( null );
		BillingPlatform.instance.Initialize_Response( rr );
	}
	
	public virtual void FailInitialize( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "FailInitialize :" + arg );
		
		ResponseResult rr = new ResponseResult();
		// The plugin's argument string becomes the failure message, and no result payload is
		// attached.
		rr.InitFail( arg, null );
		BillingPlatform.instance.Initialize_Response( rr );
	}
	
	public virtual void SuccessPurchase( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "SuccessPurchase :" + arg );
	}
	
	public virtual void FailPurchase( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "FailPurchase :" + arg );
	}
	
	public virtual void SuccessPurchaseSendPresent( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "SuccessPurchaseSendPresent :" + arg );
	}
	
	public virtual void FailPurchaseSendPresent( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "FailPurchaseSendPresent :" + arg );
	}
	
	public virtual void SucceedChangeStore( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "SucceedChangeStore :" + arg );
		
		ResponseResult rr = new ResponseResult();
		rr.InitSuccess( null );
		BillingPlatform.instance.ChangeStore_Response( rr );
	}
	
	public virtual void FailChangeStore( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "FailChangeStore :" + arg );
		
		ResponseResult rr = new ResponseResult();
		rr.InitFail( arg, null );
		BillingPlatform.instance.ChangeStore_Response( rr );
	}
	
	public virtual void SucceedTransaction( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "SucceedTransaction :" + arg );
	}
	
	public virtual void FailTransaction( string arg )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( name + "SucceedTransaction :" + arg );
	}
}
