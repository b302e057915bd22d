/*
 * Global ranking tab page of the lobby. On activation it loads ranking data from the server in
 * three steps, hands it to UIGlobalRankingMain and keeps a reset countdown label running. The
 * server steps run only on the first activation and only while PlayerDataBase's m_bUpdateGroupList
 * is set. Later activations just reactivate the common panel. m_IsDoingInit keeps a second
 * InitCoroutine from starting while one is still running.
 */
using System.Collections;
using UnityEngine;

public class LobbyRank_GlobalRankPage : NNTabDialogPage
{
	public UIGlobalRankingMain m_MainUI;
	
	/// <summary>
	/// Set true once _UIUpdate has built the main UI.
	/// </summary>
	public bool isOn = false;
	public bool isFirstActive = false; // 최초 활성화  친구 랭킹을 요청했는지 안했지 기억하는 변수
	private bool m_IsDoingInit = false;

	public UILabel endTime;
		
    public override void OnInitialize()
    {
        base.OnInitialize();
        isFirstActive = true;		
		endTime = GameObject.Find("EndTimerGroup").GetComponentInChildren<UILabel>();
    }	
	
	//OnActive
	public override void OnActive ()
	{
		base.OnActive ();		
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("GlobalRanking_Title");
		if(m_IsDoingInit == false)
		{
			StartCoroutine(InitCoroutine());
		}
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
	}
	
	/// <summary>
	/// Reports its outcome through the ResponseResult passed in rather than a return value. Loading
	/// is created and released around the request on both outcomes.
	/// </summary>
	private IEnumerator ReqGlobalRankingCommon(ResponseResult stepResult)
	{
		Loading.Create("GlobalRankingCommon");
		NetQuery.GlobalRankingCommon query = new NetQuery.GlobalRankingCommon();
		query.Init();
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();		
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true ));

		if ( dispatcherResult.isSuccess == true )
		{
			NetRecive.GlobalRankingCommon packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingCommon>();
			GlobalRankingDataBase.instance.UpdateCommonData(packet);
			stepResult.InitSuccess(null);
		}
		else
		{
			// 별도의 에러 처리 없이 중단
			stepResult.InitFail(string.Empty, null);
		}
		Loading.ReleaseObject();
	}

	/// <summary>
	/// Follows the same pattern as ReqGlobalRankingCommon, but stores group data.
	/// </summary>
	private IEnumerator ReqGlobalRankingList(ResponseResult stepResult)
	{
		Loading.Create("GlobalRankingList");
		NetQuery.GlobalRankingList query = new NetQuery.GlobalRankingList();
		query.Init();
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();		
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true ));
		if ( dispatcherResult.isSuccess == true )
		{
			NetRecive.GlobalRankingList packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingList>();
			GlobalRankingDataBase.instance.UpdateGroupData(packet);
			stepResult.InitSuccess(null);
		}
		else
		{
			// 별도의 에러 처리 없이 중단
			stepResult.InitFail(string.Empty, null);
		}
		Loading.ReleaseObject();
	}

	private IEnumerator InitCoroutine()
	{
		m_IsDoingInit = true;
		bool isUpdateGroupList = PlayerDataBase.instance.m_bUpdateGroupList;
		if ( isFirstActive == true && isUpdateGroupList == true)
		{
			ResponseResult stepResult = new ResponseResult();
			// The loop runs once and serves as a block to break out of: any failed step skips the
			// steps after it. The result of the last step is not checked.
			while(true)
			{								
				// [0] the class table, which the standing's class and position bar read
				NetQuery.GlobalRankingInfo infoQuery = new NetQuery.GlobalRankingInfo();
				infoQuery.SetParam();
				NetDispatcherResult infoResult = new NetDispatcherResult();
				yield return StartCoroutine(NetDispatcher.instance.DispatchSync(infoQuery, infoResult, true));
				if (infoResult.isSuccess == false)
				{
					break;
				}
				GlobalRankingDataBase.instance.UpdateClassData(infoResult.GetReciveData<NetRecive.GlobalRankingInfo>());
				// [1]
				yield return StartCoroutine( ReqGlobalRankingCommon( stepResult ) );
				if( stepResult.isSuccess == false)
				{
					break;
				}
				// [2]
				yield return StartCoroutine( ReqGlobalRankingList( stepResult ) );
				
				break;
			}			
		}

		// The full UI build happens on the first activation even if a server step failed. Later
		// activations only reactivate the common panel.
		if( isFirstActive == true)
		{
			_UIUpdate();
		}
		else
		{
			m_MainUI.m_RankCommon.OnActive();
		}

		// Cleared whatever the server results were, so later activations never repeat the server
		// steps.
		isFirstActive = false;
		StartCoroutine(TimerUpdater());

		m_IsDoingInit = false;
	}

	protected void _UIUpdate()
	{
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("_UIUpdate in");
		}

		isOn = true;
		m_MainUI.Init(GlobalRankingDataBase.instance, PlayerDataBase.instance.m_bUpdateGroupList);


		if ( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("_UIUpdate out");
		}
	}

	protected override void Update()
	{
		base.Update();
	}

	private IEnumerator TimerUpdater()
	{			
		while(true)
		{
			yield return new WaitForSeconds(1);
			SetEndTimer();
		}
	}

	private void SetEndTimer()
	{
		// The reset time is parsed as yyyyMMddHHmm against the local clock. Each part is clamped
		// at 0, and hours, minutes and seconds are padded to two digits; for example, 1 day and
		// 2:07:30 is passed as 1, 02, 07 and 30 to GlobalRanking_resetTimer.
		System.DateTime nowLocalTime = System.DateTime.Now;

		System.DateTime endDateTime = System.DateTime.ParseExact(PlayerDataBase.instance.m_strGlobalRanking_ResetTime, "yyyyMMddHHmm", null);
		System.TimeSpan t = endDateTime - nowLocalTime;
		
		int leftDay    		 = Mathf.Max(t.Days, 0);
		int leftHour  		 = Mathf.Max(t.Hours, 0);
		int leftMin    		 = Mathf.Max(t.Minutes, 0);
		int leftSec    		 = Mathf.Max(t.Seconds, 0);

		string leftHourStr   = leftHour.ToString();
		string leftMinStr    = leftMin.ToString();
		string leftSecStr    = leftSec.ToString();
		
		if(leftHour < 10)
			leftHourStr = "0" + leftHourStr;

		if(leftMin < 10)
			leftMinStr = "0" + leftMinStr;
		
		if(leftSec < 10)
			leftSecStr = "0" + leftSecStr;

		string msg = string.Format(Localization.instance.Get("GlobalRanking_resetTimer"), leftDay, leftHourStr, leftMinStr, leftSecStr);

		endTime.text = msg;
	}
	
}
