/*
 * Shows one equipped Addition skill of a car and handles its upgrade and detach actions. Init
 * switches from the empty view to the filled one, stores the car and skill, subscribes to the
 * skill's level-upgrade event and draws the labels. Each completed upgrade redraws them. Popups
 * call back into OnClickUpgradeOK, OnBuyGold and OnDetachOK by name on this GameObject. Reset
 * unsubscribes, clears the stored data and returns to the empty view, after which the handlers
 * that check m_IsInitialize do nothing.
 */
using UnityEngine;
using Skill;

public class XClassAddtionSkillUnit : MonoBehaviour
{
	protected	SkillDynamicData			m_sKillData = null;
	protected	CarDynamicData				m_CarData = null;
	/// <summary>
	/// Each member is an index into m_Labels, so the array must follow this order and hold at least
	/// Count (12) entries.
	/// </summary>
	public enum eAdditionSkillLabel
	{
		SkillName = 0,
		SkillNextLv,
		SkillAbilityName,
		SkillAbilityValue,
		SkillAbilityType,
		SkillAbilityNextValue,
		SkillAbilityNextType,
		SkillUpgradeCost,
		SkillMaxLabel,
		AddSkillLevel,
		AddSkillLevelAddValue,
		AddSkillLevelAddValueType,
		Count,
	};
	public	UILabel[]	m_Labels;

	public	UISprite	m_skillImage = null;

	public	GameObject	m_emptySkill = null;
	public	GameObject	m_HaveSkill = null;

	private LocalizePool local = null;

	public GameObject			m_NoneUpdateObjs = null;
	protected PopupStd.ResultHandle	m_PoupResult = null;
	/// <summary>
	/// Init sets this flag and Reset clears it. OnClickUnit and OnDClickUnit return early while it
	/// is false.
	/// </summary>
	private bool m_IsInitialize = false;

	public void Init(CarDynamicData carData, SkillDynamicData skillData )
	{
		// The handle is rebuilt on every Init and is only handed to GoldMain.Create in OnBuyGold.
		m_PoupResult = new PopupStd.ResultHandle(OnPopupResult);
		NGUITools.SetActive(m_emptySkill, false);
		NGUITools.SetActive(m_HaveSkill, true);
		m_IsInitialize = true;
		m_CarData = carData;
		m_sKillData = skillData;
		// After subscribing, each completed upgrade redraws the view. Reset removes the same
		// handler from this skill's event.
		_AddEventListener();
		_UpdateUI();
	}

	private void OnPopupResult(PopupResult Result)
	{
		
	}

