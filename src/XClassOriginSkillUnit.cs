/*
 * Shows a car's Origin skill with current and next level values, upgrade cost, icon and pilot
 * bonus, and sends level-upgrade requests. Init stores the skill, subscribes to its level-upgrade
 * event and draws. Each completed upgrade redraws. Reset only unsubscribes and keeps the stored
 * skill.
 */
using UnityEngine;
using Skill;

public class XClassOriginSkillUnit : MonoBehaviour
{
	protected	SkillDynamicData			m_sKillData = null;

	/// <summary>
	/// Each member is an index into m_Labels, so the array must follow this order and hold at least
	/// Count (12) entries.
	/// </summary>
	public enum eOriginSkillLabel
	{
		SkillName = 0,
		SkillNextLv,
		SkillAbilityName,
		SkillAbilityValue,
		SkillAbilityType,
		SkillAbilityNextValue,
		SkillAbilityNextType,
		SkillUpgradeCost,
		SkillMaxLevel,
		AddSkillLevel,
		AddSkillLevelAddValue,
		AddSkillLevelAddValueType,
		Count,
	};
	public	UILabel[]	m_Labels;

	public	UISprite	m_skillImage = null;
	public GameObject	NoneUpgradeObjs = null;
	/// <summary>
	/// Every redraw sets this to whether the skill's buy cost type is Gold.
	/// </summary>
	public bool			m_isGold = false;
	protected PopupStd.ResultHandle m_PoupResult = null;

	public void Init(SkillDynamicData skillData )
	{
		m_PoupResult = new PopupStd.ResultHandle(OnPopupResult);

		m_sKillData = skillData;
		_AddEventListener();
		_UpdateUI();
	}

	private void OnPopupResult(PopupResult Result)
	{
		
	}

	/// <summary>
	/// Compares gold with the next level's cost. When short, a popup offers OnBuyGold and no
	/// request is sent. Otherwise the upgrade is requested, and the view redraws when the event
	/// fires.
	/// </summary>
	public void OnUpgrade()
	{
		bool goBuyGold = true;

		int nextLv = m_sKillData.GetNextLevel();

		if( PlayerDataBase.instance.gold < m_sKillData.staticData.GetUpgradeCost(nextLv))
		{
			PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
			goBuyGold = false;
		}

		if (goBuyGold)
		{
			m_sKillData.netLinker.RequestLevelUpgrade();
		}
	}

	private void OnBuyGold()
	{
		if (OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

		Vector3 selfPosition = new Vector3(0, 0, -400);
		GoldMain.Create(m_PoupResult, selfPosition);
	}

	private void _UpdateUI()
	{
		// The max label is hidden at the start of every redraw, so only the max-level branch below
		// shows it again.
		NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.SkillMaxLevel].gameObject, false);
		string skillName = string.Format( Localization.instance.Get(m_sKillData.staticData.nameCode), (int)m_sKillData.level );
		m_Labels[(int)eOriginSkillLabel.SkillName].text = skillName;
		string nextLvStr = string.Format( Localization.instance.Get("ValueLevel"), (int)m_sKillData.GetNextLevel());
		m_Labels[(int)eOriginSkillLabel.SkillNextLv].text = nextLvStr;		

		// Only the first action result is used, so the list needs at least one entry. A null entry
		// logs a warning and stops after the name and next-level labels.
		ActionResultData abilityData = m_sKillData.staticData.actionData.actionResultDataList[0];
		if( abilityData == null )
		{
			Debug.LogWarning("_UpdateUI");
			return;
		}
		string abilityNameCode = SkillDefines.GetAbilityDescriptionCode(m_sKillData.staticData.actionData.actionResultDataList[0].abilityType);
		string abilityName = Localization.instance.Get(abilityNameCode);
		m_Labels[(int)eOriginSkillLabel.SkillAbilityName].text = abilityName;

		// Current and next values are computed together so the Rate x100 scaling hits both. For
		// example, 0.25 and 0.5 show as 25 and 50.
		int nextLv = m_sKillData.GetNextLevel();
		float abilityValue = Mathf.Abs(abilityData.GetAbilityValue((int)m_sKillData.level));
		float abilityNextValue = Mathf.Abs(abilityData.GetAbilityValue(nextLv));
		if( abilityData.UnitType == SkillDefines.eUnitType.Rate )
		{
			abilityValue *= 100;
			abilityNextValue *= 100;
		}
		m_Labels[(int)eOriginSkillLabel.SkillAbilityValue].text = (abilityValue).ToString();
		m_Labels[(int)eOriginSkillLabel.SkillAbilityNextValue].text = (abilityNextValue).ToString();
		
