/*
 * Shows the global ranking popup, refreshing the cached ranking data first when needed.
 * InitCoroutine requests class info and, for players in a ranking group, common data and the group
 * list, one after another. Each Req coroutine stores its packet in GlobalRankingDataBase and marks
 * a shared ResponseResult. The first failed step closes the popup with Done; success stamps the
 * update time and draws m_MainUI.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankingPopup : PopupBase
{
	public UIGlobalRankingMain m_MainUI;
	
	public static UIGlobalRankingPopup ms_Instance = null;
	
	public static UIGlobalRankingPopup Create( PopupStd.ResultHandle resultHandle, bool updateForce )
	{
		ms_Instance = new UIGlobalRankingPopup();
		
		GameObject obj;
		obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/GlobalRankingPopup", new Vector3(40, -20, -5));
		
		ms_Instance = obj.GetComponent<UIGlobalRankingPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init(updateForce);
															
		return ms_Instance;
	}
	
	private void Init( bool updateForce )
	{
		StartCoroutine(InitCoroutine(updateForce));
	}
	
	private IEnumerator ReqGlobalRankingInfo(ResponseResult stepResult)
	{
		Loading.Create("ReqGlobalRankingInfo");
		
		NetQuery.GlobalRankingInfo query = new NetQuery.GlobalRankingInfo();	
		query.SetParam();
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		// Loading is released after either outcome, once the branch has marked stepResult.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		if(dispatcherResult.isSuccess != false)
		{
			NetRecive.GlobalRankingInfo packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingInfo>();
			GlobalRankingDataBase.instance.UpdateClassData(packet);
			
			// The caller reads stepResult.isSuccess after this coroutine finishes, so each Req
			// marks it on both paths.
			stepResult.InitSuccess();
		}
		else
		{
			stepResult.InitFail(string.Empty);
		}
		
		Loading.ReleaseObject();
	}
	
	private IEnumerator ReqGlobalRankingCommon(ResponseResult stepResult)
	{
		Loading.Create("ReqGlobalRankingCommon");
		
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
	
	private IEnumerator ReqGlobalRankingList(ResponseResult stepResult)
	{
		Loading.Create("GlobalRankingList");
		
		NetQuery.GlobalRankingList query = new NetQuery.GlobalRankingList();	
		query.SetParam();
		
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		if(dispatcherResult.isSuccess != false)
		{
			NetRecive.GlobalRankingList packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingList>();
			GlobalRankingDataBase.instance.UpdateGroupData(packet);
			
			stepResult.InitSuccess();
		}
		else
		{
			stepResult.InitFail(string.Empty);
		}
		
		Loading.ReleaseObject();
	}
	
	
	/// <summary>
	/// Nothing is requested when the cache is fresh and updateForce is false; the cached data
	/// is then drawn as it is.
	/// </summary>
	private IEnumerator InitCoroutine(bool updateForce)
	{
		if (GlobalRankingDataBase.instance.isDBUpdateTime ||  updateForce)
		{
			bool isFailed = false;
			
			// One ResponseResult is reused by all steps; each Req overwrites it before the check
			// that follows.
			ResponseResult stepResult = new ResponseResult();
			
			//////////////////////////////////////////////////////////////////////////////////////////////////////
			// GlobalRankingInfo
			
			bool isUpdateGroupList = PlayerDataBase.instance.isExistGlobalRankingGroup;
			// The loop body runs once; break only leaves the sequence at the first failed step, so
			// a failed Common request skips both the List request and the update-time stamp.
			while(true)
			{
				yield return StartCoroutine( ReqGlobalRankingInfo(stepResult) );
				if(stepResult.isSuccess == false)
				{
					isFailed = true;
					break;
				}
				
				// Players without a ranking group get only class info; common data and the group
				// list are fetched only when the flag, read once above, is set.
				if(isUpdateGroupList != false)
				{
					yield return StartCoroutine( ReqGlobalRankingCommon(stepResult) );
					if(stepResult.isSuccess == false)
					{
						isFailed = true;
						break;
					}
					
					yield return StartCoroutine( ReqGlobalRankingList(stepResult) );
					if(stepResult.isSuccess == false)
					{
						isFailed = true;
						break;
					}
				}
				
				break;
			}
			
			if(isFailed)
			{
				// OnExit destroys the popup and reports Done; nothing is drawn.
				OnExit();
			}
			else
			{
				// Set only after every requested step succeeded, so a failed refresh leaves
				// m_LastDBUpdateTime unchanged.
				GlobalRankingDataBase.instance.m_LastDBUpdateTime = System.DateTime.Now;	// 리스트 DB 업데이트한 시간 갱신
				
				_UIUpdate();
			}
		}
		else
		{
			_UIUpdate();
		}
	}
	
	protected void _UIUpdate()
	{
		m_MainUI.Init(GlobalRankingDataBase.instance, PlayerDataBase.instance.isExistGlobalRankingGroup);
	}
	
	public static void ReleaseObject()
	{
		if (null == ms_Instance)
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	/// <summary>
	/// Clears ms_Instance before reporting Done to the handler.
	/// </summary>
	public void OnExit()
	{
		ReleaseObject();
		SendResult(PopupResult.eResultType.Done);
	}
}
