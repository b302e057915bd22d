/*
 * Builds the final results screen once and settles boss progress with the server. ShowTotalResult
 * initialises only on its first call: it builds the score list, shows current gold and sends a
 * BossResult request. The reply opens the parts reward popup when allowed and copies each cleared
 * boss's time and completion into the local boss table. It also marks and announces any reward car
 * newly unlocked. The return buttons fade out, reset the player and load the Lobby scene on the
 * chosen tab.
 */
using UnityEngine;
using System.Collections;

public class TotalResult : MonoBehaviour {

    public TotalScoreList m_TotalScoreList;
    public UILabel m_HaveGold;
    public PartsRewardPop m_PartsRewardPop;
    public BossUnlockNoticePop m_BossUnlockNoticePop;
    

    /// <summary>
    /// Guards against building the score list and sending the request twice.
    /// </summary>
    bool m_FirstInit = true;
    
    public void ShowTotalResult()
    {
        if( m_FirstInit)
        {
            m_FirstInit = false;
            InitTotalResult();
        }
    }

    void InitTotalResult()
    {
        m_TotalScoreList.InitTotalScoreList();

        SetHaveGold();

        StartCoroutine(GameServer_BossResult());
    }

    void SetHaveGold()
    {
        m_HaveGold.text = PlayerDataBase.instance.Gold.ToString();
    }
    
    #region Return Menu ButtonEvent

    void OnReturnShop(GameObject sender)
    {
        ReturnLobby( sender, CRSystem.eLobbyTabPage.ShopPage );
    }

    void OnReturnRanking(GameObject sender)
    {
        ReturnLobby( sender, CRSystem.eLobbyTabPage.RankPage );
    }

    void OnReturnMyCarHouse(GameObject sender)
    {
        ReturnLobby(sender, CRSystem.eLobbyTabPage.MyCarHousePage);
    }

    protected void ReturnLobby( GameObject sender, CRSystem.eLobbyTabPage eLobbyTabPageType)
    {
        GameObject lyOverlap = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.Shot(lyOverlap, Color.black, 0.0f, 1.0f, 1.0f, false);

        Player.instance.Clear();
        CRSystem.GameInfo.m_eCurrentLobbyPage = eLobbyTabPageType;
        UIButton button = sender.GetComponent<UIButton>();
        if (button != null)
        {
            // Only when the sender carries a UIButton is time restored to normal speed and the
            // button disabled against a second press.
            Time.timeScale = 1.0f;
            button.isEnabled = false;
        }
        // 들고있는 라이벌 임시 카드를 폐기. (매칭을 while으로 돌리고 있어서 필요함.)
		if( DriverDataBase.inst.randomDriverdata.isHave == true && 
            DriverDataBase.inst.randomDriverdata.isAttached == true )
		{
			DriverDataBase.inst.randomDriverdata.Clear();
			int driverIndex = CRSystem.GameInfo.GetSelectedDriverIndex();
            Player.instance.m_myDriverIndex = driverIndex;
        }

		Application.LoadLevel("Lobby");
    }
    #endregion

    IEnumerator GameServer_BossResult()
    {
        // The display score is set before the request, so it is updated even when the server call
        // fails.
        Player.instance.m_DisplayScore = Player.instance.m_Score;

        Loading.Create("ResourceLoading");
        NetQuery.BossResult bossResult = new NetQuery.BossResult();

        bossResult.SetQuery();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(bossResult, netResult, true));
        // The loading overlay is released whether or not the request succeeded; on failure nothing
        // from the server is applied.
        Loading.ReleaseObject();

        if (netResult.isSuccess != true)
        {
            yield break;
        }
        NetRecive.BossResult bossResultData = netResult.GetReciveData<NetRecive.BossResult>();
    
        CompletedBossResult(bossResultData);
        
    }

    void CompletedBossResult(NetRecive.BossResult _bossResultData )
    {
        if (_bossResultData.isPossiblePartsReward == true)
        {
            m_PartsRewardPop.InitPartReward(_bossResultData);
        }

        // 더 잡은 보스를 등록. (잡은 보스는 재가치기 불가.)
        int bossCount = _bossResultData.completedbossCount;
        // Only bosses with an index below completedbossCount are updated.
        for (int i = 0; i < bossCount; i++)
        {
            BossData bossData = BossDataBase.instance.GetBossData(i);
            bossData.gotCount = _bossResultData.GetBossTime(i);

            // 아직 새차가 언락되지 않았고, 서버에서 해금된 보스인 경우.
            CarDynamicData unlockCarData = CarInfoManager.instance.GetCarDataByIndex(bossData.unlockRewardCar);
            // All three checks must pass, so the notice appears once per car. The local record
            // must not yet be complete, the server must report the boss complete, and the reward
            // car must not yet be marked. A boss named Alpha yields the key Alpha_RewardCar.
            if( bossData.isComplateMission == false &&  
                _bossResultData.IsCompleteBoss(i) == true &&
                unlockCarData.IsComplateMission == false)
            {
                unlockCarData.IsComplateMission = true;
                
                string carName = string.Format("{0}_RewardCar", bossData.name);
                m_BossUnlockNoticePop.UnlockNotice(carName);

            }

            // Set after the check, so the comparison above sees the state from before this reply.
            bossData.isComplateMission = _bossResultData.IsCompleteBoss(i);
        }

        if (_bossResultData.isRankUp == true)
        {
            // 등급업
        }
    }
}
