/*
 * iOS side of the platform layer. The receiver overrides only call their base handlers, while
 * OSPlatform_IOS supplies no plugin sender and answers a quit request by rebooting the
 * application.
 */
using System.Runtime.InteropServices;

public class OSPlatformPluginReciver_IOS : OSPlatformPluginReciver
{
	public OSPlatformPluginReciver_IOS () : base ()
	{
		
	}
	
	public override void UnityLog (string arg)
	{
		base.UnityLog (arg);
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
	
	public virtual void QuitApplication(string arg)
	{
		OSPlatform.instance.QuitApplication ();
	}
}

public class OSPlatform_IOS : OSPlatform
{
	public OSPlatform_IOS ()  : base ()
	{
		
	}
	
	protected override IOSPlatformPluginSender _CreatePluginSender ()
	{
		// Returns null, so no sender object exists on this platform.
		return null;
	}
	
	public override void QuitApplication ()
	{
		// Calls RebootApplication instead of the base QuitApplication.
		this.RebootApplication ();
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
