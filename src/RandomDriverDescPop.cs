/*
 * Spawns the random driver description popup from its prefab at 60 percent scale and keeps it in a
 * static slot. On exit it destroys the popup and reports Done to the handler given at creation.
 */
using UnityEngine;

public class RandomDriverDescPop : PopupBase
{
    public static RandomDriverDescPop ms_Instance = null;

    public static RandomDriverDescPop Create(PopupStd.ResultHandle resultHandle)
    {
        ms_Instance = new RandomDriverDescPop();

        GameObject popup = ms_Instance.SetPopup("UI/Prefabs/RandomdriverDescPopup", new Vector3(-50f, 0f, -5f), new Vector3(0.6f, 0.6f, 1f));
        // Replaces the temporary instance with the component on the spawned popup.
        ms_Instance = popup.GetComponent<RandomDriverDescPop>();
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

    public void OnExit()
    {
        ReleaseObject();

        SendResult(PopupResult.eResultType.Done);
    }

}
