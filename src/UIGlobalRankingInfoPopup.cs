/*
 * Opens the global ranking info popup and shows a loading indicator while m_MainUI fills its
 * tables from GlobalRankingDataBase.instance; on exit it destroys the popup before reporting Done
 * to the result handler. It sends no request and draws whatever data is already cached.
 */
using UnityEngine;

public class UIGlobalRankingInfoPopup : PopupBase
{	
	public UIGlobalRankingInfoMain m_MainUI;
	
	private static UIGlobalRankingInfoPopup ms_Instance = null;
	public static UIGlobalRankingInfoPopup Create( PopupStd.ResultHandle resultHandle )
	{
		ms_Instance = new UIGlobalRankingInfoPopup();
		GameObject obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/UIGlobalRankInfoPopup", new Vector3(0, 0, -100));
		ms_Instance = obj.GetComponent<UIGlobalRankingInfoPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init();
															
		return ms_Instance;
	}
	
	private void Init()
	{
		// Init runs synchronously, so the loading indicator is created and released within the
		// same call.
		Loading.Create("InitUIGlobalRankingInfoPopup");
		
		_UIUpdate();
		
		Loading.ReleaseObject();
	}
	
	protected void _UIUpdate()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("GlobalRankingInfoPopup _UIUpdate()");
		
		m_MainUI.Init(GlobalRankingDataBase.instance);
	}
	
	public static void ReleaseObject()
	{
		if (null == ms_Instance)
			return;
		
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("ReleaseObject");
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	private void OnExitRankInfo()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("UIGlobalRankingInfoPopup On Exit Button");
		
		ReleaseObject();
		SendResult(PopupResult.eResultType.Done);
	}
	
}
