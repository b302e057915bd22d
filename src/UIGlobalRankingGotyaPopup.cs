/*
 * Shows the global ranking roulette popup. Create spawns the prefab, stores the result handler and
 * starts a coroutine that loads gotya data from the server into GlobalRankingDataBase before
 * m_GotyaMain builds its resources. InitGotyaResultCoroutine is public and is started separately
 * to fetch a roulette result, store the returned point total and hand the packet to m_GotyaMain.
 * Either request failing closes the popup and reports Done to the handler. The static ms_Instance
 * tracks the open popup so that ReleaseObject can destroy it.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankingGotyaPopup : PopupBase
{
	public GlobalRankingGotyaMain m_GotyaMain;
	
	public static UIGlobalRankingGotyaPopup ms_Instance = null;
	public static UIGlobalRankingGotyaPopup Create( PopupStd.ResultHandle resultHandle )
	{
		// The instance made with new only serves to call SetPopupWithPosition; ms_Instance is then
		// replaced by the component on the spawned object, which is the one that receives the
		// handler and Init.
		ms_Instance = new UIGlobalRankingGotyaPopup();
		GameObject obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/GlobalRankingGotyaPopup", new Vector3(0, 0, -100));
		ms_Instance = obj.GetComponent<UIGlobalRankingGotyaPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init();
															
		return ms_Instance;
	}
	
	private void Init()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("??????????????????????????????????UIGlobalRankingGotyaPopup");
		
		StartCoroutine(InitGotyaMainCoroutine());
	}
	
	private IEnumerator InitGotyaMainCoroutine()
	{
		Loading.Create("Loading GlobalRanking Gotya");
		
		NetQuery.GlobalRankingGotyaInfo query = new NetQuery.GlobalRankingGotyaInfo();	
		query.SetParam();
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		// The coroutine waits here until the dispatch finishes, and only then reads
		// dispatcherResult.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		if(dispatcherResult.isSuccess != false)
		{
			NetRecive.GlobalRankingGotyaInfo packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingGotyaInfo>();
			
			GlobalRankingDataBase.instance.UpdateGotyaData(packet);
			_UIUpdateRouletteResource();
			
			Loading.ReleaseObject();
		}
		else
		{
			Loading.ReleaseObject();
			OnExitGotya();
		}
	}
	
	public IEnumerator InitGotyaResultCoroutine()
	{
		Loading.Create("Loading GlobalRanking Gotya");
		
		NetQuery.GlobalRankingRouletteResult query = new NetQuery.GlobalRankingRouletteResult();	
		query.SetParam(1, SocialPlatformDataBase.instance.userData.gameServerUserID);
		
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		if(dispatcherResult.isSuccess != false)
		{
			NetRecive.GlobalRankingRouletteResult packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingRouletteResult>();
			// Stores the point total before the result UI is built from the same packet.
			_CompleteRewardByServer(packet);
			
			_UIUpdateRouletteResult(packet);
			
			Loading.ReleaseObject();
		}
		else
		{
			Loading.ReleaseObject();
			OnExitGotya();
		}
	}
	
	protected void _UIUpdateRouletteResource()
	{
		m_GotyaMain.InitResource();
	}
	
	protected void _UIUpdateRouletteResult(NetRecive.GlobalRankingRouletteResult packet)
	{
		m_GotyaMain.InitResult(packet);
	}
	
	public static void ReleaseObject()
	{
		// Returns at once when no popup is open, so a second call does nothing.
		if (null == ms_Instance)
			return;
		
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("ReleaseObject");
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	private void OnExitGotya()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("UIGlobalRankingGotyaPopup On Exit Button");
		
		ReleaseObject();
		SendResult(PopupResult.eResultType.Done);
	}
	
	private void _CompleteRewardByServer(NetRecive.GlobalRankingRouletteResult packet)
	{
		_SendLog(packet);
		
		// Overwrites the cached point total with the packet's param5.
		GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint = packet.param5;
	}
	
	private void _SendLog(NetRecive.GlobalRankingRouletteResult packet)
	{
	}
}
