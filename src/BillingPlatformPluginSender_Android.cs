/*
 * Base Android sender. StartUp fetches the Java billing object, and the other operations are empty
 * or only log a warning so subclasses can override them. Only GetStoreType calls into Java at this
 * level.
 */
using UnityEngine;

public class BillingPlatformPluginSender_Android : IBillingPlatformPluginSender {
	
	protected AndroidJavaObject m_JavaObject;
	
	public virtual void StartUp()
	{
		// StartUp must run before any method that uses m_JavaObject, because the field stays null
		// until then.
		m_JavaObject = JavaPluginMainActivity.instance.GetStaticObject( "billingPlatform" );
	}
	
	public virtual void Initialize( BillingPlatformData.InitializeData param )
	{
	}
	
	public virtual void Purchase( BillingPlatformData.PurchaseData param )
	{
	}
	
	public virtual void PurchaseSendPresent( BillingPlatformData.PurchaseSendPresentData param )
	{
	}
	
	public virtual string GetStoreType( string itemid, string amount, string appid )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "call getStoretype billingplatformpluginsender)_android.cs" );
		
		return m_JavaObject.Call<string>( "GetStoreType", itemid, amount, appid );
	}
	
	public virtual void ChangeStore( BillingPlatformData.ChangeStoreData param )
	{
		Debug.LogWarning( "call error" );
	}
	
	public virtual void GetRemainTransaction()
	{
	}
	
	public virtual void ConsumeItems()
	{
	}
}
