using UnityEngine;

/// <summary>
/// Base of the OS layer: picks the platform by the running device and forwards each command to its
/// plugin sender. A platform without a sender answers with empty values.
/// </summary>
public class OSPlatform
{
	protected IOSPlatformPluginSender m_PluginSender = null;

	protected static OSPlatform ms_Instance = null;
	public static OSPlatform instance
	{
		get
		{
			if (ms_Instance == null)
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer)
					ms_Instance = new OSPlatform_IOS();
				else
					ms_Instance = new OSPlatform_Android();
				ms_Instance.StartUp();
			}
			return ms_Instance;
		}
	}

	protected virtual void StartUp()
	{
		m_PluginSender = _CreatePluginSender();
		if (m_PluginSender != null)
		{
			m_PluginSender.StartUp();
		}
	}

	protected virtual IOSPlatformPluginSender _CreatePluginSender()
	{
		return null;
	}

	public string GetAppVersion()
	{
		if (m_PluginSender != null)
			return m_PluginSender.GetAppVersion();
		return string.Empty;
	}

	public byte[] GetSystemSecretKey()
	{
		if (m_PluginSender != null)
			return m_PluginSender.GetSystemSecretKey();
		return new byte[0];
	}

	/// <summary>
	/// An empty string means no hack was found.
	/// </summary>
	public string CheckHack()
	{
		if (m_PluginSender != null)
			return m_PluginSender.CheckHack();
		return string.Empty;
	}

	public void CreateWebView(OSPlatformData.CreateWebViewData param)
	{
		if (m_PluginSender != null)
			m_PluginSender.CreateWebView(param);
	}

	public void DestroyWebView(OSPlatformData.DestroyWebViewData param)
	{
		if (m_PluginSender != null)
			m_PluginSender.DestroyWebView(param);
	}

	/// <summary>
	/// Resets the singleton modules and starts again from the title scene.
	/// </summary>
	public void RebootApplication()
	{
		InstanceMaker.instance.MakeInstance<OSPlatformProcessInvoker>().ResetSingletoneModule();
		Application.LoadLevel("Title");
	}

	public virtual void QuitApplication()
	{
		Application.Quit();
	}

	public virtual void OnResum()
	{
	}

	public virtual void OnRequestRestart(string message)
	{
		RebootApplication();
	}

	public virtual void OnBackground()
	{
	}
}
