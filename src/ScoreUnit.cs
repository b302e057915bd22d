/*
 * Fills one row of a score table for a given eScoreType. SetScoreUnit records the type, hides
 * every sprite and label, then calls the matching setter. That setter turns on only the pieces it
 * uses: a localized name, an optional center value, a right value with an optional suffix label,
 * and sometimes an icon or background bar. Values are read from Player.instance, CRSystem and the
 * ranking databases at call time, so the row must be set again to show later values.
 */
using UnityEngine;

public class ScoreUnit : MonoBehaviour {
	private eScoreType m_UnitScoreType;

	/// <summary>
	/// Indexes into m_UnitSprite, which must hold these four sprites in this order.
	/// </summary>
	private enum eSpriteType
	{
		BackBar = 0,
		BackBarIcon,
		BonusIcon,
		MoneyIcon,
		Max,
	}

	/// <summary>
	/// Indexes into m_UnitLabel, which needs at least five labels in this order.
	/// </summary>
	private enum eLabelType
	{
		CharacterBonusValue = 0,
		ScoreCenterValue,
		ScoreName,
		ScoreRightSubject,
		ScoreRightValue,
		Max,
	}
	
	public UISprite[] m_UnitSprite;
	public UILabel[] m_UnitLabel;
	
	/// <summary>
	/// Used for multipliers and bonus values on rows such as ChaChaBonus, RivalScore, ComboScore
	/// and BossScroe.
	/// </summary>
	public Color m_OrangeColor;
	
	public enum eScoreType
	{
		Coin = 0,
		RecordDistance,
		RaceScore,
		ChaChaBonus,
		RivalScore,
		DriveResultScore,
		BossResultScore,
		ComboScore,
		BestTotalScore,
		CurrentTotalScore,
		PlayTime,
		MaxChaChaCombo,
		BossScroe,
		Max,
	}

	void SetAllHide()
	{
		for(int i=0; i<m_UnitSprite.Length; ++i)
		{
			NGUITools.SetActive(m_UnitSprite[i].gameObject,false);
		}
		for(int i=0; i<m_UnitLabel.Length; ++i)
		{
			NGUITools.SetActive(m_UnitLabel[i].gameObject,false);
		}
	}

	public void SetScoreUnit(eScoreType _ScoreType)
	{
		m_UnitScoreType = _ScoreType;
		// Hiding everything first means a reused row keeps nothing from its previous type. Max
		// leaves the row fully blank.
		SetAllHide();
		
		if(m_UnitScoreType == eScoreType.Coin)
		{
			SetCoinUnit();
		}
		else if(m_UnitScoreType == eScoreType.RecordDistance)
		{
			SetRecordDistanceUnit();
		}
		else if(m_UnitScoreType == eScoreType.RaceScore)
		{
			SetRaceScoreUnit();
		}
		else if(m_UnitScoreType == eScoreType.ChaChaBonus)
		{
			SetChaChaBonusUnit();
		}
		else if(m_UnitScoreType == eScoreType.RivalScore)
		{
			SetRivalScoreUnit();
		}
		else if(m_UnitScoreType == eScoreType.DriveResultScore)
		{
			SetDriveResultScoreUnit();
		}
		else if(m_UnitScoreType == eScoreType.BossResultScore)
		{
			SetBossResultScoreUnit();
		}
		else if(m_UnitScoreType == eScoreType.ComboScore)
		{
			SetComboScoreUnit();
		}
		else if(m_UnitScoreType == eScoreType.BestTotalScore)
		{
			SetBestTotalScoreUnit();
		}
		else if(m_UnitScoreType == eScoreType.CurrentTotalScore)
		{
			SetCurrentTotalScoreUnit();
		}
		else if(m_UnitScoreType == eScoreType.PlayTime)
		{
			SetPlayTime();
		}
		else if(m_UnitScoreType == eScoreType.MaxChaChaCombo)
		{
			SetMaxChaChaCombo();
		}
		else if(m_UnitScoreType == eScoreType.BossScroe)
		{
			SetBossScore();
		}
	}

