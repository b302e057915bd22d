/// <summary>
/// Made through InstanceMaker, so a build can swap in its own version.
/// </summary>
public class OSPlatformProcessInvoker
{
	/// <summary>
	/// Drops the singletons that hold a session, so the next access builds them again.
	/// </summary>
	public virtual void ResetSingletoneModule()
	{
		DraveLioervice.InitDraveLioervice();
		SocialPlatformDataBase.instance.Reset();
		HTTP.instance.isLogin = false;
		LoginManager.instance.isCompletedLogin = false;
	}
}
