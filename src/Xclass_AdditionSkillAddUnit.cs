/*
 * Shows the car's equipped Addtion-slot skills in a grid of three XClassAddtionSkillUnit slots.
 * Init stores the car, subscribes to its attach and detach events, creates the slots and fills
 * them; each successful attach or detach redraws all slots.
 */
using UnityEngine;
using System.Collections.Generic;
using NetData;
using Skill;

public class Xclass_AdditionSkillAddUnit : MonoBehaviour {
	
	public GameObject additionSkillUnit ;
    protected CarDynamicData m_CarData;
    
	private List<XClassAddtionSkillUnit> m_UnitArray = new List<XClassAddtionSkillUnit>();

	public void Init( CarDynamicData carData)
	{
        m_CarData = carData;

        _AddEventListener();
		
		_MakeUnits();
		
		_UpdateUI();
	}
	
	void _MakeUnits()
	{
        // Three slots are created on each call, so calling Init again adds three more.
        for( int i = 0; i < 3; i++)
        {
            GameObject itemU = Instantiate( additionSkillUnit) as GameObject;
            itemU.transform.parent = this.transform;
            itemU.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
            itemU.transform.localPosition = new Vector3( 0.0f, 0.0f, -1.0f);

            XClassAddtionSkillUnit skillUnit = itemU.GetComponent<XClassAddtionSkillUnit>();

            m_UnitArray.Add(skillUnit);
        }

        RepositionGride();
    }

    public void RepositionGride()
    {
        this.GetComponent<UIGrid>().Reposition();
    }

    void _UpdateUI()
	{
		// All slots are reset first, so slots beyond the equipped count stay empty: two equipped
		// skills fill slots 0 and 1 and leave slot 2 reset.
		_ResetUnitAll();
		
        List<SkillDynamicData> skillContainer = m_CarData.skillData.GetEquipSkillContainer( SkillDefines.eSlotType.Addtion);
		
		if( skillContainer.Count == 0)
		{
			return;
		}
		
		// More equipped skills than slots logs an error and leaves every slot reset.
		if( m_UnitArray.Count < skillContainer.Count)
		{
			Debug.LogError( "Xclass_AdditionSkillAddUnit._UpdateUI");
			return;
		}
		
        for (int i = 0; i < skillContainer.Count; ++i)
        {
            m_UnitArray[i].Init( m_CarData, skillContainer[i]);
        }
	}
	
	public void _ResetUnitAll()
	{
		foreach( XClassAddtionSkillUnit unit in m_UnitArray)
		{
			unit.Reset();
		}
	}
	
	/// <summary>
	/// Unsubscribes and resets the slots, then forgets them; their GameObjects remain children of
	/// this object.
	/// </summary>
	public void Reset()
	{
        _RemoveEventListener();
		_ResetUnitAll();
		
		m_UnitArray.Clear();
	}

    #region NetLink
    protected void _AddEventListener()
    {
        m_CarData.netLinker.Event_AttachSkill += new CarDynamicDataNetLinker.EventHandle_AttachSkill(OnEventAttachSkill);
        m_CarData.netLinker.Event_DetachSkill += new CarDynamicDataNetLinker.EventHandle_DetachSkill(OnEventDetachSkill);
    }

    protected void _RemoveEventListener()
    {
        m_CarData.netLinker.Event_AttachSkill -= new CarDynamicDataNetLinker.EventHandle_AttachSkill(OnEventAttachSkill);
        m_CarData.netLinker.Event_DetachSkill -= new CarDynamicDataNetLinker.EventHandle_DetachSkill(OnEventDetachSkill);
    }

    /// <summary>
    /// Refreshes for any attached skill, whatever slot type it belongs to, since the whole equipped
    /// list is read again.
    /// </summary>
    protected void OnEventAttachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
    {
        if (result.isSuccess == false)
        {
            return;
        }

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("/////////////////////////////////////////////OnEventAttachSkill");
        }

        _UpdateUI();
    }

    protected void OnEventDetachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
    {
        if (result.isSuccess == false)
        {
            return;
        }

        _UpdateUI();
    }
    #endregion
}