		string abilityUnit = Localization.instance.Get(abilityData.UnitType.ToString());
		m_Labels[(int)eOriginSkillLabel.SkillAbilityType].text = abilityUnit;
		m_Labels[(int)eOriginSkillLabel.SkillAbilityNextType].text = abilityUnit;

		int upgradeCost = m_sKillData.staticData.GetUpgradeCost(m_sKillData.GetNextLevel());
		m_Labels[(int)eOriginSkillLabel.SkillUpgradeCost].text = upgradeCost.ToString();
		
		// The cost type flag is refreshed on every redraw, including after upgrades.
		if( m_sKillData.staticData.buyCostType == Skill.SkillDefines.eCostType.Gold )
		{
			m_isGold = true;
		}
		else
		{
			m_isGold = false;
		}
		
		m_skillImage.spriteName = m_sKillData.staticData.iconFileName;



		// At max level, NoneUpgradeObjs is hidden and the max label is shown.
		if( m_sKillData.IsMaxLevel() == true )
		{
			NGUITools.SetActive(NoneUpgradeObjs, false);
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.SkillMaxLevel].gameObject, true);
		}
		else
		{
			NGUITools.SetActive(NoneUpgradeObjs, true);
		}

		// The bonus rules match the addition unit: the raw per-level factor, x100 for Rate, and a
		// plus sign when positive. Without a bonus, the labels move to x -181 and -175.
		DriverData pilot = DriverDataBase.inst.GetDriverDataFromClientIndex(PlayerDataBase.pilotCIdx);
		if (pilot.driverAbility.addSkillLevel > 0)
		{
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.AddSkillLevel].gameObject, true);
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.AddSkillLevelAddValue].gameObject, true);
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.AddSkillLevelAddValueType].gameObject, true);
			float AddSkillLevelValue = abilityData.valueLvFactor;
			if (abilityData.UnitType == SkillDefines.eUnitType.Rate)
			{
				AddSkillLevelValue *= 100;
			}
			string value = AddSkillLevelValue.ToString();
			if (AddSkillLevelValue > 0)
				value = "+" + value;
			var type = Localization.instance.Get(abilityData.UnitType.ToString());
			m_Labels[(int)eOriginSkillLabel.AddSkillLevelAddValue].text = value;
			m_Labels[(int)eOriginSkillLabel.AddSkillLevelAddValueType].text = type;
		}
		else
		{
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.AddSkillLevel].gameObject, false);
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.AddSkillLevelAddValue].gameObject, false);
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.AddSkillLevelAddValueType].gameObject, false);
			Vector3 pos = m_Labels[(int)eOriginSkillLabel.SkillAbilityValue].transform.localPosition;
			pos = new Vector3(-181, pos.y, pos.z);
			m_Labels[(int)eOriginSkillLabel.SkillAbilityValue].transform.localPosition = pos;
			pos = m_Labels[(int)eOriginSkillLabel.SkillAbilityType].transform.localPosition;
			pos = new Vector3(-175, pos.y, pos.z);
			m_Labels[(int)eOriginSkillLabel.SkillAbilityType].transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Init must have run first, since _RemoveEventListener reads m_sKillData without a null check.
	/// </summary>
	public void Reset()
	{
		_RemoveEventListener();
	}

	/// <summary>
	/// Opens the description popup for the skill at its current level.
	/// </summary>
	private void OnClickUnit()
	{
		Rclass_DescPop.Create(m_sKillData.staticData, m_sKillData.level);
	}

	private void _AddEventListener()
	{
		m_sKillData.netLinker.Event_LevelUpgrade += OnComplateLevelUpgrade;
	}
	
	private void OnComplateLevelUpgrade(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{
		_UpdateUI();
	}

	private void _RemoveEventListener()
	{
		m_sKillData.netLinker.Event_LevelUpgrade -= OnComplateLevelUpgrade;
	}
	
	/// <summary>
	/// Sends the upgrade request directly, with no gold check or confirmation. OnUpgrade is the
	/// path that checks gold.
	/// </summary>
	private void OnClickUpgrade()
	{
		m_sKillData.netLinker.RequestLevelUpgrade();
	}
}
