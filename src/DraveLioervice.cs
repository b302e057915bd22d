/*
 * Connects game code to a native plugin through one lazily created shared instance. Each request
 * that takes a handle records the pending command and the caller's handle, then forwards the call
 * to the IDraveLioervicePluginSender built in StartUp. The *_Response methods form the return
 * path: each runs CheckHack first and passes the result to the stored handle only when no hack
 * message is reported. Only one handle is kept, so a new request replaces the handle of any
 * earlier request still waiting. InitDraveLioDK, ShowBanner and HideBanner clear the handle, so
 * later responses are dropped.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class DraveLioervice
{
	/// <summary>
	/// Values count up from 0 in declaration order, so MaxCount is 9. That is one past the last
	/// real command, and it is the starting "no request yet" value of m_eCurrentRequestCommand.
	/// </summary>
	public enum eCurrnetRequestCommand
	{
		Command_ShowNotice=0,
		Command_Webview,
		Command_Review,
		command_SecurityInit,
		Command_SystemInfo,
		Command_ConnectGameCenter,
		Command_SendScore,
		Command_SendAchievement,
		Command_FaceBookInviteMessage,
		MaxCount,
	};

	protected ResponseHandle.Handle 	m_CurrentRequestHandle;
	protected ResponseHandle.Handle 	m_PopupResponseHandle;
	protected eCurrnetRequestCommand 	m_eCurrentRequestCommand = eCurrnetRequestCommand.MaxCount;
	protected IDraveLioervicePluginSender m_PluginSender;

	/// <summary>
	/// The popup callback is created once here, so every hack popup shown by CheckHack reports back
	/// to PopupResponseHandle on this object.
	/// </summary>
	public DraveLioervice()
	{
		m_PopupResponseHandle	= new ResponseHandle.Handle(PopupResponseHandle);
	}

	protected static DraveLioervice ms_Instance	= null;

	/// <summary>
	/// This only drops the reference. The next read of instance builds a fresh object and runs
	/// StartUp again, so the old object's handle and sender can no longer be reached through
	/// instance.
	/// </summary>
	public static void InitDraveLioervice()
	{
		ms_Instance = null;
	}

	public static DraveLioervice instance
	{
		get
		{			
			// Creation is lazy and always builds the base type. StartUp runs right after
			// construction, so the plugin sender exists before the first forwarded call.
			if (ms_Instance == null)
			{				
				if(Glocalization.instance.spec.isDebugLog) 
				{
					Debug.Log("call DraveLioervice");
				}		
				
				ms_Instance = new DraveLioervice();
				
				ms_Instance.StartUp();
			}			
			return ms_Instance;
		}
	}
	
	/// <summary>
	/// If _CreatePluginSender returns null, the sender's StartUp is skipped and every forwarding
	/// method below does nothing; SecurityInit then returns string.Empty.
	/// </summary>
	protected virtual void StartUp()
	{
		m_PluginSender = _CreatePluginSender();
		if (m_PluginSender != null) { 
			m_PluginSender.StartUp();
		}
	}
	
	/// <summary>
	/// Returns an Android sender unconditionally; a subclass can override this to supply another
	/// sender or null.
	/// </summary>
	protected virtual IDraveLioervicePluginSender _CreatePluginSender()
	{
		IDraveLioervicePluginSender result = null;
		result = new DraveLioervicePluginSender_Android();
		
		return result;
	}

	#region Uinity To Android Method
	public eCurrnetRequestCommand currentRequestCommand
	{
		get { return m_eCurrentRequestCommand; }
		set { m_eCurrentRequestCommand = value; }
	}

	/// <summary>
	/// The handle is cleared first, so any response that arrives afterwards finds no handle in
	/// DispatchResponse and is ignored.
	/// </summary>
	public virtual void InitDraveLioDK()
	{
		m_CurrentRequestHandle = null;
		if (null != m_PluginSender)
			m_PluginSender.InitDraveLioDK();
	}

	public virtual void ShowBanner()
	{
		m_CurrentRequestHandle = null;
		if (null != m_PluginSender)
			m_PluginSender.ShowBanner();
	}

	public virtual void HideBanner()
	{
		m_CurrentRequestHandle = null;
		if (null != m_PluginSender)
			m_PluginSender.HideBanner();
	}

	public virtual void ShowExitPopup()
	{
		if (null != m_PluginSender)
			m_PluginSender.ShowExitPopup();
	}

	/// <summary>
	/// The command and handle are stored before forwarding, so a reply arriving through
	/// ShowNotice_Response reaches this handle. Every request that takes a handle follows the same
	/// order.
	/// </summary>
	public virtual void ShowNotice(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_ShowNotice;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.ShowNotice();
	}

	public virtual void Webview(ResponseHandle.Handle handle, int num)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Webview;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.Webview(num);
	}

	public virtual void Review(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Review;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.Review();
	}

	public virtual void SetUserid(string userid)
	{
	}

	/// <summary>
	/// This is the only call that returns its value directly rather than through a response.
	/// </summary>
	public virtual string SecurityInit(string token)
	{
		if (null != m_PluginSender)
			return m_PluginSender.SecurityInit(token);

		return string.Empty;
	}

	public virtual void SendSecurityResult()
	{
		if (null != m_PluginSender)
			m_PluginSender.SendSecurityResult();
	}

	public virtual void FaceBookInviteMessage(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_FaceBookInviteMessage;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.FaceBookInviteMessage();
	}

	public virtual void SystemInfo(ResponseHandle.Handle handle)
	{ 
		currentRequestCommand = eCurrnetRequestCommand.Command_SystemInfo;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.SystemInfo();
	}

	public virtual void SetLocalPush(int pushType, long time, string pushMsg)
	{
		if (null != m_PluginSender)
			m_PluginSender.SetLocalPush(pushType, time, pushMsg);
	}

	public virtual void ConnectGameCenter(ResponseHandle.Handle handle)
	{ 
		currentRequestCommand = eCurrnetRequestCommand.Command_ConnectGameCenter;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.ConnectGameCenter();
	}

	public virtual void LogOutGameCenter()
	{ 
		if (null != m_PluginSender)
			m_PluginSender.LogOutGameCenter();
	}

	public virtual void SendScoreToGameCenter( ResponseHandle.Handle handle, string id, long score, string msg, string msg1 )
	{ 
		currentRequestCommand = eCurrnetRequestCommand.Command_SendScore;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.SendScoreToGameCenter(id, score, msg, msg1);
	}

	public virtual void SendAchievementToGameCenter( ResponseHandle.Handle handle, string id, int archive, string msg )
	{ 
		currentRequestCommand = eCurrnetRequestCommand.Command_SendAchievement;
		m_CurrentRequestHandle = handle;
		if (null != m_PluginSender)
			m_PluginSender.SendAchievementToGameCenter(id, archive, msg);
	}

	public virtual void ShowArchBoard()
	{ 
		if (null != m_PluginSender)
			m_PluginSender.ShowArchBoard();
	}

	public virtual void ShowLoaderBoard()
	{ 
		if (null != m_PluginSender)
			m_PluginSender.ShowLoaderBoard();
	}

	public virtual void SendGameLog(int logId, int logDetailId, long accountSeq, string str, string str1)
	{ 
		if (null != m_PluginSender)
			m_PluginSender.SendGameLog(logId, logDetailId, accountSeq, str, str1);
	}

	public virtual void GrowMobile_Action(string placement, string quantity)
	{
		if (null != m_PluginSender)
			m_PluginSender.GrowMobile_Action(placement, quantity);
	}

	public virtual void GrowMobile_Purchase(string currency, string amount)
	{
		if (null != m_PluginSender)
			m_PluginSender.GrowMobile_Purchase(currency, amount);
	}
	#endregion

	#region Android to Uinty Method
	/// <summary>
	/// When a hack is detected, the caller's handle is not invoked and the hack popup is shown
	/// instead.
	/// </summary>
	public virtual void ShowNotice_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void Webview_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void SystemInfo_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void ConnectGameCenter_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void SucceedFaceBookInviteMessage_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void FailFaceBookInviteMessage_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void SuccessReview_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void FailReview_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void SendScore_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void InitDraveLioDK_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}

	public virtual void SendAchievement_Response(ResponseResult result)
	{
		if (CheckHack()) return;
		DispatchResponse(result);
	}
	#endregion

	#region Private Function
	/// <summary>
	/// With no stored handle the result is discarded. The handle is not cleared after the call, so
	/// a second response that comes before a new request invokes the same handle again.
	/// </summary>
	protected void DispatchResponse(ResponseResult result)
	{
		if (m_CurrentRequestHandle == null)
			return;

		m_CurrentRequestHandle.Invoke(result);
		result = null;
	}

	/// <summary>
	/// Any non-empty string from OSPlatform.CheckHack counts as a hack. The check is then called
	/// again to get the message, the loading object is released, and a popup bound to
	/// m_PopupResponseHandle is shown. Returning true tells the caller to skip dispatch.
	/// </summary>
	protected bool CheckHack()
	{
		if(OSPlatform.instance.CheckHack() != string.Empty)
		{
			string message = OSPlatform.instance.CheckHack();
			Loading.ReleaseObject ();
			PopUp.CreateByHandle(PopUp.eStyle.Done, m_PopupResponseHandle, "OK", string.Empty, "FindHack", message);
			return true;
		}

		return false;
	}
		
	/// <summary>
	/// Restarts the application only when the popup result's message equals "OK"; any other message
	/// leaves it running.
	/// </summary>
	private void PopupResponseHandle(ResponseResult result)
	{
		PopupResultData data = result.GetResultData<PopupResultData>();
		if (data.message == "OK")
		{
			OSPlatform.instance.RebootApplication ();
		}
	}
	#endregion
}
