/*
 * Shows the player's global ranking reward result. InitCoroutine checks PlayerDataBase's
 * reward-complete flag; while it is unset, it requests common data and then the ranking result.
 * The result step stores param1 as the current point total and sets the flag, so a later open
 * skips the requests. The popup then shows the reward data held in the common data. Either request
 * failing closes the popup and reports Done.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankingResultPopup : PopupBase
{	
	public UIGlobalRankResultMain m_MainUI;
	
	private static UIGlobalRankingResultPopup ms_Instance = null;
	public static UIGlobalRankingResultPopup Create( PopupStd.ResultHandle resultHandle )
	{
		ms_Instance = new UIGlobalRankingResultPopup();
		// Uses SetPopup without an explicit position, unlike the other ranking popups.
		GameObject obj = ms_Instance.SetPopup("UI/Prefabs/GlobalRankingResultPopup");
		ms_Instance = obj.GetComponent<UIGlobalRankingResultPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init();
															
		return ms_Instance;
	}
	
	private void Init()
	{
		StartCoroutine(InitCoroutine());
	}
	
	private IEnumerator ReqGlobalRankingCommon(ResponseResult stepResult)
	{
		Loading.Create("GlobalRankingCommon");
		
		NetQuery.GlobalRankingCommon query = new NetQuery.GlobalRankingCommon();	
		query.SetParam();
		
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		if(dispatcherResult.isSuccess != false)
		{
			NetRecive.GlobalRankingCommon packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingCommon>();
			GlobalRankingDataBase.instance.UpdateCommonData(packet);
			
			stepResult.InitSuccess();
		}
		else
		{
			stepResult.InitFail(string.Empty);
		}
		
		Loading.ReleaseObject();
	}
	
	
	
	private IEnumerator ReqGlobalRankingResult(ResponseResult stepResult)
	{
		Loading.Create("GlobalRankingResult");
		
		NetQuery.GlobalRankingResult query = new NetQuery.GlobalRankingResult();	
		query.SetParam();
		
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		if(dispatcherResult.isSuccess != false)
		{
			NetRecive.GlobalRankingResult packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingResult>();
			
			// The flag is set as soon as the result packet arrives, before the UI is drawn.
			_CompleteRewardByServer(packet);
			
			stepResult.InitSuccess();
		}
		else
		{
			stepResult.InitFail(string.Empty);
		}
		
		Loading.ReleaseObject();
	}

	
	
	private IEnumerator InitCoroutine()
	{
		// Read once at the start; a true value skips both requests and the drawing.
		bool isRewardCompleteFlag = PlayerDataBase.instance.isGlobalRankingRewardComplete;
		
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("isRewardCompleteFlag : " + isRewardCompleteFlag);
		
		
		if(isRewardCompleteFlag == false)
		{
			bool isFailed = false;
			
			ResponseResult stepResult = new ResponseResult();
			
			while(true)
			{
		
				// Common data is fetched first; the result step then writes param1 into that
				// common data, and a failure here skips the result step.
				yield return StartCoroutine( ReqGlobalRankingCommon(stepResult) );
				if(stepResult.isSuccess == false)
				{
					isFailed = true;
					break;
				}
				
				
				
				yield return StartCoroutine( ReqGlobalRankingResult(stepResult) );
				if(stepResult.isSuccess == false)
				{
					isFailed = true;
					break;
				}
				
				break;
			}
			
			
			if(isFailed)
			{
				// On either failure nothing is drawn and the reward flag stays unset.
				OnExitResult();
			}
			else
			{
				_UIUpdate();
			}
		}
	}
	
	
	
	protected void _UIUpdate()
	{
		m_MainUI.Init(GlobalRankingDataBase.instance.GetCommonData().m_RewardData, false); 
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
	
	private void OnExitResult()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("UIGlobalRankingResultPopup On Exit Button");
		
		// Reports Done before destroying the popup, the reverse of UIGlobalRankingPopup.OnExit.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
	
	
	
		private void _CompleteRewardByServer(NetRecive.GlobalRankingResult packet)
		{
			_UpdatePoint(packet);
			
			PlayerDataBase.instance.isGlobalRankingRewardComplete = true;
		}
	
		private void _UpdatePoint(NetRecive.GlobalRankingResult packet)
		{
			// Overwrites the cached point total with the result packet's param1.
			GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint = packet.param1;
		}
}
