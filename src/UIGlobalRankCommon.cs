/*
 * Drives the shared header of the global ranking screen. Awake binds three popup-result delegates,
 * which the button handlers pass to popup Create calls. When the player belongs to a group, Init
 * fills the grade, rate, point and position widgets from GlobalRankingCommonData. In every case it
 * sets the ladder round label and starts a coroutine that refreshes the countdown label from
 * PlayerDataBase's next-reward date. Closing the result popup or the Gotya popup refreshes the
 * point label from the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGlobalRankCommon : MonoBehaviour
{
	public enum eLabels
	{
		DownGradeRank,
		MyRankRate,
		MyPointValue,
		MyGrade,
		NextGrade,
		EndTimer_Time,
		UpGradeRank,
		RewardBtn,
		LadderRoundNumber,
		MaxCount
	}

	public enum eSprits
	{
		CurrentClassMark,
		NextClassMark,
		RewardBtn,
		MaxCount
	}

	public LobbyRank_GlobalRank_UIMyPosition m_UIMyPos;

	public UILabel[] m_Labels;

	public UISprite[] m_Sprits;

	protected PopupStd.ResultHandle m_ResultPopHandle;

	protected PopupStd.ResultHandle m_InfoPopHandle;

	protected PopupStd.ResultHandle m_GotyaPopHandle;

	public UILabel m_classNameLabel;

	public UISprite m_classMarkSprite;

	/// <summary>
	/// SetEndTimer sets this once the remaining time reaches zero or less; nothing in this class
	/// sets it back to false.
	/// </summary>
	public bool isEndTimer;

	public float fTimer = 1f;

	public void Awake()
	{
		// The handlers below pass these delegates to popup Create calls, so Awake must have run
		// before any of those handlers fire.
		this.m_ResultPopHandle = new PopupStd.ResultHandle(this.OnResultPopFinished);
		this.m_InfoPopHandle = new PopupStd.ResultHandle(this.OnInfoPopFinished);
		this.m_GotyaPopHandle = new PopupStd.ResultHandle(this.OnGotyaPopFinished);
	}

	public void Init(GlobalRankingCommonData data, bool isExistGroup)
	{
		if (isExistGroup)
		{
			this.SetGradeLabel(data.m_eClassType, data.m_MyRank);
			this.SetRateLabel(data.m_MyRankPercent.ToString());
			this.SetPointLabel(data.m_MyCurrentPoint);
			this.SetUpGradeLabel(data.m_eClassType);
			this.SetDownGradeLabel(data.m_eClassType);
			this.SetUIMyPosition(data.m_eClassType, data.m_MyRank);
			this.setTimer();
		}
		else
		{
			this.SetDefaultButton();
		}
		this.SetLadderRoundNumber(data.m_LadderRoundNumber, isExistGroup);
		base.StartCoroutine(this.UpdateTimeUI());
	}

	public void OnActive()
	{
		// Unity stops a GameObject's coroutines when it is deactivated, so reactivation needs this
		// fresh start of the countdown loop.
		base.StartCoroutine(this.UpdateTimeUI());
	}

	public void SetLadderRoundNumber(int ladderRoundNumber, bool isExistGroup)
	{
		// The localized entry is used as a format string, with the round number filling {0}.
		this.m_Labels[8].text = string.Format(Localization.instance.Get("LadderRoundNumber"), ladderRoundNumber);
	}

	public void SetDefaultButton()
	{
	}

	public void setTimer()
	{
	}

	private IEnumerator UpdateTimeUI()
	{
		while (true)
		{
			// A null or empty next-reward date ends the coroutine at once, leaving the timer label
			// unchanged.
			if (string.IsNullOrEmpty(PlayerDataBase.instance.m_NextRewardRefDate))
			{
				break;
			}
			// The first label update comes only after the initial two-second wait, and then every
			// two seconds.
			yield return new WaitForSeconds(2f);
			DateTime dayNow = DateTime.Now;
			// ParseExact requires the stored string to match yyyyMMddHHmm exactly; any other form
			// throws FormatException and ends the coroutine.
			DateTime newWeekStartDay = DateTime.ParseExact(PlayerDataBase.instance.m_NextRewardRefDate, "yyyyMMddHHmm", null);
			TimeSpan gap = newWeekStartDay - dayNow;
			this.SetEndTimer(gap);
			if (gap.TotalSeconds <= 0.0)
			{
				break;
			}
		}
		yield break;
	}

	private void SetEndTimer(TimeSpan gap)
	{
		// A passed deadline gives negative components, so clamping makes it show 0 days and
		// 00:00:00 instead.
		int days = Mathf.Max(gap.Days, 0);
		int hours = Mathf.Max(gap.Hours, 0);
		int minutes = Mathf.Max(gap.Minutes, 0);
		int seconds = Mathf.Max(gap.Seconds, 0);
		string hourText = hours.ToString();
		string minuteText = minutes.ToString();
		string secondText = seconds.ToString();
		// Pads single digits, e.g. 5 hours, 7 minutes and 3 seconds become 05, 07 and 03; days are
		// not padded.
		if (hours < 10)
		{
			hourText = "0" + hourText;
		}
		if (minutes < 10)
		{
			minuteText = "0" + minuteText;
		}
		if (seconds < 10)
		{
			secondText = "0" + secondText;
		}
		string timerText = string.Format(Localization.instance.Get("GlobalRankingEndTimer"), new object[]
		{
			days,
			hourText,
			minuteText,
			secondText
		});
		this.m_Labels[5].text = timerText;
		if (gap.TotalSeconds <= 0.0)
		{
			this.isEndTimer = true;
		}
	}

	private void SetGradeLabel(GlobalRankingDefine.eClassType eClassType, int rankNum)
	{
		string text = string.Empty;
		GlobalRankingDefine.eClassType nextClassType = GlobalRankingDefine.eClassType.MaxCount;
		// Localization keys and sprite names are built from the enum member name, so renaming an
		// eClassType member needs matching localization entries and sprites.
		this.m_Labels[3].text = Localization.instance.Get("GlobalRanking_Grade_" + eClassType.ToString());
		this.m_classNameLabel.text = Localization.instance.Get("GlobalRanking_Grade_" + eClassType.ToString()) + " " + Localization.instance.Get("GlobalRanking_Class");
		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(eClassType);
		// The upgrade test runs first. A rank at or inside the upgrade range previews the enum
		// value one lower, unless the class is Legend_S. A rank at or beyond the downgrade range
		// previews the value one higher, unless the class is Iron. Otherwise the current class is
		// shown again. E.g. with an upgrade range of 5 and a downgrade range of 40, rank 3
		// previews class minus 1, rank 45 class plus 1, and rank 20 the same class.
		if (rankNum <= classData.m_UpGradeRange && eClassType != GlobalRankingDefine.eClassType.Legend_S)
		{
			text = Localization.instance.Get("GlobalRanking_Grade_" + (eClassType - 1).ToString());
			nextClassType = eClassType - 1;
		}
		else if (rankNum >= classData.m_DownGradeRange && eClassType != GlobalRankingDefine.eClassType.Iron)
		{
			text = Localization.instance.Get("GlobalRanking_Grade_" + (eClassType + 1).ToString());
			nextClassType = eClassType + 1;
		}
		else
		{
			text = Localization.instance.Get("GlobalRanking_Grade_" + eClassType.ToString());
			nextClassType = eClassType;
		}
		this.m_Labels[4].text = text;
		this.SetGradeSprite(eClassType, nextClassType);
	}

	private string GetClassType(GlobalRankingDefine.eClassType eClassType)
	{
		string text = string.Empty;
		switch (eClassType)
		{
		case GlobalRankingDefine.eClassType.Legend_S:
		case GlobalRankingDefine.eClassType.Legend_A:
		case GlobalRankingDefine.eClassType.Legend_B:
		case GlobalRankingDefine.eClassType.Legend_C:
			text = "GlobalRanking_Grade_Legend";
			break;
		case GlobalRankingDefine.eClassType.Diamond_A:
		case GlobalRankingDefine.eClassType.Diamond_B:
		case GlobalRankingDefine.eClassType.Diamond_C:
			text = "GlobalRanking_Grade_Diamond";
			break;
		case GlobalRankingDefine.eClassType.Platinum_A:
		case GlobalRankingDefine.eClassType.Platinum_B:
		case GlobalRankingDefine.eClassType.Platinum_C:
			text = "GlobalRanking_Grade_Platinum";
			break;
		case GlobalRankingDefine.eClassType.Gold_A:
		case GlobalRankingDefine.eClassType.Gold_B:
		case GlobalRankingDefine.eClassType.Gold_C:
			text = "GlobalRanking_Grade_Gold";
			break;
		case GlobalRankingDefine.eClassType.Silver_A:
		case GlobalRankingDefine.eClassType.Silver_B:
		case GlobalRankingDefine.eClassType.Silver_C:
			text = "GlobalRanking_Grade_Silver";
			break;
		case GlobalRankingDefine.eClassType.Bronze_A:
		case GlobalRankingDefine.eClassType.Bronze_B:
		case GlobalRankingDefine.eClassType.Bronze_C:
			text = "GlobalRanking_Grade_Bronze";
			break;
		}
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("str : " + text);
		}
		return text;
	}

	private void SetUIMyPosition(GlobalRankingDefine.eClassType classType, int myRank)
	{
		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(classType);
		this.m_UIMyPos.SetPositionValue(classData.m_UpGradeRange, classData.m_DownGradeRange, myRank, classType);
	}

	private void SetGradeSprite(GlobalRankingDefine.eClassType CurrentClassType, GlobalRankingDefine.eClassType NextClassType)
	{
		this.m_Sprits[0].spriteName = "GlobalRanking_Grade_" + CurrentClassType.ToString();
		this.m_classMarkSprite.spriteName = "GlobalRanking_Grade_" + CurrentClassType.ToString();
		this.m_Sprits[1].spriteName = "GlobalRanking_Grade_" + NextClassType.ToString();
		this.m_classMarkSprite.MakePixelPerfect();
		this.m_Sprits[1].MakePixelPerfect();
		this.m_Sprits[0].MakePixelPerfect();
	}

	private void SetPointLabel(float RankRate)
	{
		string text = string.Format(Localization.instance.Get("GlobalRanking_PointValue"), RankRate);
		this.m_Labels[2].text = text;
	}

	private void SetRateLabel(string RankRate)
	{
		if (Convert.ToDouble(RankRate) < 0.0)
		{
			RankRate = "100";
		}
		string text = string.Format(Localization.instance.Get("GlobalRanking_Rank"), RankRate);
		this.m_Labels[1].text = text;
	}

	private void SetDownGradeLabel(GlobalRankingDefine.eClassType rankingClassType)
	{
	}

	private void SetUpGradeLabel(GlobalRankingDefine.eClassType rankingClassType)
	{
	}

	private void OnPointGotya()
	{
		if (EventDataBase.instance.pointGotyaDataBase.isEventActive)
		{
			UIGlobalRankingGotyaPopup.Create(this.m_GotyaPopHandle);
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, base.gameObject, string.Empty, string.Empty, "GlobalRanking_Gotya_Closed", new object[0]);
		}
	}

	private void OnAcceptReward()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("////////////////////////////////isGlobalRankRewardFlag");
		}
		GlobalRankingCommonData.RewardData rewardData = GlobalRankingDataBase.instance.GetCommonData().m_RewardData;
		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(rewardData.m_LastWeekMyClassNo);
		// A last-week class with no class data means there is nothing to claim, so a notice popup
		// appears instead of the result popup.
		if (classData == null)
		{
			PopUp.Create(PopUp.eStyle.Done, base.gameObject, string.Empty, string.Empty, "GlobalRanking_NoneReward", new object[0]);
		}
		else
		{
			UIGlobalRankingResultPopup.Create(this.m_ResultPopHandle);
		}
	}

	private void OnInfoPop()
	{
		UIGlobalRankingInfoPopup.Create(this.m_InfoPopHandle);
	}

	private void OnHelpPop()
	{
		// Help reuses the info handle, so closing it also ends in OnInfoPopFinished.
		UIGlobalRankingHelpPopup.Create(this.m_InfoPopHandle);
	}

	private void OnResultPopFinished(PopupResult result)
	{
		this.SetPointLabel(GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint);
	}

	private void OnInfoPopFinished(PopupResult result)
	{
	}

	private void OnGotyaPopFinished(PopupResult result)
	{
		this.SetPointLabel(GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint);
	}
}
