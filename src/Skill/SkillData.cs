/*
 * Parses skill definitions from JSON rows. SkillData reads a skill's index, type, slot, costs and
 * asset names, then passes its nested ActionData object to ActionData. ActionData builds one
 * ActionResultData per entry of ActionResultArray. Each ActionResultData keeps the coefficients of
 * one effect and turns a skill level into a value, reading the level cap from SkillDataBase. The
 * classes read JSON only during Build and expose the results through read-only properties.
 */
using UnityEngine;

namespace Skill
{
	public class ActionResultData
	{
		//------------------------------------------------------
		protected SkillDefines.eAbilityType				m_eAbilityType;
		protected float									m_ValueTotalFactor;
		protected float									m_ValueBase;
		protected float									m_ValueLvFactor;
		protected SkillDefines.eUnitType				m_UnitType;
		
		//------------------------------------------------------
		public ActionResultData()
		{
		}
		
		/// <summary>
		/// Every key is read without a presence check, and the two enum fields are mapped from
		/// their strings by SkillDefines.StrToEnum.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			string value = string.Empty;
			
			value = jsObject.GetString("AbilityType");
			m_eAbilityType = SkillDefines.StrToEnum.GetAbilityType( value );
			
			m_ValueTotalFactor = jsObject.GetFloat("va_TotalFactor");
			m_ValueBase = jsObject.GetFloat("va_Base");
			m_ValueLvFactor = jsObject.GetFloat("va_LvFactor");
			
			value = jsObject.GetString("UnitType");
			m_UnitType = SkillDefines.StrToEnum.GetUnitType( value );
			
			return true;
		}
		
		public SkillDefines.eAbilityType	abilityType					{		get {return m_eAbilityType;}			}
		
		public float						valueTotalFactor			{		get {return m_ValueTotalFactor;}		}
		public float						valueBase					{		get {return m_ValueBase;}				}
		public float						valueLvFactor				{		get {return m_ValueLvFactor;}			}
		
		public SkillDefines.eUnitType		UnitType					{		get {return m_UnitType;}				}
		
		//-----------------------------------------------
		public float GetAbilityValue(int Level, int AddSkillLevel = 0)
		{
			// Only the base level is clamped to the cap of 3 from SkillDataBase, and reading
			// instance loads that database if needed. AddSkillLevel is added after the clamp, so
			// it can push past the cap. Example: TotalFactor 2, Base 10, LvFactor 5, Level 5 and
			// AddSkillLevel 1 give 2 * (10 + (3 + 1) * 5) = 60.
			Level = Mathf.Min(Level, SkillDataBase.instance.m_MaxSkillLevel);
			float result = m_ValueTotalFactor * (m_ValueBase + (Level + AddSkillLevel) * m_ValueLvFactor);
			return result;
		}
	}
	//--------------------------------------------------------------------------------------------------
	public class ActionData
	{
		/// <summary>
		/// Filled by Build in the order of ActionResultArray. Build only appends, so a second Build
		/// on the same instance adds rows after the existing ones.
		/// </summary>
		protected System.Collections.Generic.List<ActionResultData> m_ActionResultDataList = new System.Collections.Generic.List<ActionResultData>();
		
		//-------------------------------------
		public ActionData()
		{
		}
		
		public bool Build(JSONObject jsObject)
		{
			JSONObject[] arrayJson = jsObject.GetJSONArray("ActionResultArray");
			for(int i = 0; i < arrayJson.GetLength(0); ++i)
			{
				JSONObject	jsRow = arrayJson[i];
				ActionResultData actionResultData = new ActionResultData();
				
				if(false == actionResultData.Build(jsRow))
					continue;
				
				m_ActionResultDataList.Add(actionResultData);
			}
			
			return true;
		}
		
		public System.Collections.Generic.List<ActionResultData> actionResultDataList	{		get {return m_ActionResultDataList;}		}
	}
	//--------------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------------
	public class SkillData
	{
		protected string					m_NameCode;
		protected int						m_Index;
		protected bool						m_IsNewSkill;
		
		protected SkillDefines.eSkillType	m_eSkillType;
		protected SkillDefines.eSlotType	m_eSlotType;
		
		protected int						m_MaxLevel;
		
		protected CRSystem.eCostType		m_eBuyCostType;
		protected int						m_BuyCost;
		protected int[]						m_UpgradeCostArray;
		
		protected string					m_IconFileName;
		protected string					m_DescriptionCode;
		protected string					m_EffectFileName;
		
		/// <summary>
		/// Created together with the SkillData, so Build fills this same instance and actionData is
		/// never null.
		/// </summary>
		protected ActionData              	m_ActionData = new ActionData();  
		
		//-------------------------------------
		public SkillData()
		{
		}
		
		//-------------------------------------
		public bool Build(JSONObject jsObject)
		{
			string value = string.Empty;
			
			m_IsNewSkill = jsObject.GetBoolean("IsNewSkill");
			m_Index = jsObject.GetInt("Index");
			m_NameCode = jsObject.GetString("NameCode");
			
			value = jsObject.GetString("SkillType");
			m_eSkillType = SkillDefines.StrToEnum.GetSkillType( value );
			
			value = jsObject.GetString("SlotType");
			m_eSlotType = SkillDefines.StrToEnum.GetSlotType( value );
			
			m_MaxLevel = jsObject.GetInt("MaxLevel");
			
			// BuyCost is a nested object, and both the cost type and the amount come from it
			// rather than from the row itself.
			JSONObject jsTemp = jsObject.GetJSONObject("BuyCost");
			value = jsTemp.GetString("CostType");
			m_eBuyCostType = CRSystem.GetCostType(value);
			
			m_BuyCost = jsTemp.GetInt("Cost");
			
			m_UpgradeCostArray = jsObject.GetIntArray("UpgradeCost");
			
			m_IconFileName = jsObject.GetString("IconFileName");
			m_DescriptionCode = jsObject.GetString("DescriptionCode");
			m_EffectFileName = jsObject.GetString("EffectFileName");
			
			JSONObject jsActionData = jsObject.GetJSONObject("ActionData");
			// The result of ActionData.Build is ignored, and SkillData.Build reports true either
			// way.
			m_ActionData.Build(jsActionData);
			
			return true;
		}
		
		//--------------------------
		public int					index					{ get {return m_Index;}}
		public string				nameCode				{ get {return m_NameCode;}}
		
		public SkillDefines.eSkillType	skillType			{ get {return m_eSkillType;}}
		public SkillDefines.eSlotType	slotType			{ get {return m_eSlotType;}}
		
		public int					maxLevel				{ get {return m_MaxLevel;}}
		public CRSystem.eCostType 	buyCostType				{ get {return m_eBuyCostType;}}
		public int					buyCost					{ get {return m_BuyCost;}}
		public int GetUpgradeCost(int level) 
		{
			// Upgrade costs start at level 2: level 2 reads element 0 and level 3 reads element 1.
			// Levels below 2, or past the end of the array, return 0. For example, with two
			// entries, level 4 gives index 2 and returns 0.
			int i = level-2;
			if (m_UpgradeCostArray.Length<=i || 0>i)	return 0;

			return m_UpgradeCostArray[level-2];
		}
		
		public string				iconFileName			{ get {return m_IconFileName;}}
		public string				descriptionCode			{ get {return m_DescriptionCode;}}
		public string				effectFileName			{ get {return m_EffectFileName;}}
		
		public ActionData           actionData              { get {return m_ActionData;} }
		
		public bool isNewSkill	{ get{ return m_IsNewSkill; } }
	}
}
