/*
 * Handles the buttons that leave the race for a lobby tab. Each handler goes through ReturnLobby,
 * which fades the Popup-tagged object to black and clears the player. It also discards a held and
 * attached random rival driver, loads the Lobby scene, and records the target tab and scene. The
 * car-room and shop handlers also add one ride to the trial car when a trial is pending. The shop
 * handler then replaces the trial car name with the selected car and clears the pending flag.
 */
using UnityEngine;



public class ReturnMenu : MonoBehaviour {

    void Start()
    {
	}
    
    #region Return Menu ButtonEvent
    public void OnReturnMyCarRoom(GameObject sender)
    {
        // The ride is counted after the lobby load is requested, and unlike the shop path the
        // trial flag and car name are not changed here.
        ReturnLobby(sender, CRSystem.eLobbyTabPage.MyCarHousePage);
		if( CRSystem.GameInfo.eTrialAfterOperation )
		{
			SetTrialData();
		}
    }

    public void OnReturnShop(GameObject sender)
    {
		if( CRSystem.GameInfo.eTrialAfterOperation )
		{
			SetTrialData();
			// SetTrialData has already counted the ride under the old trial name, and only then is
			// the name swapped for the selected car.
			CRSystem.GameInfo.m_TrialCarName = CRSystem.GameInfo.m_SelCarName;
			CRSystem.GameInfo.eTrialAfterOperation = false;
		}
		
        ReturnLobby(sender, CRSystem.eLobbyTabPage.ShopPage);
    }

    public void OnReturnReady(GameObject sender)
    {
        ReturnLobby(sender, CRSystem.eLobbyTabPage.RankPage);
    }
    #endregion

    protected void ReturnLobby(GameObject sender, CRSystem.eLobbyTabPage eLobbyTabPageType)
    {
        GameObject lyOverlap = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.Shot(lyOverlap,Color.black, 0.0f, 1.0f, 1.0f, false);

        Player.instance.Clear();
        CRSystem.GameInfo.m_eCurrentLobbyPage = eLobbyTabPageType;
        UIButton button = sender.GetComponent<UIButton>();
        if (button != null)
        {
            // Only when the sender carries a UIButton is Time.timeScale put back to 1 and the
            // button disabled against a second press.
            Time.timeScale = 1.0f;
            button.isEnabled = false;
        }
        // 들고있는 라이벌 임시 카드를 폐기. (매칭을 while으로 돌리고 있어서 필요함.)
        if (DriverDataBase.inst.randomDriverdata.isHave == true &&
            DriverDataBase.inst.randomDriverdata.isAttached == true)
        {
            DriverDataBase.inst.randomDriverdata.Clear();
            int driverIndex = CRSystem.GameInfo.GetSelectedDriverIndex();
            Player.instance.m_myDriverIndex = driverIndex;
        }
        
		Application.LoadLevel("Lobby");
	
	if(Glocalization.instance.spec.isDebugLog)
		Debug.Log ("OnReturnMyCarRoom out");
			
	CRSystem.GameInfo.m_eCurrentLobbyPage = eLobbyTabPageType;
	CRSystem.GameInfo.m_eCurrentScene = CRSystem.eScene.Lobby;
	CRSystem.GameInfo.m_eRequestLobbyPage = CRSystem.eLobbyTabPage.MaxCount;
    }

	void SetTrialData()
	{
		// An unknown name returns null and nothing is counted. Every entry whose carNo matches
		// gets one more ride, and the change persists because assigning a field of the foreach
		// variable only compiles for a class.
		CarDynamicData isItCar = CarInfoManager.instance.GetCarDataByName( CRSystem.GameInfo.m_TrialCarName );
		if( isItCar != null )
		{
			int curCarNum = isItCar.index;
			
			foreach( CRSystem.TrialData oneCarTrial in CRSystem.GameInfo.m_aTrialInfo )
			{
				if( oneCarTrial.carNo == curCarNum )
				{
					oneCarTrial.currentRideCnt = oneCarTrial.currentRideCnt +1;
				}
			}
		}
	}
}
