/*
 * Wraps an equipment item's static table data with per-instance state (reinforce level, grade,
 * server id and sub options) and derives the option values used or shown for the item. Build must
 * run first: it stores the static data, clears the state through Reset and then initialises the
 * sub option data with this instance. The main option value grows with grade and reinforce level,
 * or shrinks for Second units, while sub option values scale with the reinforce level; the Desc
 * variants turn rate values into percent for display.
 */
using UnityEngine;
using NetData;
using LitJson;

public class EquipItemDynamicData
{
    private EquipItem.EquipItemData m_StaticData;
	protected int m_reinforceLV;
	protected bool m_isReinforceequip;
    private EquipItemDefines.eItemGrade m_ItemGrade = EquipItemDefines.eItemGrade.MAX_COUNT_GRADE;
    private EquipItem.ItemSubOptionData m_SubOptionData = new EquipItem.ItemSubOptionData();
    protected string m_serverindex= string.Empty;
	
    /// <summary>
    /// Reset runs before the sub options are initialised, so Init sees a zero reinforce level and
    /// an empty SID; the method always returns true.
    /// </summary>
    public bool Build( EquipItem.EquipItemData StaticData)
    {
        m_StaticData = StaticData;

        Reset();
        
        m_SubOptionData.Init( this);

        return true;
    }
    
    /// <summary>
    /// Clears sub options, reinforce level and SID; itemGrade and isReinforceequip keep their
    /// values.
    /// </summary>
    public void Reset()
    {
        m_SubOptionData.Reset();
        
        reinforceLV= 0;
		SID= string.Empty;
    }
	
	public void ReinforceUP()
	{
		reinforceLV++;
	}
	
	public int reinforceLV
	{
		get{return m_reinforceLV;}
		set{ m_reinforceLV= value;}
	}
	
    public EquipItemDefines.eItemGrade itemGrade
    {
        get { return m_ItemGrade; }
		set { m_ItemGrade = value; }
    }
    
        
    public EquipItem.ItemSubOptionData subOptionData
    {
        get { return m_SubOptionData; }
    }

    public EquipItem.EquipItemData staticData
    {
        get { return m_StaticData; }
    }

    /// <summary>
    /// Reads through m_StaticData, so it throws NullReferenceException until Build has stored
    /// static data.
    /// </summary>
    public int index
    {
        get
        {
            return m_StaticData.index;
        }
    }
	
	public string SID
	{
		get
        {
            return m_serverindex;
        }
		set
		{
			m_serverindex = value;
		}
	}
	
		
	public bool isReinforceequip
	{
		get
		{
			return m_isReinforceequip;
		}
		set
		{
			m_isReinforceequip= value;
		}
	}
	
	/// <summary>
	/// gradeCount is 3 minus the grade's enum value, so grade 1 gives 2. With BaseVal 10,
	/// Grade_flucteVal 1, Reinforce_flucteVal 0.5 and reinforceLV 2, a Second unit yields 10 - 2 -
	/// 1 = 7 and any other unit 10 + 2 + 1 = 13.
	/// </summary>
	public float GetMainOptionValue()
	{
		float gradeCount = 4 - (int)m_ItemGrade - 1;
		
		if( staticData.mainOption.UnitType == EquipItemDefines.eUnitType.Second)
		{
			return staticData.mainOption.BaseVal - ( staticData.mainOption.Grade_flucteVal * gradeCount) - ( staticData.mainOption.Reinforce_flucteVal * reinforceLV);
		}
		else
		{
			return staticData.mainOption.BaseVal + ( staticData.mainOption.Grade_flucteVal * gradeCount) + ( staticData.mainOption.Reinforce_flucteVal * reinforceLV);	
		}		
	}
	
	/// <summary>
	/// Same sum as GetMainOptionValue, but for units other than Second it is multiplied by 100
	/// unless the option type is AddWeight, MachineGun or RocketDamage; a sum of 0.05 is then shown
	/// as 5.
	/// </summary>
	public float GetMainOptionValueDesc()
	{
		float gradeCount = 4 - (int)m_ItemGrade - 1;
		
		if( staticData.mainOption.UnitType == EquipItemDefines.eUnitType.Second)
		{
			return staticData.mainOption.BaseVal - ( staticData.mainOption.Grade_flucteVal * gradeCount) - ( staticData.mainOption.Reinforce_flucteVal * reinforceLV);
		}
		else
		{
			if( staticData.mainOption.mainOptionType == EquipItemDefines.eMainOptionType.AddWeight
				|| staticData.mainOption.mainOptionType == EquipItemDefines.eMainOptionType.MachineGun
				|| staticData.mainOption.mainOptionType == EquipItemDefines.eMainOptionType.RocketDamage)
			{
				return staticData.mainOption.BaseVal + ( staticData.mainOption.Grade_flucteVal * gradeCount) + ( staticData.mainOption.Reinforce_flucteVal * reinforceLV);
			}
			else
			{
				return ( staticData.mainOption.BaseVal + ( staticData.mainOption.Grade_flucteVal * gradeCount) + ( staticData.mainOption.Reinforce_flucteVal * reinforceLV)) * 100.0f;	
			}
		}
	}
	
	/// <summary>
	/// Level 0 returns the raw value and any higher level multiplies by the level, so levels 0 and
	/// 1 give the same result; OptionVal 2 at level 3 gives 6.
	/// </summary>
	public float GetOptionVal_1()
	{
        if (reinforceLV == 0)
        {
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_1).OptionVal;
        }
        else
        {
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_1).OptionVal * reinforceLV;
        }
	}
	
	public float GetOptionVal_2()
	{
        if (reinforceLV == 0)
        {
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_2).OptionVal;
        }
        else
        {
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_2).OptionVal * reinforceLV;
        }
	}

    public float GetOptionVal_Desc_1()
    {
        // Returns 0 when the first sub option is absent, before any of its fields are read.
        if( subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_1) == null)
        {
            return 0;
        }
        
        // Only Rate units are scaled to percent here, and option 2's display value below is
        // scaled the same way.
        float rateType = 1.0f;
        if( subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_1).UnitType == EquipItemDefines.eUnitType.Rate)
            rateType = 100.0f;

        if (reinforceLV == 0)
        {
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_1).OptionVal * rateType;
        }
        else
        {
            // Example: a Rate option of 0.02 at reinforce level 3 shows 0.02 * 3 * 100 = 6.
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_1).OptionVal * reinforceLV * rateType;
        }  
    }

    public float GetOptionVal_Desc_2()
    {
        if( subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_2) == null)
        {
            return 0;
        }
        
        float rateType = 1.0f;
        if( subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_2).UnitType == EquipItemDefines.eUnitType.Rate)
            rateType = 100.0f;

        if (reinforceLV == 0)
        {
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_2).OptionVal * rateType;
        }
        else
        {
            return subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_2).OptionVal * reinforceLV * rateType;
        }           
    }
}
