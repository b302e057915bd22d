/*
 * Forwards each sender call to a Java object fetched in StartUp, invoking the Java method of the
 * same name through AndroidJavaObject.Call with the arguments unchanged. StartUp must run before
 * any other method, since every call dereferences m_JavaObject. Apart from SecurityInit, which
 * returns the Java string directly, these calls return nothing to the caller.
 */
using UnityEngine;

public class DraveLioervicePluginSender_Android : IDraveLioervicePluginSender
{
	/// <summary>
	/// Null until StartUp assigns it; every forwarding method uses it.
	/// </summary>
	protected AndroidJavaObject m_JavaObject;

    public virtual void StartUp()
    {
        // Fetches the object registered under the key draveLioervice; calling StartUp again
        // replaces it.
        m_JavaObject = JavaPluginMainActivity.instance.GetStaticObject("draveLioervice");
    }

	public virtual void InitDraveLioDK()
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("InitDraveLioDK call");

        // Java methods are matched by name string, so renaming one on either side breaks the call
        // at run time, not at compile time.
        m_JavaObject.Call("InitDraveLioDK");
	}

    public virtual void ShowBanner()
    {
        m_JavaObject.Call("ShowBanner");
    }

    public virtual void HideBanner()
    {
        m_JavaObject.Call("HideBanner");
    }

    public virtual void FaceBookInviteMessage()
    {
        m_JavaObject.Call("FaceBookInviteMessage");
    }

    public virtual void ShowExitPopup()
    {
        m_JavaObject.Call("ShowExitPopup");
    }

    public virtual void ShowNotice()
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("call ShowNotice 2= ");

        m_JavaObject.Call("ShowNotice");
    }

    public virtual void Webview(int WebviewType)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("call Plugins Webview ");

        // The int travels as a Java int, so the Java Webview method must take exactly that
        // parameter type.
        m_JavaObject.Call("Webview",WebviewType);
    }

    public virtual void Review()
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("call Plugins Review ");
        m_JavaObject.Call("Review");
    }

    public virtual void SetUserId(string userid)
    {
        m_JavaObject.Call("SetUserId", userid);
    }

	public virtual string SecurityInit(string token)
	{
        // The only call that waits for a Java return value; Call<string> converts the returned
        // Java String to a C# string.
        return m_JavaObject.Call<string>("SecurityInit", token);
	}

	public virtual void SendSecurityResult()
	{
        m_JavaObject.Call("SendSecurityResult");
	}

	public virtual void SystemInfo()
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity SystemInfo call");

        m_JavaObject.Call("SystemInfo");
	}

	public virtual void SetLocalPush(int pushType, long time, string pushMsg)
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity SetLocalPush call");

        // The argument types pick the Java overload: int, long and string map to Java int, long
        // and String, so time must be a long on the Java side.
        m_JavaObject.Call("SetLocalPush", pushType, time, pushMsg);
	}

	public virtual void ConnectGameCenter()
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity GameCenterConnect call");

        m_JavaObject.Call("ConnectGameCenter");
	}

	public virtual void LogOutGameCenter()
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity LogOutGameCenter call");

        m_JavaObject.Call("LogOutGameCenter");
	}

	public virtual void SendScoreToGameCenter(string id, long score, string msg, string msg1)
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity SendScoreToGameCenter call");

        // score is passed as a Java long; id and both messages are passed as Strings.
        m_JavaObject.Call("SendScoreToGameCenter", id, score, msg, msg1);
	}

	public virtual void SendAchievementToGameCenter(string id, int achievement, string msg)
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity SendAchievementToGameCenter call");

        m_JavaObject.Call("SendAchievementToGameCenter", id, achievement, msg);
	}

	public virtual void ShowLoaderBoard()
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity ShowLoaderBoard call");

        m_JavaObject.Call("ShowLoaderBoard");
	}

	public virtual void ShowArchBoard()
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity ShowArchBoard call");

        m_JavaObject.Call("ShowArchBoard");
	}

	public virtual void SendGameLog(int logId, int logDetailId, long accountSeq, string str, string str1)
	{
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity SendGameLog call");

        m_JavaObject.Call("SendGameLog", logId, logDetailId, accountSeq, str);
	}

    public virtual void GrowMobile_Action(string placement, string quantity)
    {
        // Both arguments are C# strings, so the Java method must take two Strings, quantity
        // included.
        m_JavaObject.Call("GrowMobile_Action", placement, quantity);
    }

    public virtual void GrowMobile_Purchase(string currency, string amount)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("unity GrowMobile_Purchase call");

        m_JavaObject.Call("GrowMobile_Purchase", currency, amount);
    }
}
