/*
 * Android side of the platform layer. OSPlatform_Android creates an
 * OSPlatformPluginSender_Android, which calls methods on a Java object by name through
 * AndroidJavaObject. The receiver and platform overrides do nothing beyond calling their base
 * implementations. The receiver's QuitApplication forwards to the shared OSPlatform instance.
 */
using UnityEngine;

public class OSPlatformPluginReciver_Android : OSPlatformPluginReciver
{
	public OSPlatformPluginReciver_Android () : base ()
	{
		
	}
	
	public override void OnResum (string arg)
	{
		base.OnResum (arg);
	}
	
	public override void OnRequestRestart (string arg)
	{
		base.OnRequestRestart (arg);
	}
	
	public override void OnBackground ()
	{
		base.OnBackground ();
	}
	
	/// <summary>
	/// The string argument is ignored, and the call goes to OSPlatform.instance.
	/// </summary>
	public virtual void QuitApplication(string arg)
	{
		OSPlatform.instance.QuitApplication ();
	}
	
}

public class OSPlatformPluginSender_Android : IOSPlatformPluginSender 
{
	
	/// <summary>
	/// Set only by StartUp. Until StartUp runs it is null, so calling any other method here first
	/// throws a NullReferenceException.
	/// </summary>
	protected AndroidJavaObject m_JavaObject;
	
	public OSPlatformPluginSender_Android () : base ()
	{
		
	}
	
	public virtual void StartUp ()
	{
		// Obtains the Java object that JavaPluginMainActivity returns for the name osPlatform.
		m_JavaObject = JavaPluginMainActivity.instance.GetStaticObject ("osPlatform");
	}
	
	public virtual string GetAppVersion()
	{
		return this.m_JavaObject.Call<string> ("GetAppVersion");
	}

	public virtual byte[] GetSystemSecretKey () 
	{
		return this.m_JavaObject.Call<byte[]> ("GetSystemSecretKey");
	}
	
	public virtual string CheckHack()
	{
		return this.m_JavaObject.Call<string>("CheckHack");
	}
	
	public virtual void SystemAlertDialog (OSPlatformData.SystemAlertDialogData param)
	{	
		// Arguments are passed by position, so their order and types must match the Java method's
		// parameters. Reordering them breaks the call at runtime.
		this.m_JavaObject.Call ("SystemAlertDialog",
			                param.title,
			                param.message,
			                param.okButton,
		                    param.okReturnObject,
		                    param.okReturnMethod,
		                	param.cancelButton,
		                    param.cancelReturnObject,
			                param.cancelReturnMethod
		                );
	}
	
	public virtual void CreateWebView (OSPlatformData.CreateWebViewData param)
	{
		this.m_JavaObject.Call ("CreateWebView",
			                param.x,
			                param.y,
			                param.width,
			                param.height,
			                param.url
		                );
	}
	
	public virtual void DestroyWebView (OSPlatformData.DestroyWebViewData param)
	{
		this.m_JavaObject.Call ("DestroyWebView",
			                param.url
		            	);
	}
}

public class OSPlatform_Android : OSPlatform
{
	public OSPlatform_Android () : base ()
	{
		
	}
	
	protected override IOSPlatformPluginSender _CreatePluginSender ()
	{
		return new OSPlatformPluginSender_Android ();
	}
	
	public override void QuitApplication ()
	{
		base.QuitApplication ();
	}
	
	public override void OnResum ()
	{
		base.OnResum ();
	}
	
	public override void OnRequestRestart (string message)
	{
		base.OnRequestRestart (message);
	}
	
	public override void OnBackground ()
	{
		base.OnBackground ();
	}
}
