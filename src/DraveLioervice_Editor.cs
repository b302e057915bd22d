/*
 * Runs the bridge without a native plugin. Its overrides either log their arguments, show
 * placeholder popups, or build a success result locally and feed it back through the response
 * path.
 */
using UnityEngine;

public class DraveLioervice_Editor : DraveLioervice
{
	#region Setting Method
	/// <summary>
	/// Builds a Cancel result and dispatches it straight to the currently stored handle, bypassing
	/// CheckHack.
	/// </summary>
	public override void ShowExitPopup()
	{ 
		ResponseResult result = new ResponseResult();

		TelnoTro.ShowExitPopup data = new TelnoTro.ShowExitPopup();
		data.popupResult = TelnoTro.ShowExitPopup.ePopupResult.Cancel;

		result.InitSuccess(data);
		DispatchResponse(result);
	}
	
	public override void SetLocalPush(int pushType, long time, string pushMsg)
	{ 
		if(Glocalization.instance.spec.isDebugLog) 
		{
			Debug.Log("SetLocalPush pushType :" + pushType + " time :" + time + " pushMsg :" + pushMsg);
		}
	}
	
	/// <summary>
	/// After base stores the handle, success is reported through the shared instance's
	/// ConnectGameCenter_Response. That path runs CheckHack and then reaches the handle stored on
	/// that instance.
	/// </summary>
	public override void ConnectGameCenter(ResponseHandle.Handle handle)
	{ 
		base.ConnectGameCenter(handle);
	
		ResponseResult result = new ResponseResult();
		result.InitSuccess(null);
		DraveLioervice.instance.ConnectGameCenter_Response(result);
	}
	
	/// <summary>
	/// Base is not called, so the stored handle is not cleared here and nothing is forwarded.
	/// </summary>
	public override void InitDraveLioDK()
	{ 
		if(Glocalization.instance.spec.isDebugLog) 
		{
			Debug.Log("InitDraveLioDK Init");
		}
	}	
	
	public override void ShowArchBoard()
	{ 
		PopUp.Create(PopUp.eStyle.Done, (GameObject)null, "ShowArchBoard", string.Empty, "ShowArchBoard");
	}

	public override void ShowLoaderBoard()
	{ 
		PopUp.Create(PopUp.eStyle.Done, (GameObject)null, "ShowLoaderBoard", string.Empty, "ShowLoaderBoard");
	}
	
	public override void SystemInfo(ResponseHandle.Handle handle)
	{ 
		base.SystemInfo(handle);
		
		// A fixed timezone is written before the success response, so handlers that read
		// systemData find a value.
		SocialPlatformDataBase.instance.systemData.timezone = "Asia/Seoul";
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess(null);
		DraveLioervice.instance.SystemInfo_Response(result);
	}

	public override void GrowMobile_Action(string placement, string quantity)
	{
		if(Glocalization.instance.spec.isDebugLog) 
		{
			Debug.Log("GrowMobile_Purchase placement =" + placement);
		}

		if(Glocalization.instance.spec.isDebugLog) 
		{
			Debug.Log("GrowMobile_Purchase quantity =" + quantity);
		}
	}

	public override void GrowMobile_Purchase(string currency, string amount)
	{
		if(Glocalization.instance.spec.isDebugLog) 
		{
			Debug.Log("GrowMobile_Purchase currency =" + currency);
		}

		if(Glocalization.instance.spec.isDebugLog) 
		{
			Debug.Log("GrowMobile_Purchase amount =" + amount);
		}
	}
	#endregion
}
