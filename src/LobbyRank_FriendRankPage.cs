/*
 * Friend ranking tab page of the lobby. It builds the ranking list, switches between drive, boss
 * and total rankings, opens event popups and counts down to the ranking reset. OnInitialize sets
 * up the event buttons and the list and marks the first activation. OnActive then either rebuilds
 * the list from stored data or requests it from the server, optionally after fetching in-game
 * friend info first. The rank type lives in CRSystem and is mirrored by the tab checkboxes through
 * _UpdateTabButtonUI. While the page is active, Update refreshes the countdown label about once a
 * second from the reset time stored with the last rank list.
 */
using System.Collections;
using UnityEngine;

public class LobbyRank_FriendRankPage : NNTabDialogPage
{
	public FriendRankScrollList	friendRankScrollList;


	//-------------------------------------------------------------2014.11.29 추가
	public UILabel endTime;
	/// <summary>
	/// Set by OnActive and cleared by OnDeactive; it gates the countdown in Update.
	/// </summary>
	private bool  isEndTime = false;
	public UIGrid menuGrid;
	public UICheckbox[] tabBtn;

	public bool	isFirstActive = false; 	// 최초 활성화  친구 랭킹을 요청했는지 안했지 기억하는 변수

	public GameObject m_AttendEventButton;
	public GameObject m_GatheringAlphabetButton;	// 글자모으기
	public GameObject m_EquipItemButton;//파츠 잠금
	public GameObject m_DailyWheelButton;	// 일일 룰렛
	public GameObject m_XmasWheelButton;	// 겨울 이벤트 포인트 획득

	/// <summary>
	/// The values double as indices into tabBtn, so tabBtn must hold the drive, hurdle and total
	/// buttons in that order.
	/// </summary>
	public enum eTabBtn
	{
		DriveMode = 0,		// 드라이빙모드
		HurdleMode,			// 훼방모드
		Total,
		MaxCount,
	}

	/// <summary>
	/// Seconds until the next countdown refresh, restarting from 1.
	/// </summary>
	private float timer = 1.0f;

	protected PopupStd.ResultHandle m_PopupResultHandle;

