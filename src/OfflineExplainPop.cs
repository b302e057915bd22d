/*
 * Opens and closes one offline explanation popup: Create destroys any open one before loading the
 * prefab, and OnQuit or ReleaseObject destroys it and clears the static reference.
 */
using UnityEngine;

public class OfflineExplainPop : PopupBase
{
	protected static OfflineExplainPop ms_Instance = null;
	public static OfflineExplainPop Create()
	{
		ReleaseObject();
		
		ms_Instance = new OfflineExplainPop();
		GameObject go = ms_Instance.SetPopup("UI/Prefabs/OfflineExplainPop");
		
		ms_Instance = go.GetComponent<OfflineExplainPop>();
		
		return ms_Instance;
	}
	
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	private void OnQuit()
	{
		ReleaseObject();
	}
}
//////////////////////////////////////////////////////////////////////////////////
//	EOF
//////////////////////////////////////////////////////////////////////////////////
