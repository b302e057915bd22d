/*
 * Drives one achievement row. Init fills the icon, colors, title, description, progress, reward
 * icon and state objects from an AchievementData and keeps that data. For mission type "004" it
 * also shows a countdown to endDatetime, which Update refreshes each second through SetEndTimer
 * while UnExceptedMissionGO is active; once the end passes, the row switches to its failed look.
 * The reward and retry buttons send network queries in coroutines, update player totals and
 * achievement state from the reply, then have the list UI rebuild the current tab. itemcnt stores
 * a count in two IntCrypto values and resets it to zero when they disagree.
 */
using UnityEngine;
using System;
using System.Text;

using System.Collections;
using System.Collections.Generic;


public class AchievementScrollUnit : MonoBehaviour
{
    public AchievementListUI    achievementlistUI	= null;
	public AchievementPopup		achievementPopup	= null;
	
    public GameObject 			FailGO				= null;
    public GameObject 			CompleteGO			= null;
    public GameObject 			RewardGO			= null;

	public GameObject			UnExceptedMissionGO	= null;
	
	public UISprite				missionIcon			= null;
	public UISprite				missionTypeBG		= null;
	public UISprite				progressBG			= null;
	public UISprite				unexceptedTimeBG	= null;

	public UISprite				rewardIcon 			= null;
	public UISprite				missionCompleteIcon = null;
    public UILabel              txt_MissionTitle    = null;
    public UILabel              txt_MissionContents = null;
    public UILabel              txt_MissionProgress = null;

    public UILabel              reward_qty_label    = null;

	public UILabel				endTimeLabel		= null;

    public UIButton             GetRewardButton     = null;
	
	public UIButton				RetryButton			= null;
	public UILabel				Retry_Label			= null;
	
    private AchievementData m_achievementdata;
    public UISprite[] m_MoneyRewardSprite       = null;
    public UISprite[] m_ShopItemRewardSprite    = null;

	/// <summary>
	/// True while a countdown is running. SetUnexceptedMission sets it when the mission has not
	/// failed, and Update checks it.
	/// </summary>
	private bool				isEndTime			= false;
	/// <summary>
	/// Seconds until Update next calls SetEndTimer. It is reset to 1 after each call, so the label
	/// refreshes about once a second.
	/// </summary>
	private float 				timer 				= 1.0f;
	
	/// <summary>
	/// Mission id taken from Init and sent with the reward and retry queries.
	/// </summary>
	private int					_serverindex		= 0;
	public int SID
	{
		get { return _serverindex; }
		set { _serverindex = value; }
	}
	
    /// <summary>
    /// Written with the same value as _itemcnt on every set; the getter compares the two.
    /// </summary>
    private IntCrypto _itemcntVerify = new IntCrypto(0);
    private IntCrypto _itemcnt = new IntCrypto(0);
    
    public int itemcnt
    {
	    get
	    {
		    // If the two stored values no longer match, the setter resets the count to zero before
		    // it is read.
		    if (_itemcnt.Get() != _itemcntVerify.Get())
		    {
			    itemcnt = 0;
		    }
		    return _itemcnt.Get();
		}
		set 
		{
			_itemcnt.Set(value);
			
			// The verify copy is also given the current tick count plus a value from
			// CustomRandom.Range(0, 1000), so this argument differs between sets.
			long ticks = DateTime.Now.Ticks;
			int r = CustomRandom.Range(0, 1000);
			ticks += r;
		    _itemcntVerify.Set(value, ticks);
		}
	}
	
    /// <summary>
    /// Hides every state object before the first Init.
    /// </summary>
    public void Awake()
    {
		InitAchieveStateUI();
    }
	
	void InitAchieveStateUI()
	{
        NNUtil.SetActive(FailGO, false);
		NNUtil.SetActive(CompleteGO, false);
		NNUtil.SetActive(RewardGO, false);
		NNUtil.SetActive(UnExceptedMissionGO, false);
	}