	private void _UpdateUI()
	{
		// The localized name is a format pattern whose first placeholder receives the current
		// level as an integer.
		string skillName = string.Format( Localization.instance.Get(m_sKillData.staticData.nameCode), (int)m_sKillData.level );
		m_Labels[(int)eAdditionSkillLabel.SkillName].text = skillName;
		// Only the first action result is shown, so the list needs at least one entry. A null
		// entry logs a warning and leaves every label after the name unchanged.
		ActionResultData abilityData = m_sKillData.staticData.actionData.actionResultDataList[0];
		if( abilityData == null )
		{
			Debug.LogWarning("_UpdateUI");
			return;
		}
		string abilityNameCode = SkillDefines.GetAbilityDescriptionCode(m_sKillData.staticData.actionData.actionResultDataList[0].abilityType);
		string abilityName = Localization.instance.Get(abilityNameCode);
		m_Labels[(int)eAdditionSkillLabel.SkillAbilityName].text = abilityName;
		
		// Abs keeps only the magnitude. Rate values are shown as percentages, for example -0.25
		// gives 25.
		float abilityValue = Mathf.Abs(abilityData.GetAbilityValue((int)m_sKillData.level));
		if( abilityData.UnitType == SkillDefines.eUnitType.Rate )
		{
			abilityValue *= 100;
		}
		
		m_Labels[(int)eAdditionSkillLabel.SkillAbilityValue].text = (abilityValue).ToString();
		// The unit text is looked up using the enum member's name as the localization key.
		string abilityUnit = Localization.instance.Get(abilityData.UnitType.ToString());
		m_Labels[(int)eAdditionSkillLabel.SkillAbilityType].text = abilityUnit;
		
		// At max level, cost, next-level fields and m_NoneUpdateObjs are deactivated. The max
		// label is shown through alpha rather than activation.
		if( m_sKillData.IsMaxLevel() == true )
		{
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillUpgradeCost].gameObject, false);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillNextLv].gameObject, false);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextValue].gameObject, false);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextType].gameObject, false);
			NGUITools.SetActive(m_NoneUpdateObjs, false);
			m_Labels[(int)eAdditionSkillLabel.SkillMaxLabel].alpha = 1.0f;
		}
		else
		{
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillUpgradeCost].gameObject, true);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillNextLv].gameObject, true);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextValue].gameObject, true);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextType].gameObject, true);
			NGUITools.SetActive(m_NoneUpdateObjs, true);
			m_Labels[(int)eAdditionSkillLabel.SkillMaxLabel].alpha = 0;
			
			// The cost and the ability value both come from the next level, not the current one.
			int nextLv = m_sKillData.GetNextLevel();
			int upgradeCost = m_sKillData.staticData.GetUpgradeCost(nextLv);
			m_Labels[(int)eAdditionSkillLabel.SkillUpgradeCost].text = upgradeCost.ToString();
			
			string nextLvStr = string.Format(Localization.instance.Get("ValueLevel"), (int)nextLv);
			m_Labels[(int)eAdditionSkillLabel.SkillNextLv].text = nextLvStr;
			
			float abilityNextValue = Mathf.Abs(abilityData.GetAbilityValue((int)nextLv));
			if( abilityData.UnitType == SkillDefines.eUnitType.Rate )
			{
				abilityNextValue *= 100;
			}
			
			m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextValue].text = (abilityNextValue).ToString();
			m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextType].text = abilityUnit;
		}

		m_skillImage.spriteName = m_sKillData.staticData.iconFileName;

		// The bonus labels depend on the pilot at the current pilot client index having a positive
		// addSkillLevel.
		DriverData pilot = DriverDataBase.inst.GetDriverDataFromClientIndex(PlayerDataBase.pilotCIdx);
		if (pilot.driverAbility.addSkillLevel > 0)
		{
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.AddSkillLevel].gameObject, true);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.AddSkillLevelAddValue].gameObject, true);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.AddSkillLevelAddValueType].gameObject, true);
			// The raw per-level factor is shown, not multiplied by addSkillLevel. Rate gets x100,
			// and positive values get a plus sign, so 0.5 shows as "+50". Negative values keep the
			// minus sign from ToString.
			float AddSkillLevelValue = abilityData.valueLvFactor;
			if (abilityData.UnitType == SkillDefines.eUnitType.Rate)
			{
				AddSkillLevelValue *= 100;
			}
			string value = AddSkillLevelValue.ToString();
			if (AddSkillLevelValue > 0)
				value = "+" + value;
			var type = Localization.instance.Get(abilityData.UnitType.ToString());
			m_Labels[(int)eAdditionSkillLabel.AddSkillLevelAddValue].text = value;
			m_Labels[(int)eAdditionSkillLabel.AddSkillLevelAddValueType].text = type;
		}
		else
		{
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.AddSkillLevel].gameObject, false);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.AddSkillLevelAddValue].gameObject, false);
			NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.AddSkillLevelAddValueType].gameObject, false);

			// Without the bonus labels, the value and unit labels move to fixed x positions -190
			// and -189, keeping y and z.
			Vector3 pos = m_Labels[(int)eAdditionSkillLabel.SkillAbilityValue].transform.localPosition;
			pos = new Vector3(-190, pos.y, pos.z);
			m_Labels[(int)eAdditionSkillLabel.SkillAbilityValue].transform.localPosition = pos;
			pos = m_Labels[(int)eAdditionSkillLabel.SkillAbilityType].transform.localPosition;
			pos = new Vector3(-189, pos.y, pos.z);
			m_Labels[(int)eAdditionSkillLabel.SkillAbilityType].transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Unsubscribing must come before m_sKillData is nulled, because _RemoveEventListener needs the
	/// skill to reach its event.
	/// </summary>
	public void Reset()
	{
		_RemoveEventListener();
		m_sKillData = null;
		m_CarData = null;
		m_IsInitialize = false;
		_SetEmptyUI();
	}

	private void _SetEmptyUI()
	{
		NGUITools.SetActive(m_emptySkill, true);
		NGUITools.SetActive(m_HaveSkill, false);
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
		// This check lets Reset run before Init or twice in a row.
		if( m_sKillData != null )
		{
			m_sKillData.netLinker.Event_LevelUpgrade -= OnComplateLevelUpgrade;
		}
	}
	
	/// <summary>
	/// Asks for confirmation using the name stored under the name code plus "_NoneLv". OK calls
	/// OnClickUpgradeOK on this GameObject.
	/// </summary>
	private void OnClickUpgrade()
	{
		string skillName = Localization.instance.Get(m_sKillData.staticData.nameCode + "_NoneLv");
		PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnClickUpgradeOK", string.Empty,
		             "SkillUpgradeAlertMessage", skillName);
	}

	private void OnClickUpgradeOK()
	{
		int nextLv = m_sKillData.GetNextLevel();
		int upgradeCost = m_sKillData.staticData.GetUpgradeCost(nextLv);

		// Gold is cast to long before comparing with the next level's cost. When short, the player
		// is offered gold via OnBuyGold. Otherwise the request is sent, and the view redraws when
		// Event_LevelUpgrade fires.
		if ( (long)PlayerDataBase.instance.gold < upgradeCost)
		{
			PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
		}
		else
		{
			m_sKillData.netLinker.RequestLevelUpgrade();
		}
	}

	private void OnBuyGold()
	{
		// In offline mode, an offline-failure popup is shown instead of the gold purchase window.
		if (OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

		Vector3 selfPosition = new Vector3(0, 0, -400);
		GoldMain.Create(m_PoupResult, selfPosition);
	}
	
	/// <summary>
	/// A single click opens the description popup for the skill at its current level. The log line
	/// appears only when the debug-log spec is on.
	/// </summary>
	private void OnClickUnit()
	{
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("///////////////////////////////////////////OnClickUnit");
		}
		if (m_IsInitialize == false)
			return;
		Rclass_DescPop.Create(m_sKillData.staticData, m_sKillData.level);
	}

	/// <summary>
	/// A double click asks whether to detach, naming the skill with its level. The popup sits at z
	/// -450, and OK calls OnDetachOK.
	/// </summary>
	private void OnDClickUnit()
	{
		if (m_IsInitialize == false)
			return;

		string skillName = Localization.instance.Get(m_sKillData.staticData.nameCode);
		skillName = string.Format(skillName, (int)m_sKillData.level);
		PopUp.Create(new Vector3(0,0,-450), PopUp.eStyle.OkCancel, gameObject, "OnDetachOK", string.Empty, "DetachSkill", skillName);
	}

	private void OnDetachOK()
	{
		// Detaching goes through the car's net linker, not the skill's.
		m_CarData.netLinker.RequestDetachSkill(m_sKillData);
	}
}
