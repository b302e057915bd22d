/*
 * Single-instance update notice popup that reports Done on exit and destroys itself.
 */
using UnityEngine;

public class UpdateNotifyPop : PopupBase 
{
    private static UpdateNotifyPop ms_Instance = null;

    /// <summary>
    /// Destroys any previous instance first, then keeps the component from the loaded prefab and
    /// stores the caller's handle for SendResult.
    /// </summary>
    public static UpdateNotifyPop Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        ms_Instance = new UpdateNotifyPop();
        GameObject BaseObj = ms_Instance.SetPopup("UI/Prefabs/UpdateNotifyPopup");
        ms_Instance = BaseObj.GetComponent<UpdateNotifyPop>();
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
}
