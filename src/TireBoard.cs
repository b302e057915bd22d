/*
 * Displays the player's tire count and recovery countdown from PlayerDataBase. Init draws the
 * count once and subscribes to Event_UpdateTireCount, and OnDestroy removes that subscription. A
 * coroutine started in Start refreshes the time label every second while the count is below
 * maxTireCount. The label is cleared once the count reaches that maximum.
 */
using UnityEngine;
using System.Collections;

public class TireBoard : MonoBehaviour {

    public UILabel timeLabel = null;

    public UILabel overTireCount = null;

    public GameObject eventTireGO = null;

    protected int m_LastUpdateTireCount;

    protected float m_LastUpdateTime = 0f;

	public void Init()
    {            
        //이벤트 데이터베이스에 현재 이벤트 타이어 보상중인 이벤트의 유무에 따라
        //타이어의 TIRE 글씨 이미지를 출력하는 루틴을 추가합니다.
        OnEventUpdateTireCount(PlayerDataBase.instance.tireCount);
        // Each Init call adds another subscription, while OnDestroy removes only one.
        PlayerDataBase.instance.Event_UpdateTireCount += OnEventUpdateTireCount;

        NGUITools.SetActive(eventTireGO, EventDataBase.instance.eventTireBonusDataBase.isEventActive);
    }

    void OnDestroy()
    {
        if (PlayerDataBase.exists)
            PlayerDataBase.instance.Event_UpdateTireCount -= OnEventUpdateTireCount;
    }

    void UpdateTireUI(bool force)
    {
        // When force is true, the label is rewritten only if the count changed. Single digits get
        // a padding space, so 7 shows "x 7" and 12 shows "x12".
        if (force && m_LastUpdateTireCount == PlayerDataBase.instance.tireCount)
            return;

        m_LastUpdateTireCount = PlayerDataBase.instance.tireCount;

        string szText = null;
        if (m_LastUpdateTireCount < 10)
        {
            szText = "x ";
        }
        else
        {
            szText = "x";
        }

        overTireCount.text = szText + m_LastUpdateTireCount;
    }

    void UpdateTimeUI(bool force)
    {
        if (force)
        {
            if (m_LastUpdateTime == PlayerDataBase.instance.tireRemainTime)
                return;

            if (PlayerDataBase.instance.tireRemainTime == 0f)
                return;
        }

        m_LastUpdateTime = PlayerDataBase.instance.tireRemainTime;

        // The remaining time is split by 60. For example, 125.7 gives 2, and the float remainder
        // 5.7 truncates to 5, so the label shows "2:05".
        int hour = (int)(m_LastUpdateTime / 60);
        int min = (int)(m_LastUpdateTime % 60);

        string strRmain = string.Format("{0}:{1:D2}", hour, min);

        timeLabel.text = strRmain;
    }

	// Use this for initialization
	void Start () 
    {
        Init(); 

        StartCoroutine(ProcessTimeUI());

	}

    IEnumerator ProcessTimeUI()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            if (PlayerDataBase.instance.tireCount < PlayerDataBase.maxTireCount)
            {
                UpdateTimeUI(false);
            }
        }
    }

    void OnEventUpdateTireCount(int TireCount)
    {
        UpdateTireUI(false);
		
		if(PlayerDataBase.instance.tireCount >= PlayerDataBase.maxTireCount)
        {
            timeLabel.text = string.Empty;
        }
    }

    void OnBuyTire()
    {
        //OHM 및 로그인 인증 처리에 대한 결과 오분류에 대한 처리
        if (OfflineManager.instance.isOfflineMode == true)
        {	
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        ShopTire.Create(this.gameObject);
    }
}
