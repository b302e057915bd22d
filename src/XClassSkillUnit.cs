/*
 * Drives one skill slot of a car in one of two modes: an owned skill (SkillDynamicData) with
 * upgrade, attach and detach, or an unowned skill (static SkillData) that can be bought.
 * InitHaveSkill or InitDontHaveSkill sets m_CurSlotType, fills labels and sprites and subscribes
 * to the matching net-linker events; Reset unsubscribes according to the current mode.
 * SetCarDynamicData must run before either Init, since buy, attach and detach events live on the
 * car's net linker. Button handlers open popups whose confirm step calls back by method name, and
 * completion events redraw the slot or turn it from unowned to owned.
 */
using UnityEngine;
using NetData;
using Skill;
using static PopupStd;


public class XClassSkillUnit : MonoBehaviour
{
	public enum eInvenLabel
	{
		SkillName = 0,
		SkillDesc,
		SkillCost,
		SkillUpGradeCost,
		SkillMaxLv,
		count,
	};
	
	public enum eInvenCostSprite
	{
        CostCoin = 0,
       	CostTrophy,
       	count,
	};
	
	public enum eInvenObjs
	{
		BtnBuy = 0,
		BtnUpgrade,
		EquipAltertBox,
		count
	};
	
	public enum eSlotType
	{
		HaveSkill=0,
		DontHaveSkill,
		MaxCount,
	};
	
	public UILabel[] m_InvenLabels;
	public UISprite[] m_InvenSprits;
    public UISprite[] m_CostSprite;
    public UISprite m_SkillSprite;
    public UISprite m_NewTagSprite;
	public GameObject[] m_InvenObjs;
	
	protected CarDynamicData m_CarDynamicData;
	protected Skill.SkillData m_DontHaveSkillData;
	protected SkillDynamicData m_HaveSkillData;
	
	protected PopupStd.ResultHandle m_PoupResult;
    /// <summary>
    /// MaxCount marks a slot that has not been initialised; Reset does nothing while it holds.
    /// </summary>
    protected eSlotType m_CurSlotType = eSlotType.MaxCount;
	
	public void SetCarDynamicData( CarDynamicData carDynamicData)
	{
		m_CarDynamicData = carDynamicData;
	}
	
	void Start()
	{	
		// Created in Start and handed to GoldMain when gold is bought; OnPopupResult ignores the
		// result.
		m_PoupResult = new PopupStd.ResultHandle( OnPopupResult);
	}
	
	void OnPopupResult( PopupResult Result)
	{
	}
	
	#region DontHaveSkillSlot
	/// <summary>
	/// Overwrites m_DontHaveSkillData but leaves any earlier m_HaveSkillData reference in place.
	/// </summary>
	public void InitDontHaveSkill( Skill.SkillData skillData)
	{
		m_CurSlotType = eSlotType.DontHaveSkill;
		
		m_DontHaveSkillData = skillData;
		
		_UpdateDontHaveSkillUI();
		
		AddEventListenerDontHaveSkill();
	}
	
	public void ResetDontHaveSkill()
	{
		RemoveEventListenerDontHaveSkill();
		
		m_DontHaveSkillData = null; 
	}	 
	#endregion
	
	#region HaveSkillSlot
	public void InitHaveSkill( SkillDynamicData skillData)
	{
		m_CurSlotType = eSlotType.HaveSkill;
		
		m_DontHaveSkillData = null; 
		
		m_HaveSkillData = skillData;
		
		_UpdateHaveSkillUI();
		
		AddEventListenerHaveSkill();
	}
	
	/// <summary>
	/// Only unsubscribes; m_HaveSkillData stays set.
	/// </summary>
	protected void ResetHaveSkill()
	{
		RemoveEventListenerHaveSkill();
	}
	#endregion
	
	public void Reset()
	{
		_ResetCurrentSlotTypeState();
	}

	protected void _ResetCurrentSlotTypeState()
	{
		if( m_CurSlotType == eSlotType.MaxCount)
		{
			return;
		}
		
		if( m_CurSlotType == eSlotType.HaveSkill)
		{
			ResetHaveSkill();
		}
		else
		{
			ResetDontHaveSkill();
		}		
	}