	void SetCoinUnit()
	{
		// During the gold plus event the rate goes in the center and the coins on the right with
		// an X: rate 2 and 150 coins show "2" and "X 150". Otherwise only the coin count is shown.
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.GoldPlusEvent ) && CRSystem.m_IsNewYear)
		{
			SetScoreName("GetCoin",Color.yellow);
			SetCenterValue(CRSystem.m_GoldPlusRate.ToString(),Color.yellow);
			SetRightValue("X " + Player.instance.m_Coin.ToString(),m_OrangeColor);
		}
		else
		{
			SetScoreName("GetCoin",Color.white);
			SetRightValue(Player.instance.m_Coin.ToString(),Color.white);
		}
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.MoneyIcon].gameObject,true);
	}

	void SetRecordDistanceUnit()
	{
		SetScoreName("RecordDistance",Color.white);
		// The stored distance is doubled and truncated before display, so 123.7 becomes 247
		// followed by M.
		SetRightValue(((int)(Player.instance.m_Distance*2)).ToString(),Color.white,"M",Color.white);
	}

	void SetRaceScoreUnit()
	{
		
		SetScoreName("RaceScore",Color.white);
		// Combo points are taken out here and shown on their own ComboScore row: m_Score 5000 with
		// m_ComboScore 1200 shows 3800.
		SetRightValue((Player.instance.m_Score-Player.instance.m_ComboScore).ToString(),Color.white,Localization.instance.Get("NumScore"),Color.white);
		
		// m_RGBAdjust is shown as a character bonus, and 0 leaves the bonus label hidden.
		CheckCharacterPoint(Player.instance.m_RGBAdjust);
	}

	void SetChaChaBonusUnit()
	{
		SetScoreName("ChaChaBonus",Color.yellow);
		SetCenterValue(Player.instance.m_ChaChaCount.ToString(),Color.yellow);
		// The multiplier text is fixed; only the count in the center comes from the player.
		SetRightValue("X 1000",m_OrangeColor,Localization.instance.Get("NumScore"),m_OrangeColor);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BonusIcon].gameObject,true);
	}

	void SetRivalScoreUnit()
	{
		SetScoreName("RivalScore",Color.yellow);
		SetCenterValue(Player.instance.m_VictoryCount.ToString(),Color.yellow);
		// Shows the victory count in the center, times the value from
		// CarCalculation.GetRivalScore.
		SetRightValue("X " + CarCalculation.GetRivalScore().ToString(),m_OrangeColor,Localization.instance.Get("NumScore"),m_OrangeColor);
	}

	void SetDriveResultScoreUnit()
	{
		SetScoreName("DriveModeState",Color.yellow);
		SetRightValue(Player.instance.m_TotalScore.ToString(),Color.yellow,Localization.instance.Get("NumScore"),Color.yellow);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBar].gameObject,true);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBarIcon].gameObject,true);
	}

	void SetBossResultScoreUnit()
	{
		SetScoreName("BossModeState",Color.yellow);
		SetRightValue(Player.instance.m_TotalScore.ToString(),Color.yellow,Localization.instance.Get("NumScore"),Color.yellow);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBar].gameObject,true);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBarIcon].gameObject,true);
	}

	void SetComboScoreUnit()
	{
		SetScoreName("ComboScore",Color.white);
		SetRightValue(Player.instance.m_ComboScore.ToString(),m_OrangeColor,Localization.instance.Get("NumScore"),m_OrangeColor);
	}

	void SetBestTotalScoreUnit()
	{
		SetScoreName("RecordMaxScore",Color.yellow);
		int nowTotalScore = CRSystem.GetNumericGroup(Player.instance.m_TotalScore);
		// Missing total rank data counts as 0.
		int bestTotalScore = CRSystem.GetRankDataByRankType(CRSystem.eRankType.Total) == null ? 0 : CRSystem.GetRankDataByRankType(CRSystem.eRankType.Total).score;
		int tmpScore = bestTotalScore;
		// Shows the larger of the stored best and the current grouped total: best 900 with current
		// 1200 shows 1200.
		if(bestTotalScore < nowTotalScore)
		{
			tmpScore = nowTotalScore;
		}
		SetRightValue(tmpScore.ToString(),Color.yellow,Localization.instance.Get("NumScore"),Color.yellow);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBar].gameObject,true);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBarIcon].gameObject,true);
	}

	void SetCurrentTotalScoreUnit()
	{
		SetScoreName("NowTotalScore",Color.white);
		SetRightValue(CRSystem.GetNumericGroup(Player.instance.m_TotalScore).ToString(),Color.white,Localization.instance.Get("NumScore"),Color.white);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBar].gameObject,true);
		NGUITools.SetActive(m_UnitSprite[(int)eSpriteType.BackBarIcon].gameObject,true);
	}

	void SetPlayTime()
	{
		SetScoreName("RapTimeName",Color.yellow);
		// For this row, m_TotalScore holds a time and is formatted by the time attack ranking
		// database.
		string timeString = TimeAttackRankingDataBase.instance.GetTimeToString(Player.instance.m_TotalScore); 
		SetRightValue(timeString,Color.yellow);
	}

	void SetMaxChaChaCombo()
	{
		SetScoreName("MaxChaChaCombo",Color.white);	
		SetRightValue(Player.instance.m_ChaChaCount.ToString(),Color.yellow,Localization.instance.Get("Count"),Color.yellow);
	}

	void SetBossScore()
	{
		SetScoreName("BossScore",Color.yellow);
		SetRightValue(Player.instance.m_BossScore.ToString(),m_OrangeColor,Localization.instance.Get("NumScore"),m_OrangeColor);
	}

	void SetLabelColor(UILabel _label, Color _color)
	{
		_label.color = _color;
	}
	
	void CheckCharacterPoint(int _bonusRate)
	{
		int tmpRate = _bonusRate;
		
		// A zero rate returns before activating, so the label keeps the hidden state set by
		// SetAllHide.
		if(tmpRate == 0) return;
		NGUITools.SetActive( m_UnitLabel[(int)eLabelType.CharacterBonusValue].gameObject,true);
		SetLabelColor(m_UnitLabel[(int)eLabelType.CharacterBonusValue],Color.yellow);
		// The localized CharacterBonusPoint text is used as a format string, with the rate as its
		// only argument.
		string bonusText = string.Format(Localization.instance.Get("CharacterBonusPoint"),tmpRate);

		m_UnitLabel[(int)eLabelType.CharacterBonusValue].text = bonusText;
	}

	void SetScoreName(string _stringKey, Color _nameColor)
	{
		NGUITools.SetActive(m_UnitLabel[(int)eLabelType.ScoreName].gameObject,true);
		// _stringKey is a localization key, while center and right values are written exactly as
		// given.
		m_UnitLabel[(int)eLabelType.ScoreName].text = Localization.instance.Get(_stringKey);
		SetLabelColor(m_UnitLabel[(int)eLabelType.ScoreName],_nameColor);
	}
	
	void SetCenterValue(string _scoreCenterValue, Color _valueColor)
	{
		NGUITools.SetActive(m_UnitLabel[(int)eLabelType.ScoreCenterValue].gameObject,true);
		m_UnitLabel[(int)eLabelType.ScoreCenterValue].text = _scoreCenterValue;
		SetLabelColor(m_UnitLabel[(int)eLabelType.ScoreCenterValue],_valueColor);		
	}

	/// <summary>
	/// This four-argument form also shows the subject label beside the value, such as M or the
	/// localized score unit.
	/// </summary>
	void SetRightValue(string _scoreRightValue, Color _ValueColor, string _scoreRightSubjectString, Color _subjectColor)
	{
		NGUITools.SetActive(m_UnitLabel[(int)eLabelType.ScoreRightValue].gameObject,true);
		NGUITools.SetActive(m_UnitLabel[(int)eLabelType.ScoreRightSubject].gameObject,true);
		m_UnitLabel[(int)eLabelType.ScoreRightValue].text = _scoreRightValue;
		m_UnitLabel[(int)eLabelType.ScoreRightSubject].text = _scoreRightSubjectString;
		SetLabelColor(m_UnitLabel[(int)eLabelType.ScoreRightValue],_ValueColor);		
		SetLabelColor(m_UnitLabel[(int)eLabelType.ScoreRightSubject],_subjectColor);				
	}

	/// <summary>
	/// This two-argument form touches only the value label, so the subject label stays hidden after
	/// SetAllHide.
	/// </summary>
	void SetRightValue(string _scoreRightValue, Color _valueColor)
	{
		NGUITools.SetActive(m_UnitLabel[(int)eLabelType.ScoreRightValue].gameObject,true);
		m_UnitLabel[(int)eLabelType.ScoreRightValue].text = _scoreRightValue;
		SetLabelColor(m_UnitLabel[(int)eLabelType.ScoreRightValue],_valueColor);		
	}
}
