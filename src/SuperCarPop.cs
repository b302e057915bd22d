/*
 * Single-instance popup for the new super car notice that reports Done on exit or Ok on confirm
 * and then destroys itself.
 */
using UnityEngine;

public class SuperCarPop : PopupBase 
{


	private static  SuperCarPop ms_Instance = null;

	public static SuperCarPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		ms_Instance = new SuperCarPop();
        GameObject BaseObj = ms_Instance.SetPopup("UI/Prefabs/NewSuperCarPop");
		ms_Instance = BaseObj.GetComponent<SuperCarPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
			return;
        
        ms_Instance.DestroyObj(ms_Instance.gameObject);

		ms_Instance = null;
	}

	void OnExit()
	{
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}

    /// <summary>
    /// Sends Ok instead of Done, so the caller's handle can tell a confirm from a close.
    /// </summary>
    void OnOK()
    {
        SendResult(PopupResult.eResultType.Ok, null);
        ReleaseObject();
    }
}
