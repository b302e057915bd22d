/*
 * Fills a UIGrid with XClassSkillUnit slots made from the skillItem prefab, one per owned or
 * unowned skill, and keeps them in itemList. Init must store the car data before AddItem, since
 * each slot uses it for its event subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using Skill;

public class XclassAddInventorySkillItem : MonoBehaviour {
	public GameObject skillItem;
	protected CarDynamicData m_CarDynamicData;
    public List<XClassSkillUnit> itemList = new List<XClassSkillUnit>();

    public void Init(CarDynamicData carDynamicData) {
		m_CarDynamicData = carDynamicData;
	}

	/// <summary>
	/// Each slot's Reset unsubscribes its events before the list is cleared; the slot GameObjects
	/// are not destroyed here.
	/// </summary>
	public void Reset()
	{
		m_CarDynamicData = null;

		foreach( XClassSkillUnit skillitem in itemList)
		{
			skillitem.Reset();
		}
		itemList.Clear();		
	}
	
	public void AddItem(SkillDynamicData skillDynamicData)
	{
		XClassSkillUnit skillItem = _MakeAndAddItemUnit();
		
		itemList.Add( skillItem);
		
		skillItem.SetCarDynamicData( m_CarDynamicData);
		
		skillItem.InitHaveSkill( skillDynamicData);
	}
	
	public void AddItem( Skill.SkillData skillData)
	{
		XClassSkillUnit skillItem = _MakeAndAddItemUnit();
		
		itemList.Add( skillItem);
		
		skillItem.SetCarDynamicData( m_CarDynamicData);
		
		skillItem.InitDontHaveSkill( skillData);
	}
	
	public void RepositionGride()
	{
		this.GetComponent<UIGrid>().Reposition();
	}
	
	private XClassSkillUnit _MakeAndAddItemUnit()
	{
		GameObject itemU = Instantiate( this.skillItem) as GameObject;
		itemU.transform.parent = this.transform;
		itemU.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
		// New slots sit at unit scale and z -20 under this object; the grid arranges them only
		// when RepositionGride is called.
		itemU.transform.localPosition = new Vector3( 0.0f, 0.0f, -20.0f);
		
		XClassSkillUnit skillItem = itemU.GetComponent<XClassSkillUnit>();
		skillItem.SetCarDynamicData( m_CarDynamicData);
		
		return skillItem;
	}

    public void AddItemList(XClassSkillUnit unit)
    {
        itemList.Add(unit);
    }

    public void RemoveItemList()
    {
        foreach (XClassSkillUnit unit in itemList)
        {
            unit.Reset();
        }
        itemList.Clear();
    }

    public void UpdateItemData()
    {
        RemoveItemList();
    }
}