    public void Init(AchievementData data)
    {
		// The same row can be initialized again, so state objects left from the last Init are
		// cleared first.
		InitAchieveStateUI();
		this.SID = data.id;
		m_achievementdata = data;
        
        Color fontColor = Color.white;
        Color titleColor = Color.white;
        Color titleEffectColor = Color.black;
        
        StringBuilder sb = new StringBuilder();
        // The icon name is this prefix plus the mission type, so type "004" gives
        // "mission_icon_004".
        sb.Append("mission_icon_");
        sb.Append(data.missionType);
        missionIcon.spriteName = sb.ToString();

		// Chooses the bar and box sprites and the text colors by mission type. Any other type
		// keeps white text, a black title outline and whatever sprites were already set.
		switch( m_achievementdata.missionType)
		{
			case "001":
			case "002":
			case "003":
				missionTypeBG.spriteName = "img_achv_bar_blue";
				fontColor = new Color(0.19f, 0.95f, 1f);
				titleColor = new Color(1f, 0.94f, 0f);
				titleEffectColor = Color.black;
				
				progressBG.spriteName = "img_achv_box_blue";
			
				NNUtil.SetActive(FailGO, false);
				break;
			case "004":
				missionTypeBG.spriteName = "img_achv_bar_sky";
				fontColor = new Color(0.95f, 1f, 0.25f);
				titleColor = new Color(0f, 0.94f, 1f);
				titleEffectColor = new Color(0.09f, 0.1f, 0.2f);
				
				progressBG.spriteName = "img_achv_box_sky";
				
				// The retry cost label uses the same format key as the reward quantity.
				Retry_Label.text = string.Format(Localization.instance.Get("mission_reward_qty"), data.retryGoodQty);
				
				// A finished mission shows no countdown. Otherwise the end time decides between
				// the failed look and a running timer.
				if(m_achievementdata.IsCompleteMission == false)
				{
					DateTime curGMT = DateTime.UtcNow;
					DateTime endtime = GOStatic.ConvertUtcToDateTime(m_achievementdata.endDatetime);
					TimeSpan gaptime = endtime - curGMT;
					// Compare is positive only when the current time is past the end time.
					int bFail = DateTime.Compare(curGMT, endtime);
					if(bFail > 0)
					{
						SetUnexceptedMission(true);
					}
					else
					{
						SetUnexceptedMission(false);
					}
					SetRemainTime(gaptime);
				}
				
				break;
			case "005":
				missionTypeBG.spriteName = "img_achv_bar_blue";
				fontColor = new Color(0.19f, 0.95f, 1f);
				titleColor = new Color(1f, 0.94f, 0f);
				titleEffectColor = new Color(0.09f, 0.1f, 0.2f);
				progressBG.spriteName = "img_achv_box_blue";
								
				NNUtil.SetActive(FailGO, false);
				break;
			case "006":
				missionTypeBG.spriteName = "img_achv_bar_blue";
				fontColor = new Color(0.19f, 0.95f, 1f);
				titleColor = new Color(1f, 0.94f, 0f);
				titleEffectColor = new Color(0.09f, 0.1f, 0.2f);
				progressBG.spriteName = "img_achv_box_blue";
				
				NNUtil.SetActive(FailGO, false);
				break;
		}

		// Setting Length to zero reuses the builder for the next key.
		sb.Length = 0;
        sb.Append("Name_");
		sb.Append(data.cdnNo.ToString());
		// With a level, " ({0})" is added to the localized name, the result goes through
		// Localization again, and the level fills the placeholder. Without a level, the plain
		// localized name is used.
		if( data.missionLV != 0)
		{
			string t = string.Format(Localization.instance.Get(sb.ToString()));
			sb.Length = 0;
			sb.Append(t);
			sb.Append(" ({0})");
			txt_MissionTitle.text = string.Format(Localization.instance.Get(sb.ToString()), data.missionLV);
		}
		else
		{
			txt_MissionTitle.text = string.Format(Localization.instance.Get(sb.ToString()));
		}
		
		txt_MissionTitle.color = titleColor;
		txt_MissionTitle.effectColor = titleEffectColor;
		
		sb.Length = 0;
        sb.Append("Explain_");
        sb.Append(data.cdnNo.ToString());
        // The description key is Explain_ plus cdnNo, with the target value formatted in.
        txt_MissionContents.text = string.Format(Localization.instance.Get(sb.ToString()), data.target_val);
				
		NNUtil.SetActive(txt_MissionProgress.gameObject, true);
       	
		// The current and target values fill the mission_result format. A completed mission hides
		// this label again further down.
		txt_MissionProgress.text = string.Format( Localization.instance.Get("mission_result"), data.cur_val, data.target_val );
		txt_MissionProgress.color = fontColor;

        reward_qty_label.text = string.Format(Localization.instance.Get("mission_reward_qty"), data.reward_qty);

        UISprite sp = null;
        // Only the sprite name and half the scale of the looked-up reward sprite are copied onto
        // rewardIcon.
        sp = GetItemSprite(data.reward_type, data.reward_itemNo);
        rewardIcon.spriteName = sp.spriteName;
        rewardIcon.transform.localScale = sp.transform.localScale;
        rewardIcon.transform.localScale *= 0.5f;
        
        Vector3 itemPos = rewardIcon.transform.localPosition;
        Vector2 rewardQtyRelativeSize = reward_qty_label.relativeSize;
        int rewardQtyFontSize = reward_qty_label.font.size;
        // Places the icon left of the quantity label, whose width is relative size times font
        // size. For example, label x 100, relative width 2 and font size 20 give width 40; with a
        // halved icon scale of 30, the icon x is 100 - 20 - 15 - 4 = 61.
        float width = rewardQtyRelativeSize.x * rewardQtyFontSize;
        itemPos.x = reward_qty_label.transform.localPosition.x - (width/2) - rewardIcon.transform.localScale.x/2 - 4;
        rewardIcon.transform.localPosition = itemPos;
        
        // A completed mission shows the complete icon and reward object and hides the progress
        // label. CompleteGO follows whether the reward was already collected.
        NNUtil.SetActive(missionCompleteIcon.gameObject, data.IsCompleteMission);
		NNUtil.SetActive(txt_MissionProgress.gameObject, !data.IsCompleteMission);
        NNUtil.SetActive(RewardGO, data.IsCompleteMission);
        NNUtil.SetActive(CompleteGO, data.IsGetedReward);
    }
    
