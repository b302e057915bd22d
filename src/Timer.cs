using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour 
{
    protected static Timer mInst = null;

    /// <summary>
    /// It is created lazily on a persistent object, so one countdown runs across scene loads.
    /// </summary>
    public static Timer instance 
    {
        get
        {
            //GameObject를 생성하고 Component중 TimeController 가 존재하는지 검사하여 
            //있으면 넘기고 없으면 생성하여 넘김
            if (mInst == null)
            {
                GameObject Gobj = new GameObject("_Timer");
                DontDestroyOnLoad(Gobj);
                mInst = Gobj.AddComponent<Timer>();
            }
            return mInst;
        }
    }

    bool enableGenerateTireRemainRecovery = false;

    bool isTireRemainTimeCountDown = false;

    public IEnumerator StartGenerateTireRemainRecovery()
    {
        // The countdown stays off until CheckTire reports back, and the first check passes
        // isLobbyIn true so no tire is granted offline.
        enableGenerateTireRemainRecovery = true;
        isTireRemainTimeCountDown = false;

        yield return StartCoroutine(this.CheckTire(true));
    }

    public void StopTireRemainRecoveryTime()
    {
        enableGenerateTireRemainRecovery = false;
        isTireRemainTimeCountDown = false;
    }

    string lobbyScene = "Lobby";


    protected int tireCount
    {
        get { return PlayerDataBase.instance.tireCount; }
        set { PlayerDataBase.instance.tireCount = value; }
    }

    public float tireRemainTime
    {
        get { return PlayerDataBase.instance.tireRemainTime; }
        set { PlayerDataBase.instance.tireRemainTime = value; }
    }

	
	// Update is called once per frame
	void Update () {

        // The countdown only runs in the lobby scene, so time spent in other scenes is never
        // subtracted.
        if (Application.loadedLevelName != lobbyScene)
        {
            return;
        }

        if (enableGenerateTireRemainRecovery == true
            && isTireRemainTimeCountDown == true 
            && PlayerDataBase.instance.tireCount < PlayerDataBase.maxTireCount)
        {
            tireRemainTime -= Time.deltaTime;
            // It stops the countdown until the check answers, preloads a full recovery period, and
            // asks the server or the offline fallback for the new state.
            if (tireRemainTime <= 0)
            {
                isTireRemainTimeCountDown = false;

                tireRemainTime = Glocalization.instance.spec.tireRecoverySecondTime;

                ReqCheckTire();
            }
        }
	}

    /// <summary>
    /// 패드의 홈 버튼을 눌러 앱이 비활성화되었다가 다시 활성화되면 호출
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false// 앱이 다시 활성화됐다
            && isTireRemainTimeCountDown == true // 타임 카운팅을 하고 있으며
            && OfflineManager.instance.isOfflineMode == false) // 네트워크가 끊어지지 않았다
        {
            //타임 리필낸다
            tireRemainTime = 0;
        }
    }

    public void ReqCheckTire()
    {
        StartCoroutine(CheckTire(false));
    }
    /// <summary>
    /// 타이어 상태 체킹 및 갱신
    /// </summary>
    IEnumerator CheckTire(bool isLobbyIn)
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineTireSetting(isLobbyIn);
            yield break;
        }

        Loading.Create("CheckTire");

        var query = new NetQuery.CheckTire();
        query.Set();
        NetDispatcherResult netResult = new NetDispatcherResult();

        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        // 시스템 에러가 있었다면 로딩만 해제하고 종료
        if (netResult.isSystemError == true) 
		{
			Loading.ReleaseObject();
			yield break;
		}
        // 성공적으로 타이어 정보를 가져온 경우
        else if (netResult.isSuccess == true)
        {
            var packet = netResult.GetReciveData<NetRecive.CheckTire>();
            this.CheckTireCompleteServer(packet);
        }
        // 타이머 갱신시 준비 확인 안내 네트워크 끊김 팝업을 막기 위해 네트워크이슈만 확인후 오프라인 전환
        else if (netResult.errorCode == "disconnectNetwork")
        {            
            OfflineTireSetting(isLobbyIn);
        }
        // 혹시 모를 정보 에러의 경우 대처
        else if(netResult.isSystemError == false)
        {
            var packet = netResult.GetReciveData<NetRecive.CheckTire>();
            // Other failures still read a packet for the remaining time and restart the countdown.
            PlayerDataBase.instance.tireRemainTime = packet.tireRemainRecoveryTime;
            TireFullPushProc();

            //다시 타이머를 시작합니다.
            isTireRemainTimeCountDown = true;
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// 서버에서 받은 타이어 정보 처리
    /// CheckTire() > CheckTireCompleteServer()
    /// </summary>
    void CheckTireCompleteServer(NetRecive.CheckTire tire)
    {
        PlayerDataBase.instance.tireCount = tire.tireCount;
        PlayerDataBase.instance.tireRemainTime = tire.tireRemainRecoveryTime;

        TireFullPushProc();
    

        //다시 타이머를 시작합니다.
        isTireRemainTimeCountDown = true;
    }

    /// <summary>
    /// 오프라인 타이어 설정 함수
    /// </summary>
    void OfflineTireSetting(bool isLobbyIn)
    {
        // 로비 진입이 아닌경우에만 타이어 갯수가 올라간다
        if (isLobbyIn == false)
        {      
            if (PlayerDataBase.instance.tireCount < PlayerDataBase.maxTireCount)
                PlayerDataBase.instance.tireCount++;
        }

        //다시 타이머를 시작합니다.
        isTireRemainTimeCountDown = true;
    }

    /// <summary>
    /// 타이어를 모두 소진시에 푸쉬 주는 함수
    /// </summary>
    void TireFullPushProc()
    {
        string strMessage = Localization.instance.Get("Localpush_Tirefull");

        // The reminder assumes a cap of six tires and 600 seconds per tire, which are separate
        // from maxTireCount and the spec's recovery time.
        int TireMaxCount = 6;

        long millisec = 0;

        // 6개는 아닐때만
        if (instance.tireCount < TireMaxCount)
        {
            int alarmTireCnt = TireMaxCount - instance.tireCount;	
            float revTireRecoveryTime = PlayerDataBase.instance.tireRemainTime;

            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("SetLocalPush SetAlarm revTireRecoveryTime =" + revTireRecoveryTime);

            // Convert.ToInt32 rounds, so 12.5 seconds becomes 12 and 13.5 becomes 14.
            int tireAvailableTime = System.Convert.ToInt32(revTireRecoveryTime);

            if (alarmTireCnt > 0)
            {
                // Example: with 2 tires, 4 are missing, and 3*600 plus 120 seconds left gives
                // 1,920,000 ms; with 6 or more the reminder is sent with 0.
                millisec = ((alarmTireCnt - 1) * 600 + tireAvailableTime) * 1000;
            }

            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("SetLocalPush currentTireCnt :" + alarmTireCnt + " localTime :" + millisec + " tireRemainRecoveryTime :" + tireAvailableTime);
        }
        DraveLioervice.instance.SetLocalPush(1000, millisec, strMessage);
    }
}