	/// <summary>
	/// Hides both cost sprites and the first inventory sprite, then shows index 0 (CostCoin) with
	/// its inventory sprite for owned skills and gold purchases, or index 1 (CostTrophy) for any
	/// other purchase cost.
	/// </summary>
	private void SetCostType(){
        m_CostSprite[0].alpha = 0f;
        m_InvenSprits[0].alpha = 0f;
        m_CostSprite[1].alpha = 0f;

		if(m_CurSlotType == eSlotType.HaveSkill)
		{
            m_CostSprite[0].alpha = 1f;
            m_InvenSprits[0].alpha = 1f;
			return;
		}
		else
		{
			if(m_DontHaveSkillData.buyCostType == Skill.SkillDefines.eUpgradeCost.Gold){
                m_CostSprite[0].alpha = 1f;
                m_InvenSprits[0].alpha = 1f;
            } else {
                m_CostSprite[1].alpha = 1f;
            }
		}
		
	}
	
	#region PrivateMethod
	/// <summary>
	/// Sends the upgrade request at once, without the confirm popup and gold check that
	/// OnSkillUpgrade and OnSkillUpgradeOK go through.
	/// </summary>
	private void OnClickUpgrade()
	{
		if( m_CurSlotType != eSlotType.HaveSkill)
		{
			Debug.LogWarning( "call error");
			return;
		}
			
		m_HaveSkillData.netLinker.RequestLevelUpgrade();
	}