    /// <summary>
    /// In offline mode this only shows the offline popup. Otherwise it opens a loading overlay and
    /// disables the button until SendGetReward gets its reply.
    /// </summary>
    void OnGetReward()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        Loading.Create("SendGetReward");
        StartCoroutine(SendGetReward(this.SID));
        GetRewardButton.enabled = false;
    }
    
    private IEnumerator SendGetReward(int id)
    {
        NetQuery.AchievementList_Reward query = new NetQuery.AchievementList_Reward();
        query.SetMissionNo(id);

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        // Waits for the server reply, which the dispatcher writes into dispatcherResult.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

        // Enabled again for both success and failure.
        GetRewardButton.enabled = true;
        
        if (dispatcherResult.isSuccess == true)
        {
            NetRecive.AchievementList_Reward recivePacket = dispatcherResult.GetReciveData<NetRecive.AchievementList_Reward>();
            
            // Marks the reward as taken locally, then shows a popup listing the single reward from
            // the reply.
            AchievementManager.UpdateGetRewarded(id);

            List<RewardData> rewardlist = new List<RewardData>();
            RewardData rewarddata = new RewardData();
            rewarddata.reward_type = recivePacket.availableRewardType;
            rewarddata.reward_itemNo = recivePacket.availableRewardTypeItemNo;
            rewarddata.reward_qty = recivePacket.availableRewardQty;
            rewardlist.Add(rewarddata);

            // A value of -1 in an accumulated total leaves the stored player value unchanged.
            if (recivePacket.accumTrophy != -1)
            {
                PlayerDataBase.instance.trophy = recivePacket.accumTrophy;
            }
            if (recivePacket.accumRubyClanCoin != -1)
            {
                PlayerDataBase.instance.rubyClanCoin = recivePacket.accumRubyClanCoin;
            }
            if (recivePacket.accumGold != -1)
            {
                PlayerDataBase.instance.gold = recivePacket.accumGold;
            }
            AchievementRewardsPopup.Create(false, rewardlist.ToArray(), achievementPopup.GetResultHandle());
			
			bool updatemission = false;
			// New missions of the unexcepted type are built and handed to the popup. Any other
			// type only sets the flag that reloads the list.
			if (recivePacket.newMissionQty > 0) 
			{
				AchievementData unexceptedmission = null;
				for (int i = 0; i < recivePacket.newMissionQty; ++i)
				{
					if(recivePacket.newMissionType(i).Equals(AchievementManager.GetMissionType(AchievementManager.eMissionType.eUnexcepted)))
					{
						unexceptedmission = new AchievementData();
	                    unexceptedmission.cdnNo = recivePacket.newMissionCdnNo(i);
	                    unexceptedmission.missionType = recivePacket.newMissionType(i);
	                    unexceptedmission.missionNo = recivePacket.newMissionMissionNo(i);
	                    unexceptedmission.missionLV = recivePacket.newMissionMissionLV(i);
						unexceptedmission.target_val = recivePacket.newMissionIntermediateVal(i);
	                    unexceptedmission.endDatetime = recivePacket.expireDatetime(i).ToString();
	                    achievementPopup.SetUnexceptedMissionData(unexceptedmission);
					}
					else
					{
						updatemission = true;
					}
				}
				
				if( updatemission )
				{
					// Maps the popup's current tab to a mission type; a tab not listed requests
					// eAll. The coroutine waits for the list reload before continuing.
					AchievementManager.eMissionType ecurrmission = AchievementManager.eMissionType.eAll;
					switch (AchievementPopup.CurTabState)
					{
						case AchievementPopup.AchievementTab.eEvent:
							ecurrmission = AchievementManager.eMissionType.eEvent;
							break;
						case AchievementPopup.AchievementTab.eDaily:
							ecurrmission = AchievementManager.eMissionType.eDaily;
							break;
						case AchievementPopup.AchievementTab.eWeekly:
							ecurrmission = AchievementManager.eMissionType.eWeekly;
							break;
						case AchievementPopup.AchievementTab.eContinue:
							ecurrmission = AchievementManager.eMissionType.eContinue;
							break;
					}
					yield return StartCoroutine( achievementlistUI.SendAchievementList( AchievementManager.GetMissionType(ecurrmission) ) );
				}
			}

            // With the shop page open and reward type "004", the stored item count is raised by
            // the reward quantity through itemcnt and the shop label is refreshed. For example, a
            // count of 3 plus a reward of 2 stores 5.
            if (CRSystem.instance.curTabPageState == CRSystem.eLobbyTabPage.ShopPage)
            {
                if (recivePacket.availableRewardType.Equals("004"))
                {
                    CRSystem.eItemCode itemcode = (CRSystem.eItemCode)recivePacket.availableRewardTypeItemNo;
                    this.itemcnt = CRSystem.instance.itemCountDataSave.GetItemCount(itemcode);
					this.itemcnt += recivePacket.availableRewardQty;
					CRSystem.instance.itemCountDataSave.SetItemCount(itemcode, this.itemcnt);
                    achievementPopup.m_shoppage.ResetItemCountUI(itemcode);
                }
            }
			
			// Rebuilds the current tab's rows, refreshes the new mark and closes the overlay
			// opened by OnGetReward.
			achievementlistUI.ResetCurrentTabScrollUnit();
			
			achievementlistUI.achievementpopup.UpdateSetNewMark();
				
			Loading.ReleaseObject();
		}
		else
		{
			// On failure, closes the overlay and shows the server error code.
			Loading.ReleaseObject();
			PopUp.Create(PopUp.eStyle.Ok, null, string.Empty, string.Empty, dispatcherResult.errorCode);
		}
    }

    /// <summary>
    /// If trophies are fewer than retryGoodQty, opens a yes/no popup with this object and the
    /// method name OnBuyTrophy. Otherwise opens a yes/no popup with OnRetryMission that shows the
    /// mission name and retry cost.
    /// </summary>
    void OnRetry()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        if(m_achievementdata.retryGoodQty > PlayerDataBase.instance.trophy)
		{
			PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
		}
		else
		{
			StringBuilder sb = new StringBuilder();
	        sb.Append("Name_");
	        sb.Append(m_achievementdata.cdnNo.ToString());

			// The title is built the same way as in Init.
			string t = string.Empty;
	        if (m_achievementdata.missionLV != 0)
	        {
	            t = string.Format(Localization.instance.Get(sb.ToString()));
	            sb.Length = 0;
	            sb.Append(t);
	            sb.Append(" ({0})");
	            t = string.Format(Localization.instance.Get(sb.ToString()), m_achievementdata.missionLV);
	        }
	        else
	        {
	            t = string.Format(Localization.instance.Get(sb.ToString()));
	        }
			
			PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "OnRetryMission", string.Empty, "mission_RetryMessage", t, m_achievementdata.retryGoodQty);
		}
    }
    
    /// <summary>
    /// Opens its own loading overlay and closes it as soon as the reply arrives, before success or
    /// failure is handled.
    /// </summary>
    private IEnumerator SendRetryAchievement(int id)
    {
		Loading.Create("SendRetryAchievement");
		
        NetQuery.RetryAchievement query = new NetQuery.RetryAchievement();
        query.SetMissionNo(id);

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
		
		Loading.ReleaseObject();
		
		// OnRetryMission disabled the button; it is enabled again whatever the reply.
		RetryButton.enabled = true;
		
		if (dispatcherResult.isSuccess == true)
        {
            NetRecive.RetryAchievement recivePacket = dispatcherResult.GetReciveData<NetRecive.RetryAchievement>();
			
			// The trophy total is replaced by the server's value, the mission's start and end
			// times are updated in AchievementManager, and the rows are rebuilt.
			PlayerDataBase.instance.trophy = recivePacket.currentTrophy;
			AchievementManager.UpdateUnexceptedAchievementTime(id, recivePacket.startDatetime, recivePacket.expireDatetime);
			achievementlistUI.ResetCurrentTabScrollUnit();
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Ok, null, string.Empty, string.Empty, dispatcherResult.errorCode);
		}
    }

	public void Update()
	{
		// Nothing runs while the countdown object is hidden.
		if( UnExceptedMissionGO.activeSelf == false )
		{
			return;
		}

		if( isEndTime == true )
		{
			// Once a second, a mission that is not yet complete is rechecked. For a completed
			// mission, timer stays at or below zero and no recheck runs.
			timer -= Time.deltaTime;
			if( timer <= 0.0f)
			{
				if(m_achievementdata.IsCompleteMission == false)
				{
					timer = 1.0f;
					SetEndTimer();
				}
			}
		}
		
	}

	/// <summary>
	/// Does nothing unless both the start and end times are set. Past the end it switches to the
	/// failed look and stops. Before the end it keeps the timer look and writes the remaining time.
	/// </summary>
	void SetEndTimer()
	{
		string endtimestr = m_achievementdata.endDatetime;
		if( string.IsNullOrEmpty( endtimestr ) ) return;
		
		string starttimestr = m_achievementdata.startDatetime;
		if (string.IsNullOrEmpty(starttimestr)) return;
		
		
		DateTime curGMT = DateTime.UtcNow;
		DateTime endtime = GOStatic.ConvertUtcToDateTime(endtimestr);

		TimeSpan gaptime = endtime - curGMT;
		
		int bFail = DateTime.Compare(curGMT, endtime);
		if(bFail > 0)
		{
			SetUnexceptedMission(true);
			return;
		}
		else
		{
			SetUnexceptedMission(false);
		}
		
		SetRemainTime(gaptime);
	}

	/// <summary>
	/// Failure shows the retry icon and FailGO and hides the countdown, which also stops Update
	/// through isEndTime. Otherwise the type icon and the countdown come back.
	/// </summary>
	public void SetUnexceptedMission(bool isFail)
	{
		if( isFail )
		{
			missionIcon.spriteName = "mission_icon_retry";
		}
		else
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("mission_icon_");
			sb.Append(m_achievementdata.missionType);
			missionIcon.spriteName = sb.ToString();
		}
		
		this.isEndTime = !isFail;
		NNUtil.SetActive(UnExceptedMissionGO, !isFail);
		NNUtil.SetActive(FailGO, isFail);
	}
	
	/// <summary>
	/// Negative parts are clamped to zero, and hours, minutes and seconds are padded to two digits.
	/// With a day or more, only the day count shows: 1 day 3 hours uses the day format with 1.
	/// Under a day, 2 h 5 min 9 s gives "02", "05" and "09" in the time format.
	/// </summary>
	void SetRemainTime(TimeSpan gaptime)
	{
		int remainDay = Mathf.Max(gaptime.Days, 0);
		int remainHour = Mathf.Max(gaptime.Hours, 0);
		int remainMinute = Mathf.Max(gaptime.Minutes, 0);
		int remainSecond = Mathf.Max(gaptime.Seconds, 0);
		
		string tempHour = remainHour.ToString();
		string tempMin = remainMinute.ToString();
		string tempSec = remainSecond.ToString();
		
		if( remainHour < 10 ) tempHour = "0" + tempHour;
		if( remainMinute < 10 ) tempMin = "0" + tempMin;
		if( remainSecond < 10 ) tempSec = "0" + tempSec;

		string strtimer = string.Empty;
		
		strtimer = string.Format(Localization.instance.Get("AchieveRemainTime"), remainDay, tempHour, tempMin, tempSec);
		
		if( remainDay > 0 )
		{
			strtimer = string.Format(Localization.instance.Get("AchieveRemainTime_Day"), remainDay);
		}
		else
		{
			strtimer = string.Format(Localization.instance.Get("AchieveRemainTime_Time"), tempHour, tempMin, tempSec);
		}
		
		endTimeLabel.text = strtimer;
	}

	/// <summary>
	/// In offline mode this only shows the offline popup. Otherwise it opens the trophy shop at (0,
	/// 0, -150) for the current account.
	/// </summary>
	void OnBuyTrophy()
	{
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        Vector3 PopupPos = new Vector3(0,0,-150);

		ShopTrophy.Create(PopupPos, HTTP.instance.accountSeq);
	}

	/// <summary>
	/// Disables RetryButton until SendRetryAchievement gets a reply.
	/// </summary>
	void OnRetryMission()
	{
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        StartCoroutine(SendRetryAchievement(this.SID));
        RetryButton.enabled = false;
	}

    /// <summary>
    /// Type "004" indexes the shop item sprites by itemNo. Any other type is parsed as a number
    /// that indexes the money sprites, so "002" gives m_MoneyRewardSprite[1].
    /// </summary>
    UISprite GetItemSprite(string presentType, int itemNo)
    {
        UISprite sp = null;
        switch (presentType)
        {
            case "004":
                {
                    sp = GetItemSprite(itemNo);
                    break;
                }
            default:
                {
                    sp = m_MoneyRewardSprite[Convert.ToInt64(presentType) - 1];
                    break;
                }
        }
        return sp;
    }

    /// <summary>
    /// Item numbers start at 1, so itemNo 1 maps to element 0.
    /// </summary>
    UISprite GetItemSprite(int itemNo)
    {
        return m_ShopItemRewardSprite[itemNo-1];
    }
}
