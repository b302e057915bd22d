/*
 * Alphabet-collection event popup that renders state loaded elsewhere: collected letters and the
 * completion count come from CRSystem.slot, and rewards and dates from AlphabetEventDataBase.
 * Create replaces any open instance, spawns the prefab through SetPopup and calls InitEvent.
 * InitEvent fills the letters, then rewards with stamps, then the date line. Nothing is fetched
 * from the server here, so that data must be built before Create is called. Closing reports Done
 * and destroys the popup.
 */
using UnityEngine;
using System;

public class GatheringAlphabetEventPopup : PopupBase
{
    public UISprite[] m_StampSprite;
    public UISprite[] m_AlphabetSprite;
    public UILabel m_CompleteLabel;
	public UILabel m_SpecialCarCompleteLabel;		// 발행량 적은 차량 획득 횟수
    public UILabel[] m_RewardLabel;
    public UILabel[] m_RewardItemLabel;
    public UILabel[] m_RewardTimesLabel;
    public UILabel m_EventDate;

	static protected GatheringAlphabetEventPopup ms_Instance = null;

	static public GatheringAlphabetEventPopup Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();


		ms_Instance = new GatheringAlphabetEventPopup();
		
		GameObject popupObject = ms_Instance.SetPopup("UI/Prefabs/GatheringAlphabetEventPopup");
		
		ms_Instance = popupObject.GetComponent<GatheringAlphabetEventPopup>();
		
		ms_Instance.m_ResultHandle = resultHandle;
		
		ms_Instance.InitEvent();
		
		return ms_Instance;
	}

	static public void ReleaseObject()
	{
		if ( ms_Instance == null )
			return;

		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}

    public void InitEvent()
    {
		ShowGatheringAlphabet();
		SetRewardLabel();
		SetDate();		
    }

	/// <summary>
	/// Both stored times are cut at the first '.', dropping any suffix. The rest must match
	/// "yyyy-MM-dd HH:mm:ss" exactly or ParseExact throws. The localized format receives eight
	/// values: start month, day, hour and minute, then the same four for the end.
	/// </summary>
	private void SetDate()
	{
		string startDate = AlphabetEventDataBase.instance.m_startDatetime;
		string endDate = AlphabetEventDataBase.instance.m_endDatetime;

        char[] dateSplit = { '.' };

		string[] startSplit = startDate.Split(dateSplit);
			
		DateTime startDateTime = DateTime.ParseExact(startSplit[0], "yyyy-MM-dd HH:mm:ss", null);

		string[] endSplit = endDate.Split(dateSplit);
		DateTime endDateTime = DateTime.ParseExact(endSplit[0], "yyyy-MM-dd HH:mm:ss", null);

		m_EventDate.text = string.Format(Localization.instance.Get("AlphabetEventDate"),
            startDateTime.Month,
            startDateTime.Day,
            startDateTime.Hour,
            startDateTime.Minute,
            endDateTime.Month,
            endDateTime.Day,
            endDateTime.Hour,
            endDateTime.Minute
        );
	}

    private void ShowGatheringAlphabet()
	{
		//리시브 받아온 알파벳 인덱스 Enable 처리
        for (int i = 0; i < CRSystem.slot.m_AlphabetCount; i++)
		{
            // Only turns achieved letters on; none are turned off here. m_AlphabetSprite needs at
            // least m_AlphabetCount entries.
            if (CRSystem.slot.m_isAchieved[i] == true)
            {
                NGUITools.SetActive(m_AlphabetSprite[i].gameObject, true);
            }
		}
	}

    private void CompleteCountLabel(int count)
    {
        m_CompleteLabel.text = count.ToString();		
        // Shows the localized SpecialCarRewardCount text as is. This is the same string
        // AlphabetEventDataBase parses into a number.
        m_SpecialCarCompleteLabel.text = Localization.instance.Get("SpecialCarRewardCount");
    }




    /// <summary>
    /// Reward codes 001 to 003 set the item label from RecvType_&lt;code&gt;. Code 004 and unknown
    /// codes leave the label unchanged.
    /// </summary>
    private void SetRewardItem(string rewadrType, int index)
    {
        switch (rewadrType)
        {
            case "001":     //젬 몇개
                {
                    m_RewardItemLabel[index].text = string.Format(Localization.instance.Get("RecvType_001"));
                }
                break;
            case "002":     //페인트 조각 몇개
                {
                    m_RewardItemLabel[index].text = string.Format(Localization.instance.Get("RecvType_002"));
                }
                break;
            case "003":     //총알 몇개
                {
                    m_RewardItemLabel[index].text = string.Format(Localization.instance.Get("RecvType_003"));
                }
                break;
            case "004":
                {

                }
                break;
            default:
                break;
        }
    }

    private void SetRewardLabel()
    {
		int cnt= CRSystem.slot.m_compltedCount;
        
		CompleteCountLabel(cnt);

		ShowStamp(cnt);
		
        // Expects at least five reward entries in step order; the list indexer throws if fewer
        // were built.
        for (int i = 0; i < 5; i++)
        {
            if (AlphabetEventDataBase.instance.m_LetterInfoList[i] != null)
            {
                m_RewardLabel[i].text = AlphabetEventDataBase.instance.m_LetterInfoList[i].presentQty.ToString();
				SetRewardItem(AlphabetEventDataBase.instance.m_LetterInfoList[i].presentCd, i);

                // The first four rows use the numbered label, so row index 2 is formatted with 3.
                // The fifth row uses the second text.
                if (i < 4)
                {
                    m_RewardTimesLabel[i].text = string.Format(Localization.instance.Get("AlphabetEvent_RewardCount1"), i + 1);
                }
                else
                {
                    m_RewardTimesLabel[i].text = string.Format(Localization.instance.Get("AlphabetEvent_RewardCount2"));
                }
            }
        }
    }

    private void ShowStamp(int count)
    {

        // At most four stamps are shown; for example, a count of 6 lights stamps 0 to 3.
        for (int i = 0; i < count; i++)
        {
            if (i >= 4)
            {
                break;
            }

            NGUITools.SetActive(m_StampSprite[i].gameObject, true);
        }
    }
	
	void		OnExit()
	{
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
