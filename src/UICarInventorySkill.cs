/*
 * Builds the car's inventory list of Addition-slot skills. Each Addition skill in the skill
 * database is added once: as the car's own dynamic entry when it has one, otherwise as the static
 * entry. The grid is repositioned once, after every item is in.
 */
using UnityEngine;

public class UICarInventorySkill : MonoBehaviour
{
	public XclassAddInventorySkillItem		m_InvenSkillScrollList;

	protected CarDynamicData	m_CarData = null;


	public void Init(CarDynamicData carData)
	{
		m_CarData = carData;
		m_InvenSkillScrollList.Init(m_CarData);
		_BuildScrollList();
	}

	private void _BuildScrollList()
	{
		System.Collections.IDictionaryEnumerator e = Skill.SkillDataBase.instance.GetContainerEnumerator();
		while( e.MoveNext() )
		{
			Skill.SkillData skillData = e.Value as Skill.SkillData;
			if( skillData.slotType != SkillDefines.eSlotType.Addtion )
			{
				continue;
			}
			SkillDynamicData skillDynamicData = m_CarData.skillData.GetInventorySkillData(skillData.index);
			if( skillDynamicData != null )
			{
				m_InvenSkillScrollList.AddItem(skillDynamicData);
				continue;
			}
			m_InvenSkillScrollList.AddItem(skillData);
		}
		m_InvenSkillScrollList.RepositionGride();
	}

	public void Reset()
	{
		m_InvenSkillScrollList.Reset();
	}
}
