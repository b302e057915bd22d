/*
 * Shows one popup at a time through a static reference, gives it the caller's result handler, and
 * on exit destroys it before reporting Done.
 */
using UnityEngine;

public class ExItemDescPop : PopupBase
{
	public static ExItemDescPop ms_Instance = null;

	public static ExItemDescPop Create(PopupStd.ResultHandle resultHandle)
    {
        ms_Instance = new ExItemDescPop();
		GameObject go = ms_Instance.SetPopupWithPosition("UI/Prefabs/ExItemDescPopup", new Vector3(-50f, 0f, -5f));
		// Swaps the loader instance for the component on the spawned prefab.
		ms_Instance = go.GetComponent<ExItemDescPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if(ms_Instance == null) return;

		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}

	public void OnExit()
	{
		ReleaseObject();
		SendResult(PopupResult.eResultType.Done, null);
	}
}
