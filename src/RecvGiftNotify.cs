/*
 * Shows a gift-received notice. Create releases any earlier one, spawns the prefab, parents it
 * under the Popup-tagged object when there is one, and keeps its component with the result handle.
 * OnOK reports Done and destroys it.
 */
using UnityEngine;

public class RecvGiftNotify : PopupBase
{
    static RecvGiftNotify ms_Instance = null;

    public static RecvGiftNotify Create(PopupStd.ResultHandle resultHandle)
    {
        // 만약 이전 것이 남아 있다면 제거한다.
        ReleaseObject();

        // ms_Instance build
        GameObject gameObject = Instantiate(Resources.Load("UI/Prefabs/RecvGiftNotifyPop")) as GameObject;

        GameObject popup = GameObject.FindGameObjectWithTag("Popup");
        if (popup != null)
        {
            // Without a Popup-tagged object, the notice stays unparented at its instantiated
            // position.
            gameObject.transform.parent = popup.transform;
            gameObject.transform.localPosition = new Vector3(0, 0, -5f);
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
        }
        
        ms_Instance = gameObject.GetComponent<RecvGiftNotify>();
        ms_Instance.m_ResultHandle = resultHandle;

        return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    void OnOK()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