	public override void OnInitialize()
	{
		base.OnInitialize();

		// Found by a scene-wide name search, which replaces any inspector value. The global rank
		// page finds the same label the same way.
		endTime = GameObject.Find("EndTimerGroup").GetComponentInChildren<UILabel>();

		if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent))
		{
			NNUtil.SetActive(m_AttendEventButton, true);
		}
		else
		{
			NNUtil.SetActive(m_AttendEventButton, false);
		}

		if( CRSystem.instance.isGatheringAlphabet == true)
		{
			NGUITools.SetActive(m_GatheringAlphabetButton, true);
		}
		else
		{
			NGUITools.SetActive(m_GatheringAlphabetButton, false);
		}

		if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.DailyWheel))
		{
			NGUITools.SetActive(m_DailyWheelButton, true);
		}
		else
		{
			NGUITools.SetActive(m_DailyWheelButton, false);
		}

		if( ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LotteryPointEvent) )
		{
			NGUITools.SetActive(m_XmasWheelButton, true);
		}
		else
		{
			NGUITools.SetActive(m_XmasWheelButton, false);
		}

		if (Glocalization.instance.spec.isEquipItem)
		{
			NGUITools.SetActive(m_EquipItemButton, true);
		}
		else
		{
			NGUITools.SetActive(m_EquipItemButton, false);
		}


		friendRankScrollList.InitRank();
		// Leaving this true makes the next OnActive ask the server instead of reusing stored data.
		isFirstActive = true;
		m_PopupResultHandle = new PopupStd.ResultHandle(PopupResultHandle);
	}

	//OnActive
	public override void OnActive ()
	{
		base.OnActive ();
		if ( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("LobbyRank_FriendRankPage OnActive");
		}

		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Weekend");

		_UpdateTabButtonUI();
				
		// Offline, the list is only rebuilt from stored data. isDoingCreateRank prevents a second
		// build while one is running.
		if ( OfflineManager.instance.isOfflineMode == true )
		{
			if ( friendRankScrollList.isDoingCreateRank == false )
			{
				friendRankScrollList.CreateRank();
			}
		}
		else
		{
			// 두번째 부터는 갱신하지 않는다... Lobby 스크립트에서 갱신해야되는 상황이 올때 메시지를 보내 갱신시킨다.
			if ( isFirstActive == false && CRSystem.instance.IsFriendRanking == false )
			{
				if ( friendRankScrollList.isDoingCreateRank == false )
				{
					friendRankScrollList.CreateRank();				
				}
			}
			else
			{
				RequestRankList();
			}
		}



		// The first countdown refresh comes when the timer runs out, within a second.
		isEndTime = true;
	}

	void RequestRankList()
	{
		// When CRSystem's flag asks for in-game friend info, that request runs first and chains
		// into ReciveRankList.
		if( CRSystem.instance.m_bGameServer_InGameFriendInfo == true)
		{
			StartCoroutine( GameServer_InGameFriendInfo() );
		}
		else
		{
			StartCoroutine( ReciveRankList() );
		}
	}

	IEnumerator ReciveRankList()
	{
		if(OfflineManager.instance.isOfflineMode == true)
		{
			yield break;
		}

		Loading.Create("GameServer_GetRankList");

		NetQuery.RankList query = new NetQuery.RankList();
		
		query.Init();
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		// On success the ranking and reset time are stored and isFirstActive is cleared. On
		// failure the list is built from whatever is stored and isFirstActive keeps its value, so
		// the next activation asks again. IsFriendRanking is cleared either way.
		if(netResult.isSuccess)
		{
			NetRecive.RankList packet = netResult.GetReciveData<NetRecive.RankList>();
			CRSystem.instance.SetFriendRanking(packet);
			CRSystem.instance.m_strFriendRanking_ResetTime = packet.resetTime;
			friendRankScrollList.CreateRank();
			isFirstActive = false;
		}
		else
		{
			friendRankScrollList.CreateRank();
		}
		CRSystem.instance.IsFriendRanking = false; // 완료 

		Loading.ReleaseObject();
	}	

	// 인게임친구정보 요청
	IEnumerator GameServer_InGameFriendInfo()
	{
		NetQuery.GameFriendList query = new NetQuery.GameFriendList();		
		query.Init();		
		NetDispatcherResult netResult = new NetDispatcherResult();
		
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		// The flag is cleared only on success. On failure the list is built from stored data
		// without a rank list request, and the flag stays set for the next try.
		if(netResult.isSuccess)
		{			
			CRSystem.instance.m_bGameServer_InGameFriendInfo = false;
			NetRecive.GameFriendList packet = netResult.GetReciveData<NetRecive.GameFriendList>();
			CRSystem.instance.SetGameServer_GameFriendInfo(packet);
			StartCoroutine( ReciveRankList() );
		}
		else
		{
			friendRankScrollList.CreateRank();
		}
	}

	public override void OnDeactive ()
	{
		base.OnDeactive ();
		// Stops the countdown; timer keeps whatever time it had left.
		isEndTime = false;
	}



	// 누적랭킹버튼에 대한 콜백입니다.
	void OnAllScoreRankType( bool bCheck )
	{

		// bCheck is false when a checkbox is unchecked. Only a check changes rankType and
		// rebuilds, but the tabs are resynced either way.
		if ( bCheck == true )
		{
			CRSystem.instance.rankType = CRSystem.eRankType.Total;
			friendRankScrollList.CreateRank();
		}

		_UpdateTabButtonUI();
	}

	void OnEquipmentPage()
	{
		GameEventSystem.instance.RequestChangeLobbyMainTab( CRSystem.eLobbyTabPage.EquipmentPage );
	}

	// 드라이빙 랭킹버튼에 대한 콜백입니다.
	void OnDriveScoreRankType( bool bCheck )
	{

		if ( bCheck == true )
		{
			CRSystem.instance.rankType = CRSystem.eRankType.Drive;			
			friendRankScrollList.CreateRank();
		}

		_UpdateTabButtonUI();
	}

	// 보스랭킹버튼에 대한 콜백입니다.
	void OnBossScoreRankType( bool bCheck )
	{
		if ( bCheck == true )
		{
			CRSystem.instance.rankType = CRSystem.eRankType.Boss;			
			friendRankScrollList.CreateRank();
		}
		
		_UpdateTabButtonUI();
	}

	void OnLobbyTutorial()
	{
		Tutorial_Page_Lobby.Create( m_PopupResultHandle );
	}

	// 탭 버튼을 갱신
	void _UpdateTabButtonUI()
	{
		// MaxCount is only a placeholder that every branch replaces. Drive maps to 0, Boss to 1,
		// and any other rank type to Total, 2.
		eTabBtn eBtnVal = eTabBtn.MaxCount;
		if ( CRSystem.instance.rankType == CRSystem.eRankType.Drive )
		{
			eBtnVal = eTabBtn.DriveMode;
		}
		else if ( CRSystem.instance.rankType == CRSystem.eRankType.Boss )
		{
			eBtnVal = eTabBtn.HurdleMode;
		}
		else
		{
			eBtnVal = eTabBtn.Total;
		}
		
		// Only the first three checkboxes are touched. The event receiver is detached while
		// isChecked is set and restored afterwards, so this change is not reported to the receiver
		// and does not re-enter the rank type callbacks.
		for (int i = 0; i < 3; i++)
		{
			GameObject tmp = tabBtn[i].eventReceiver;
			tabBtn[i].eventReceiver = null;
			
			if ((int)eBtnVal == i)
			{
				tabBtn[i].isChecked = true;	
			}
			else
			{
				tabBtn[i].isChecked = false;
			}
			
			tabBtn[i].eventReceiver = tmp;
		}
		
	}

	// 스코어만으로 받는 타이어 이벤트에 대한 버튼 처리
	void OnSendTireEventScore()
	{
		SendTireEvent.Create(null);
	}

	// 차차포인트 이벤트
	void OnChaChaAwardsEvent()
	{
		ChaChaAwardsPop.Create(m_PopupResultHandle);
	}

	// 글자 모으기 이벤트
	void OnGatheringAlphabet()
	{
		if (OfflineManager.instance.isOfflineMode == true)
		{
			OfflineManager.instance.OfflineFailedPop();
		}
		else
		{
			GatheringAlphabetEventPopup.Create(m_PopupResultHandle);
		}
	}

	// 일일 룰렛 팝업 띄우기
	void OnDailyWheelPop()
	{
		if (OfflineManager.instance.isOfflineMode == true)
		{
			PopUp.Create(PopUp.eStyle.Done, this.gameObject, "0", "0", "OfflineCoutionPopup", new object[0]);
		}
		else
		{
			DailyWheelEventPopup.Create(m_PopupResultHandle);
		}	
	}

	// 크리스마스 룰렛 팝업 띄우기
	void OnXmasWheelPop()
	{
		if (OfflineManager.instance.isOfflineMode == true)
		{
			PopUp.Create(PopUp.eStyle.Done, this.gameObject, "0", "0", "OfflineCoutionPopup", new object[0]);
		}
		else
		{
			XmasDailyWheelEventPopup.Create(m_PopupResultHandle);
		}
	}

	// 조각교환
	private void OnBuyTrophy()
	{
		if(OfflineManager.instance.isOfflineMode == true)
		{
			OfflineManager.instance.OfflineFailedPop();
		}
		else
		{	
			// The trophy shop opens at z -150.
			Vector3 position = new Vector3(0,0,-150);
			ShopTrophy.Create( position, HTTP.instance.accountSeq );
		}
	}

	// 출석 이벤트 팝업 띄우기
	private void OnAttendEvent()
	{
		SevenDayAttendEventPop.CreateAttendEventPop(m_PopupResultHandle, false);
	}

	private void OnGameCenter()
	{
		// nothing!
	}
	
	private void PopupResultHandle(PopupResult Result)
	{
	}

	protected override void Update()
	{
		base.Update();

		if(isEndTime == true)
		{
			// Frame times are subtracted until the timer reaches zero. It is then reset to a full
			// second, so refreshes come about once per second.
			timer -= Time.deltaTime;
			
			if(timer <= 0)
			{
				timer = 1.0f;
				SetEndTimer();
			}
		}
	}

	private void SetEndTimer()
	{
		// A missing reset time leaves the label unchanged. Otherwise the time is parsed as
		// yyyyMMddHHmm and compared with the local clock.
		string endTimeStr = CRSystem.instance.m_strFriendRanking_ResetTime;
		if(string.IsNullOrEmpty(endTimeStr))
			return;

		System.DateTime nowLocalTime = System.DateTime.Now;
		System.DateTime endDateTime = System.DateTime.ParseExact(endTimeStr, "yyyyMMddHHmm", null);

		System.TimeSpan t = endDateTime - nowLocalTime;
		
		// Each part is clamped at 0, because a reset time already passed gives negative parts.
		int leftDay    		 = (t.Days >= 0) ? t.Days : 0;
		int leftHour  		 = (t.Hours >= 0) ? t.Hours : 0;
		int leftMin    		 = (t.Minutes >= 0) ? t.Minutes : 0;
		int leftSec    		 = (t.Seconds >= 0) ? t.Seconds : 0;
		
		string leftHourStr   = leftHour.ToString();
		string leftMinStr    = leftMin.ToString();
		string leftSecStr    = leftSec.ToString();
		
		// Hours, minutes and seconds are padded to two digits; for example, 3 hours 5 minutes 9
		// seconds becomes 03, 05 and 09.
		if(leftHour < 10)
			leftHourStr = "0" + leftHourStr;

		if(leftMin < 10)
			leftMinStr = "0" + leftMinStr;
		
		if(leftSec < 10)
			leftSecStr = "0" + leftSecStr;

		string msg = string.Empty;
		msg = string.Format(Localization.instance.Get("ResetRank"), leftDay, leftHourStr, leftMinStr, leftSecStr); // {0}:{1}:{2}:{3} 남았습니다

		// With one or more days left, only the day count is shown through ResetRank_Day. Under a
		// day, for example 0 days and 3:05:09, ResetRank_Time gets 03, 05 and 09.
		if(leftDay > 0)
		{
			msg = string.Format(Localization.instance.Get("ResetRank_Day"), leftDay);
		}
		else
		{
			msg = string.Format(Localization.instance.Get("ResetRank_Time"), leftHourStr, leftMinStr, leftSecStr);
		}

		endTime.text = msg;
	}
}
