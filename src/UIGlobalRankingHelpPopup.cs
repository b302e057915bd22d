/*
 * Opens the global ranking help popup from its prefab, slightly above centre, and keeps it in the
 * static ms_Instance; on exit it destroys the popup before reporting Done to the stored result
 * handler.
 */
using UnityEngine;

public class UIGlobalRankingHelpPopup : PopupBase
{	
	private static UIGlobalRankingHelpPopup ms_Instance = null;
	public static UIGlobalRankingHelpPopup Create( PopupStd.ResultHandle resultHandle )
	{
		ms_Instance = new UIGlobalRankingHelpPopup();
		GameObject obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/UIGlobalRankHelpPopup", new Vector3(0, 20, -100));
		ms_Instance = obj.GetComponent<UIGlobalRankingHelpPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init();
															
		return ms_Instance;
	}
	
	private void Init()
	{
		_UIUpdate();
	}
	
	protected void _UIUpdate()
	{
	}
	
	public static void ReleaseObject()
	{
		if (null == ms_Instance)
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	private void OnExitRankInfo()
	{
		ReleaseObject();
		SendResult(PopupResult.eResultType.Done);
	}
}
