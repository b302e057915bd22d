/*
 * Queues game actions made without a connection and replays them later. SaveOfflineIB,
 * SaveOfflineST and SaveOfflineFF build a query; SaveOfflineData tags its body with the sync type,
 * encrypts it, and appends it to PlayerPrefs slots OfflineQueryData_0 to n-1, counted by
 * OfflineSaveCount. GetOfflineData turns a slot back into a query. GameServer_SyncDataTitle
 * replays every slot, retrying each until it succeeds. In the lobby, Update drives a timer that
 * starts GameServer_SyncDataLobby, which stops at the first failure and keeps the unsent slots. A
 * full lobby success then resends saved car and driver picks and refreshes user info.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using NetQuery;
using NetRecive;

public class OfflineManager : MonoBehaviour
{
	public delegate void EventHandle_ParamBool( bool value );
	/// <summary>
	/// Raised only from the isOfflineMode setter, and only when the stored flag actually changes.
	/// </summary>
	public event EventHandle_ParamBool EventHandle_OfflineState;

	public int offlineSyncKey
	{
		// Every read increments the key and persists it, so two reads give two different values;
		// read it once per use.
		get
		{
			_offlineSyncKey++;
			PlayerPrefs.SetInt( "OfflineSyncKeyCount", _offlineSyncKey );
			return _offlineSyncKey;
		}

		set
		{
			// The setter never lowers the persisted value; 1 is assumed when nothing is stored.
			// Example: with 5 stored, setting 3 keeps 5 in memory and writes nothing, while
			// setting 7 stores 7.
			int gameDataKey = PlayerPrefs.GetInt( "OfflineSyncKeyCount", 1 );
			if( value < gameDataKey ){
				_offlineSyncKey = gameDataKey;
			} else {
				_offlineSyncKey = value;
				PlayerPrefs.SetInt( "OfflineSyncKeyCount", _offlineSyncKey );
			}
		}
	}
	
	public enum eOfflineSyncType
	{
		OffLineIB = 0, // 아이템 구매
		OffLineST = 1, // 게임 시작
		OffLineFF = 2, // 게임 끝
	}

	/// <summary>
	/// In-memory copy of the persisted OfflineSyncKeyCount; the setter keeps it at or above the
	/// stored value.
	/// </summary>
	private int _offlineSyncKey = 0;	// 오프라인 동기화에 사용되는 고유값
	private bool _isOfflineMode = false;

	/// <summary>
	/// While true, Update returns before any lobby sync check.
	/// </summary>
	public bool stopCheckingSync = false;

	protected static OfflineManager ms_Instance = null;
	
	private string lobbyScene = "Lobby";
	/// <summary>
	/// Countdown in seconds before the next lobby sync attempt; InitSyncProcessData re-arms it
	/// after each run.
	/// </summary>
	private float readyBySyncCheckTime = 10f;	// 대기중인 오프라인 데이터를 체크하는 시간 설정
	/// <summary>
	/// Number of queued slots as last known; Update checks the timer only while this is above 0.
	/// </summary>
	private int syncDataCount = 0;
	/// <summary>
	/// Set before the lobby coroutine starts and cleared by InitSyncProcessData, so only one lobby
	/// sync runs at a time.
	/// </summary>
	private bool isSyncProcessing = false;	// 동기화 진행중인지
	
	/// <summary>
	/// Reports whether the singleton exists without creating it, unlike instance.
	/// </summary>
	public static bool isMakeInstance()
	{
		if( OfflineManager.ms_Instance == null ){
			return false;
		}
		return true;
	}
	
	public static OfflineManager instance
	{
		get
		{
			// On first access, creates a GameObject kept across scene loads and adds this
			// component to it.
			if( ms_Instance == null ){
				GameObject singleton = new GameObject("OfflineManager");
				DontDestroyOnLoad(singleton);
				ms_Instance = (OfflineManager)singleton.AddComponent<OfflineManager>();
			}
			return ms_Instance;
		}
	}
	
	public bool isOfflineMode
	{
		get
		{
			// Reports offline whenever Unity sees no reachability, whatever the stored flag says;
			// otherwise the stored flag decides.
			if( Application.internetReachability == NetworkReachability.NotReachable ){
				return true;
			} else {
				return _isOfflineMode;
			}
		}

		set
		{
			// Writing the current value is ignored, so listeners hear only real changes. Listeners
			// receive the stored flag, not the reachability-adjusted value the getter returns.
			if( value == _isOfflineMode )
				return;
			
			_isOfflineMode = value;
			if( EventHandle_OfflineState != null ){
				EventHandle_OfflineState.Invoke( value );
			}
		}
	}
	
	public bool isDisconnectNetWork
	{
		get
		{
			// Unlike isOfflineMode, this reflects reachability only and ignores the stored flag.
			if( Application.internetReachability == NetworkReachability.NotReachable ){
				return true;
			}
			
			return false;
		}
	}

	#region Monobehaviour
	void Awake()
	{
		// Restores the pending count after a restart, so Update resumes lobby sync for slots saved
		// in an earlier session.
		syncDataCount = PlayerPrefs.GetInt( "OfflineSaveCount", 0 );
	}

	void Update()
	{
		if( Application.loadedLevelName != lobbyScene || stopCheckingSync == true ){	// 너무 자주 checking 하면 타이틀에서 네트워크 처리 중 에러가 발생할 수 있음
			return;
		}

		// Sync also waits until CRSystem reports an authenticated user.
		if( CRSystem.instance.isAutenticationUser == false ){
			return;
		}

		if( syncDataCount > 0 ){
			CheckingSyncData();
		}
	}
	#endregion

	void CheckingSyncData()
	{
		// The countdown is frozen while a sync coroutine is running.
		if( isSyncProcessing == true ){
			return;
		}

		if( readyBySyncCheckTime > 0 ){
			readyBySyncCheckTime -= Time.deltaTime;
		}

		if( readyBySyncCheckTime <= 0 ){
			// If the timer has expired but the network is unreachable, nothing re-arms it, so this
			// check repeats every frame until reachability returns.
			if( Application.internetReachability != NetworkReachability.NotReachable ){
				isSyncProcessing = true;
				StartCoroutine( GameServer_SyncDataLobby() );
			}
		}
	}
	#region Offline Data 동기화
	/// <summary>
	/// Runs once during title loading. Offline log sync is started without waiting for it, and
	/// isInitOfflineData is set even when nothing is queued.
	/// </summary>
	public IEnumerator GameServer_SyncDataTitle()
	{
		AssetBundleManager.instance.TitleLoadingStr = Localization.instance.Get( "TitleLoadingText05" );
		StartCoroutine( Generic_HTTP_Log.SyncOfflineLog() );	// 오프라인 로그 동기화
		CRSystem.instance.isInitOfflineData = true;
		
		int count =  PlayerPrefs.GetInt( "OfflineSaveCount", 0 );
		if( count < 1 ){
			// With no queued slots it returns without touching offline mode or syncDataCount.
			yield break;
		} else {
			// 데이터 로딩
			for( int i = 0; i < count; ++i ){
				string syncDataName = "OfflineQueryData_" + i;
				string syncData = PlayerPrefs.GetString(syncDataName, string.Empty);

				// 성공할 때까지 무한으로 보낸다.
				while( true ){
					// The query is rebuilt from the stored string on every attempt. A null result,
					// from empty data or an unknown type, deletes the slot and moves on instead of
					// retrying.
					NetQueryData query = GetOfflineData( syncData );
					
					// 파싱 에러 데이터 무시
					if( query == null ){
						PlayerPrefs.DeleteKey( syncDataName );
						break;
					}

					NetDispatcherResult netResult = new NetDispatcherResult();
					yield return StartCoroutine( NetDispatcher.instance.DispatchSyncOffline( query, netResult ));
					
					if( netResult.isSuccess == true ){
						PlayerPrefs.DeleteKey( syncDataName );
						break;
					}
					
					yield return new WaitForSeconds( 2 ); // 실패하면 일단 2초 딜레이를 주고 다시 보낸다
				}
			}

			// User info is requested without waiting. The count and syncDataCount are then zeroed,
			// and clearing isOfflineMode fires EventHandle_OfflineState if the flag was set.
			StartCoroutine( RequestUsetInfo() );
			PlayerPrefs.SetInt( "OfflineSaveCount", 0 );
			syncDataCount = 0;
			isOfflineMode = false;
            CompleteBuyMent.Create(new Vector3(0f, 0f, -480f), new Color(0f, 0f, 0f, 0.5f), "SyncComplete");
		}
		
	}
	
	public System.Collections.IEnumerator GameServer_SyncDataLobby()
	{
		// Every exit path of this coroutine ends in InitSyncProcessData: false when there is no
		// network, nothing queued, or a failed send; true only after a full success.
		if( Application.internetReachability == NetworkReachability.NotReachable ){
			InitSyncProcessData( false );
			yield break;
		}
		
		Loading.Create( "Game Data Syncronize.." );
		// Log sync runs alongside and is not awaited, so its outcome does not affect this
		// coroutine.
		StartCoroutine( Generic_HTTP_Log.SyncOfflineLog() );	// 오프라인 로그 동기화

		int count =  PlayerPrefs.GetInt( "OfflineSaveCount", 0 );
		if( count < 1 ){
			InitSyncProcessData( false );
			yield break;
		} else {
			// 데이터 로딩
			bool isFailed = false;
			// newCount is the next slot to rewrite and never exceeds i, so a rewrite only
			// overwrites slots already read. Example: with count 3, slot 0 succeeds and slot 1
			// fails; slot 1's data moves to slot 0, slot 2's to slot 1, and the count becomes 2.
			int newCount = 0;

			for( int i = 0; i < count; ++i ){
				string syncDataName = "OfflineQueryData_" + i;
				string syncData = PlayerPrefs.GetString(syncDataName, string.Empty);

				if( isFailed == false ){
					NetQueryData query = GetOfflineData( syncData );
					
					// 파싱 에러 데이터 무시
					if( query == null ){
						PlayerPrefs.DeleteKey( syncDataName );
						continue;
					}

					NetDispatcherResult netResult = new NetDispatcherResult();
					yield return StartCoroutine( NetDispatcher.instance.DispatchSyncOffline( query, netResult ));
					
					if( netResult.isSuccess == true ){
						PlayerPrefs.DeleteKey( syncDataName );
					} else {
						// The failed entry keeps its place at the head of the queue so the next
						// run retries it first, preserving the original order.
						PlayerPrefs.SetString( "OfflineQueryData_" + newCount++, syncData );
						isFailed = true;
					}
				} else {
					// After a failure, the remaining slots are copied forward unsent, without
					// being parsed.
					PlayerPrefs.SetString( "OfflineQueryData_" + newCount++, syncData );
				}
			}
			
			Loading.ReleaseObject();
			
			// 싱크 데이터가 전부 성공하지 못했을 때는 세이브 포인터인 count를 수정하고 종료한다.
			if( isFailed == true ){
				// Stores the shortened queue length, and the 30-second retry is then scheduled.
				PlayerPrefs.SetInt( "OfflineSaveCount", newCount );
				syncDataCount = newCount;
				InitSyncProcessData( false );
				yield break;
			}

			// Reached only when every slot was sent. Car pick, driver pick and user info are
			// awaited in that order.
			yield return StartCoroutine( ReqSelectCar() );
			yield return StartCoroutine( RequestSelectCharacter() );
			
			yield return StartCoroutine( RequestUsetInfo() );
			
			// 이벤트 알파벳 다 모았는지
			if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent)){
				// Started without waiting, and only when the LetterEvent content is enabled.
				StartCoroutine(CheckReciveEventAlphabet());
			}
			

			PlayerPrefs.SetInt( "OfflineSaveCount", 0 );
			syncDataCount = 0;
			isOfflineMode = false;
            CompleteBuyMent.Create(new Vector3(0f, 0f, -480f), new Color(0f, 0f, 0f, 0.5f), "SyncComplete");
		}

		// Only the fully successful path reaches here.
		InitSyncProcessData( true );
	}
	#endregion
		
	/// <summary>
	/// Clears isSyncProcessing, which lets CheckingSyncData start another run once the re-armed
	/// timer runs out.
	/// </summary>
	void InitSyncProcessData( bool isSuccess )
	{
		if( isSuccess == true ){
			readyBySyncCheckTime = 10f;	// 성공하면 다시 10초 뒤에 체크
		} else {
			readyBySyncCheckTime = 30f;	// 실패하면 다시 30초 뒤에 체크
		}
		isSyncProcessing = false;
	}
	
	/// <summary>
	/// Expects the decrypted text "query_type", where type is the integer eOfflineSyncType; it
	/// splits at the last underscore, so query text that itself holds an underscore is kept
	/// whole.
	/// </summary>
	public NetQueryData GetOfflineData( string syncData )
	{
		// Null or empty input yields null; both sync loops treat null as bad data and delete the
		// slot.
		if( string.IsNullOrEmpty( syncData ) ){
			return null;
		}
		
		// Must use the same key and initial vector from HTTP.instance that SaveOfflineData used
		// for encryption.
		Aes aesAlg = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
		string decryptStr = aesAlg.Decrypt( syncData );

		// Example: decrypted text "x_2" gives queryString "x" and type OffLineFF, so an OfflineFF
		// is built from "x".
		int valueStart = decryptStr.LastIndexOf('_');
		eOfflineSyncType syncType = (eOfflineSyncType)int.Parse(decryptStr.Substring(valueStart+1));
		string queryString = decryptStr.Substring( 0 , valueStart );

		switch( syncType )
		{
		case eOfflineSyncType.OffLineIB:
			NetQuery.OfflineIB queryIB = new NetQuery.OfflineIB();
			queryIB.Build( queryString );
			return queryIB;
			
		case eOfflineSyncType.OffLineST:
			NetQuery.OfflineST queryST = new NetQuery.OfflineST();
			queryST.Build( queryString );
			return queryST;
			
		case eOfflineSyncType.OffLineFF:
			NetQuery.OfflineFF queryFF = new NetQuery.OfflineFF();
			queryFF.Build( queryString );
			return queryFF;
		}
		// A type number outside the three enum cases falls through to null.
		return null;
	}

	void SaveOfflineData( string queryData, eOfflineSyncType syncType )
	{
		// Example: with OfflineSaveCount 2, an item-buy body is saved as the encrypted "<body>_0"
		// in OfflineQueryData_2, and the count becomes 3.
		string saveValue = string.Format("{0}_{1}", queryData, (int)syncType);
		Aes aesAlg = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
		string cipherValue = aesAlg.Encrypt( saveValue );
		
		int offlineDataCount = PlayerPrefs.GetInt( "OfflineSaveCount", 0 );
		PlayerPrefs.SetString( "OfflineQueryData_" + offlineDataCount, cipherValue );
		PlayerPrefs.SetInt( "OfflineSaveCount", ++offlineDataCount );
		
		syncDataCount = offlineDataCount;
		// Setting offline mode fires EventHandle_OfflineState if the flag was off; the nonzero
		// syncDataCount lets Update start lobby checks.
		isOfflineMode = true;
	}
	
	public void SaveOfflineIB( int itemCode )
	{
		// The loader covers only the synchronous build and save; the query is stored, not sent.
		Loading.Create("SaveOfflineIB");
		
		NetQuery.OfflineIB queryIB = new NetQuery.OfflineIB();
		queryIB.Build( itemCode );
		SaveOfflineData( queryIB.data, eOfflineSyncType.OffLineIB );
		
		Loading.ReleaseObject();
	}
	
	public void SaveOfflineST( int gameMode )
	{
		Loading.Create("SaveOfflineST");
		
		NetQuery.OfflineST queryST = new NetQuery.OfflineST();
		queryST.Build( gameMode );
		SaveOfflineData( queryST.data, eOfflineSyncType.OffLineST );
		
		Loading.ReleaseObject();
	}
	
	/// <summary>
	/// Every argument is passed to OfflineFF.Build in the same order; GotMasterChallengeStar and
	/// stamp default to null and 0.
	/// </summary>
	public void SaveOfflineFF( string accountId
	                         , int nickNameChange
	                         , long addGold
	                         , long spendGold
	                         , long addGetChip
	                         , long spendGetChip
	                         , long addSlotChip
	                         , long spendSlotChip
	                         , long lotteryTicketCnt
	                         , long kartXp
	                         , long characterXp
	                         , long exRate
	                         , long truckXp
	                         , string challengeResult
	                         , string userBattleResult
	                         , int runDistance
	                         , int boostDistance
	                         , int missionAchieveItem
	                         , int raceTrophyCount
	                         , int starCount
	                         , int starCardQty
	                         , int lbUsed
	                         , int drift
	                         , int nearShikiri
	                         , int autoDriving
	                         , int carShakeReduceCount
	                         , bool MasterChallengeSucceed
	                         , int[] GotMasterChallengeStar = null
	                         , int stamp =0
	)
	{
		Loading.Create("SaveOfflineFF");
		
		NetQuery.OfflineFF queryFF = new NetQuery.OfflineFF();
		queryFF.Build( accountId, nickNameChange, addGold, spendGold, addGetChip, spendGetChip, addSlotChip, spendSlotChip,
		              lotteryTicketCnt, kartXp, characterXp, exRate, truckXp, challengeResult, userBattleResult, runDistance,
		              boostDistance, missionAchieveItem, raceTrophyCount, starCount, starCardQty, lbUsed, drift, nearShikiri, autoDriving, carShakeReduceCount , MasterChallengeSucceed ,GotMasterChallengeStar , stamp);
		SaveOfflineData( queryFF.data, eOfflineSyncType.OffLineFF );
		
		// With both picks removed, ReqSelectCar and RequestSelectCharacter skip until
		// SaveSelectCar or SaveSelectDriver stores a new pick.
		PlayerPrefs.DeleteKey( "GSPSelectCar" );
		PlayerPrefs.DeleteKey( "GSPSelectDriver" );
		
		Loading.ReleaseObject();
	}

	/// <summary>
	/// Only records the pick; ReqSelectCar sends it after a fully successful lobby sync.
	/// </summary>
	public void SaveSelectCar( int carNo )
	{	// 차량 선택 offline 동기화
		PlayerPrefs.SetInt("GSPSelectCar", carNo);
	}

	public void SaveSelectDriver( int driveNo )
	{	// 캐릭터 선택 offline 동기화
		PlayerPrefs.SetInt("GSPSelectDriver", driveNo);
	}
	
	/// <summary>
	/// 오프라인 모드에서 처리하면 안되는 팝업을 호출하고 로더를 끈다.
	/// </summary>
	public void OfflineFailedPop()
	{
		Loading.ReleaseObject();
        PopUp.Create(PopUp.eStyle.Done, null, "Coution", string.Empty, "OfflineCoutionPopup");
	}
	
	/// <summary>
	/// 네트워크 접속이 실패하면 로더를 끄고 접속이 끊겼다는 팝업을 호출한다.
	/// </summary>
	public void DisConnectPop()
	{
		Loading.ReleaseObject();
        PopUp.Create(PopUp.eStyle.Done, null, "Coution", string.Empty, "disconnectNetwork");

	}

	IEnumerator ReqSelectCar()
	{
		// 차량 선택 요청
		// 차량 선택 offline 동기화
		if( PlayerPrefs.HasKey("GSPSelectCar") == false ){
			// Does nothing when no car pick has been saved.
			yield break;
		}
		
		int carNo = PlayerPrefs.GetInt("GSPSelectCar", 0);
		// The stored number serves both as the CarInfoManager index and as Build's first argument;
		// carSeq comes from the car data looked up with it.
		CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex( carNo );
		
		NetQuery.SelectCar query = new NetQuery.SelectCar();
		query.Build( carNo, carData.carSeq );
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		// The result is not read here, so a failed send does not stop the steps that follow in the
		// lobby sync.
		yield return StartCoroutine( NetDispatcher.instance.DispatchSyncIgnore( query, netResult ) );
	}

	IEnumerator RequestSelectCharacter()
	{	// 캐릭터 선택 offline 동기화
		if( PlayerPrefs.HasKey("GSPSelectDriver")== false ){
			yield break;
		}
		// Like the car pick, the saved driver index is sent as is and its result is ignored.
		int driverIndex = PlayerPrefs.GetInt("GSPSelectDriver", 0);
		
		NetQuery.SelectDriver query = new NetQuery.SelectDriver();
		query.Build( driverIndex );
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSyncIgnore( query, netResult ) );
	}

	IEnumerator RequestUsetInfo()
	{	// 차량,캐릭터 선택에 사용되는 회원정보 요청
		
		NetQuery.UserInfo query = new NetQuery.UserInfo();
		query.Build();
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		// The true argument is passed the same way by CheckReciveEventAlphabet; the outcome is
		// checked below.
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) ); // 오프라인 연동 후 돌아오는 서버 시간에 따라 이벤트를 활성화
		
		// 결과 체크
		if( netResult.isSuccess == true ) {
			// On success, the refreshed user info goes to CRSystem's offline-data handler.
			NetRecive.UserInfo recivePacket = netResult.GetReciveData<NetRecive.UserInfo>();
			// 갱신된 회원 정보를 보존한다.
			CRSystem.instance.RequestUseInfo_OnProcessOfflineData( recivePacket, true );
				
			// 게임 센터 등급이 오른거면 갱신
			if( CRSystem.isGameCenterLogin == true && recivePacket.NewGameCenterRating > 0 ){
				// Sent only for a Game Center login whose NewGameCenterRating is above 0; the
				// value sent is GameCenterRating.
				GameCenterManager.instance.SendGameCenterAcive( recivePacket.GameCenterRating );
			}
		}
		
		// The breadcrumb is logged whether or not the request succeeded.
		CrittercismManager.instance.SetBreadcrumb(name, "RequestUsetInfo result =", netResult.isSuccess.ToString());
	}

	IEnumerator CheckReciveEventAlphabet()
	{
		// Builds a comma-separated list of 1-based positions of set flags. Example: flags set at
		// indexes 0 and 2 give "1,3". Runs only if the list has entries or RecvAlphabetEventNum is
		// above 0.
		string gatheringAlphabetString = string.Empty;
		if(0 < CRSystem.instance.myAccountDynamicData.RecvAlphabetEventList.Count || 0 < CRSystem.instance.myAccountDynamicData.RecvAlphabetEventNum)
		{
			// 1~26 갱신중인지
			for(int i=0; i<CRSystem.instance.myAccountDynamicData.RecvAlphabetEventList_MaxSize; ++i)
			{
				if(CRSystem.instance.myAccountDynamicData.RecvAlphabetEventList[i]) {
					if(gatheringAlphabetString.Length <= 0) {
						gatheringAlphabetString = (i+1).ToString();
					} else {
						gatheringAlphabetString = gatheringAlphabetString+","+(i+1).ToString();
					}

				}
			}

			// The completed count is sent with the list in a single ObtainLetter request.
			int complet = CRSystem.instance.myAccountDynamicData.RecvAlphabetEventNum;

			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			NetQuery.ObtainLetter achievementListQuery = new NetQuery.ObtainLetter();
			achievementListQuery.Build( gatheringAlphabetString, complet);
			yield return StartCoroutine( NetDispatcher.instance.DispatchSync( achievementListQuery, dispatcherResult, true) );

			// Reset after the dispatch without checking its result.
			CRSystem.instance.myAccountDynamicData.RecvAlphabetEventNum = 0;
		}
	}
}
