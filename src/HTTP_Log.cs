/// <summary>
/// Log client whose Init runs the base setup first and then sets the log server address from
/// configuration and a fixed game code, so these two values override any the base sets.
/// </summary>
public class HTTP_Log : Generic_HTTP_Log
{
	public static new HTTP_Log instance
	{
		get
		{
			return Generic_HTTP_Log.baseInstance as HTTP_Log;
		}
	}

	public override void Init()
	{
		base.Init();
        
        logUrl = Glocalization.instance.server.logServerIP;

        gameCode = "chachacha";
	}

}
