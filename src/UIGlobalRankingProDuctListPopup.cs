/*
 * Opens the product list popup, requests the global ranking product list from the server and hands
 * the received packet straight to m_MainUI, without storing it in GlobalRankingDataBase. A failed
 * request closes the popup and reports Done.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankingProDuctListPopup : PopupBase
{	
	public GlobalRankingProductList m_MainUI;
	
	private static UIGlobalRankingProDuctListPopup ms_Instance = null;
	public static UIGlobalRankingProDuctListPopup Create( PopupStd.ResultHandle resultHandle )
	{
		ms_Instance = new UIGlobalRankingProDuctListPopup();
		GameObject obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/GlobalRankingProductListPopup", new Vector3(0, 0, -400));
		ms_Instance = obj.GetComponent<UIGlobalRankingProDuctListPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init();
															
		return ms_Instance;
	}
	
	private void Init()
	{
		StartCoroutine(InitCoroutine());
	}
	
	private IEnumerator InitCoroutine()
	{
		Loading.Create("GlobalRankingProductList");
		
		NetQuery.GlobalRankingProductList query = new NetQuery.GlobalRankingProductList();	
		query.SetParam();
		
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		// The coroutine waits for the dispatch; the received data is read only when it succeeded.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		if(dispatcherResult.isSuccess != false)
		{
			NetRecive.GlobalRankingProductList packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingProductList>();
			
			_UIUpdate(packet);
			
			Loading.ReleaseObject();
		}
		else
		{
			// Loading is released before OnExitResult, so the indicator is gone before the popup
			// closes.
			Loading.ReleaseObject();
			OnExitResult();
		}
	}

	
	protected void _UIUpdate( NetRecive.GlobalRankingProductList reciveData )
	{
		m_MainUI.Init(reciveData);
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
	
	public void OnExitResult()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("UIGlobalRankingResultPopup On Exit Button");
		
		// Reports Done before destroying, so the handler runs while this popup still exists.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