	protected void _UpdateDontHaveSkillUI()
	{
		_UpdateStateDataUI( m_DontHaveSkillData );
		
		NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.BtnBuy], true);	
		NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.BtnUpgrade], false);	
		NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.EquipAltertBox], false);
		
		m_InvenLabels[(int)eInvenLabel.SkillMaxLv].alpha= 0.0f;

		// Unowned skills take their name from the localisation key nameCode + "_NoneLv".
		string nameNone = Localization.instance.Get( m_DontHaveSkillData.nameCode + "_NoneLv");
		m_InvenLabels[(int)eInvenLabel.SkillName].text= nameNone;	
		m_InvenLabels[(int)eInvenLabel.SkillCost].text=	m_DontHaveSkillData.buyCost.ToString();
		
		SetCostType();
	}
	
	protected void _UpdateStateDataUI( Skill.SkillData skillData)
	{	
		m_SkillSprite.spriteName = skillData.iconFileName;
        m_NewTagSprite.alpha = 0.0f;
		
		// The description comes from the first entry of actionResultDataList only, so the list
		// needs at least one entry.
		string descriptionCode = SkillDefines.GetAbilityDescriptionCode( skillData.actionData.actionResultDataList[0].abilityType);
		string descriptionText = Localization.instance.Get( descriptionCode);
		
		m_InvenLabels[(int)eInvenLabel.SkillDesc].text = descriptionText;
        if(skillData.isNewSkill)
            m_NewTagSprite.alpha = 1.0f;
	}
	
	/// <summary>
	/// The buy button is always hidden here; below max level the upgrade button shows with the cost
	/// for GetNextLevel, while at max level the max-level label shows instead and the cost label is
	/// left untouched.
	/// </summary>
	protected void _UpdateHaveSkillUI()
	{
		NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.BtnBuy], false);
		
		_UpdateStateDataUI( m_HaveSkillData.staticData);
		
		if( m_HaveSkillData.isEquipSkill == true)
		{
			NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.EquipAltertBox], true);			
		}
		else
		{
			NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.EquipAltertBox], false);			
		}
		
		// The localised name is used as a format string with the skill level as its argument.
		string SkillText = string.Format( Localization.instance.Get( m_HaveSkillData.staticData.nameCode), m_HaveSkillData.level);
		m_InvenLabels[(int)eInvenLabel.SkillName].text= SkillText;
	
		if( m_HaveSkillData.IsMaxLevel())
		{
			NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.BtnUpgrade], false);			
			
			m_InvenLabels[(int)eInvenLabel.SkillMaxLv].alpha= 1.0f;
		}
		else
		{	
			NGUITools.SetActive( m_InvenObjs[(int)eInvenObjs.BtnUpgrade], true);			

			m_InvenLabels[(int)eInvenLabel.SkillMaxLv].alpha = 0.0f;
			
			int nextLevel = m_HaveSkillData.GetNextLevel();
			int cost = m_HaveSkillData.staticData.GetUpgradeCost( nextLevel);
			m_InvenLabels[(int)eInvenLabel.SkillUpGradeCost].text = cost.ToString();	
		}
		
		SetCostType();
	}
	
	private void OnBuySkill()
	{
		if( m_CurSlotType == eSlotType.HaveSkill)
		{
			Debug.LogWarning( "call error");
			return;
		}
		
		bool isCheck= true;
		
		// Gold-priced skills are checked against gold and all others against trophies; a shortfall
		// opens a popup offering to buy that currency instead of the purchase confirmation.
		if( m_DontHaveSkillData.buyCostType == Skill.SkillDefines.eUpgradeCost.Gold)
		{
			if( PlayerDataBase.instance.gold < m_DontHaveSkillData.buyCost)
			{
				Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
				// The popup receives this GameObject and a string naming the method of this class
				// its confirm leads to, so these strings must match the handler names.
				PopUp.Create( pos, PopUp.eStyle.OkCancel, this.gameObject, "OnBuyGold", string.Empty, "GoldEmpty", new object[]{});
				
				isCheck= false;
			}	
		}
		else
		{
			if( PlayerDataBase.instance.trophy < m_DontHaveSkillData.buyCost)
			{
				Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
				PopUp.Create( pos, PopUp.eStyle.OkCancel, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy", new object[]{});
				
				isCheck= false;
			}
		}
		
		if( isCheck)
		{
			string SkillText = Localization.instance.Get( m_DontHaveSkillData.nameCode + "_NoneLv");
			
			Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
			PopUp.Create( pos, PopUp.eStyle.OkCancel, this.gameObject, "OnSkillBuyOK", string.Empty, "BuySkill", new object[]{ SkillText});
		}
	}
	
	private void OnBuyTrophy()
	{
		// In offline mode the shop is not opened; the offline failure popup appears instead.
		if(OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}
		
		Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
		ShopTrophy.Create( pos);
	}
	
	private void OnSkillBuyOK()
	{
		m_CarDynamicData.netLinker.RequestBuySkill( m_DontHaveSkillData);
	}
	
	private void OnSkillUpgrade()
	{
		if( m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning( "call error");
			return;
		}
		
		string SkillText = Localization.instance.Get( m_HaveSkillData.staticData.nameCode + "_NoneLv");
		
		Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
		PopUp.Create( pos, PopUp.eStyle.OkCancel, this.gameObject, "OnSkillUpgradeOK", string.Empty, "SkillUpgradeAlertMessage", new object[]{ SkillText});
	}
	
	private void OnSkillUpgradeOK()
	{
		if( m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning( "call error");
			return;
		}
		
		// The cost is looked up for the next level and compared to gold only; a shortfall offers
		// the gold shop instead of sending the request.
		int cost = m_HaveSkillData.staticData.GetUpgradeCost( m_HaveSkillData.GetNextLevel());
		
		if( PlayerDataBase.instance.gold < cost)
		{
			Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
			PopUp.Create( pos, PopUp.eStyle.OkCancel, this.gameObject, "OnBuyGold", string.Empty, "GoldEmpty", new object[]{});
			
			return;
		}
		
		m_HaveSkillData.netLinker.RequestLevelUpgrade();
	}
	
	private void OnBuyGold()
	{
		if(OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}
		
		Vector3 pos = new Vector3 ( 0, 0, -400.0f);
		GoldMain.Create( m_PoupResult, pos);		
	}
	
	/// <summary>
	/// Double click toggles equipping: unowned skills get a notice, equipped skills ask for detach
	/// confirmation, unequipped ones are attached without a popup.
	/// </summary>
	private void OnDBClickUnit()
	{
		if( m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
			PopUp.Create( pos, PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, "CantEquipSkill", new object[]{});
			return;
		}
		
		if( m_HaveSkillData.isEquipSkill == true)
		{
			string SkillText = Localization.instance.Get( m_HaveSkillData.staticData.nameCode);
			SkillText = string.Format( SkillText, m_HaveSkillData.level);
			
			Vector3 pos = new Vector3( 0.0f, 0.0f, -450.0f);
			PopUp.Create( pos, PopUp.eStyle.OkCancel, this.gameObject, "OnDetachOK", string.Empty, "DetachSkill", new object[]{ SkillText});
		}
		else
		{
			m_CarDynamicData.netLinker.RequestAttachSkill( m_HaveSkillData);
		}	
	}

	private void OnDetachOK()
	{
		m_CarDynamicData.netLinker.RequestDetachSkill( m_HaveSkillData);
	}

	private void OnClickUnit()
	{
		if( m_CurSlotType == eSlotType.HaveSkill)
		{
			Rclass_DescPop.Create( m_HaveSkillData.staticData, m_HaveSkillData.level);
		}
		else
		{
			// Unowned skills open the description popup at level 0.
			Rclass_DescPop.Create( m_DontHaveSkillData, 0);
		}
	}
	
	private void OnSkillAttchOK()
	{
		if( m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning( "call error");
			return;
		}
		
		m_CarDynamicData.netLinker.RequestAttachSkill( m_HaveSkillData);
	}
	
	private void OnSkillDetachOK()
	{
		if( m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning( "call error");
			return;
		}
		
		m_CarDynamicData.netLinker.RequestDetachSkill( m_HaveSkillData);
	}
	
	private void OnCompleteBuySkill( DataNetLinkerResult result, Skill.SkillData skillDynamicData)
	{		
		// The buy event is raised on the car's net linker, which each subscribed unowned slot of
		// that car hears, so only the slot whose skill index matches reacts.
		if( skillDynamicData.index != m_DontHaveSkillData.index)
		{
			return;
		}
		
		if( result.isSuccess == false)
		{
			return;
		}
		
		// On success the slot switches mode: it fetches the new inventory entry, drops the buy
		// subscription and re-initialises as an owned skill, which subscribes the owned-skill
		// events.
		SkillDynamicData newSkillData = m_CarDynamicData.skillData.GetInventorySkillData( m_DontHaveSkillData.index);
		
		ResetDontHaveSkill();
		
		InitHaveSkill( newSkillData);
	}
	
	/// <summary>
	/// No index check is needed because this event comes from this skill's own net linker.
	/// </summary>
	private void OnCompleteLevelUpgrade( DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{		
		if( result.isSuccess == false)
		{
			return;
		}
		
		_UpdateHaveSkillUI();
	}
	
	private void OnCompleteAttachSkill( DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{		
		// Attach and detach events come from the car's net linker and reach each subscribed owned
		// slot of the car, hence the index filter.
		if( m_HaveSkillData.index != skillDynamicData.index)
		{
			return;
		}
		
		if( result.isSuccess == false)
		{
			return;
		}
		
		_UpdateHaveSkillUI();
	}
	
	private void OnCompleteDetachSkill( DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{		
		if( m_HaveSkillData.index != skillDynamicData.index)
		{
			return;
		}
		
		if( result.isSuccess == false)
		{
			return;
		}
		
		_UpdateHaveSkillUI();
	}
	#endregion
	
	#region ListenerMethod
	private void AddEventListenerDontHaveSkill()
	{
		m_CarDynamicData.netLinker.Event_BuySkill += new CarDynamicDataNetLinker.EventHandle_BuySkill(OnCompleteBuySkill);
	}
	
	private void RemoveEventListenerDontHaveSkill()
	{
		// Removal works with a new delegate instance because C# delegates compare equal when
		// target and method match.
		m_CarDynamicData.netLinker.Event_BuySkill -= new CarDynamicDataNetLinker.EventHandle_BuySkill(OnCompleteBuySkill);
	}
	
	/// <summary>
	/// Level upgrades are heard on the skill's net linker, attach and detach on the car's;
	/// RemoveEventListenerHaveSkill must undo the same three.
	/// </summary>
	private void AddEventListenerHaveSkill()
	{		
		m_HaveSkillData.netLinker.Event_LevelUpgrade += new SkillDynamicDataNetLinker.EventHandle_LevelUpgrade(OnCompleteLevelUpgrade);
		
		m_CarDynamicData.netLinker.Event_AttachSkill += new CarDynamicDataNetLinker.EventHandle_AttachSkill(OnCompleteAttachSkill);		
		m_CarDynamicData.netLinker.Event_DetachSkill += new CarDynamicDataNetLinker.EventHandle_DetachSkill(OnCompleteDetachSkill);
	}
	
	private void RemoveEventListenerHaveSkill()
	{		
		m_HaveSkillData.netLinker.Event_LevelUpgrade -= new SkillDynamicDataNetLinker.EventHandle_LevelUpgrade(OnCompleteLevelUpgrade);
		
		m_CarDynamicData.netLinker.Event_AttachSkill -= new CarDynamicDataNetLinker.EventHandle_AttachSkill(OnCompleteAttachSkill);		
		m_CarDynamicData.netLinker.Event_DetachSkill -= new CarDynamicDataNetLinker.EventHandle_DetachSkill(OnCompleteDetachSkill);
	}
	#endregion
}
