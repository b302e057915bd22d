/*
 * Stores one car's skills: an inventory list of owned skills, plus equip lists indexed by the slot
 * type cast to an int. Every add first checks for a duplicate skill index and rejects it with a
 * warning. Each added skill gets its netLinker.carData pointed at the owning car, so Init should
 * run before any add. AttachEquipSkill and DetachEquipSkill touch only the Addtion slot, while
 * Origin skills enter through AddOriginEquipSkill.
 */
using System.Collections;
using System.Collections.Generic;

public class CarSkillData
{
	protected CarDynamicData m_OnwerCarData;
	protected List<SkillDynamicData>[] m_EquipSkillListArray;
	protected List<SkillDynamicData> m_InventoryArray;

	public CarSkillData()
	{
		// Three lists are created, and _GetEquipSkillList indexes them by (int)slotType, so slot
		// enum values must fall between 0 and 2.
		m_EquipSkillListArray = new List<SkillDynamicData>[3];
		for (int i = 0; i < 3; i++)
		{
			m_EquipSkillListArray[i] = new List<SkillDynamicData>();
		}
		m_InventoryArray = new List<SkillDynamicData>();
	}

	public void Init(CarDynamicData carData)
	{
		m_OnwerCarData = carData;
	}

	/// <summary>
	/// Empties the lists but keeps the list objects and the owner reference.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < 3; ++i)
		{
			m_EquipSkillListArray[i].Clear();
		}
		m_InventoryArray.Clear();
	}

	//================================================================================================
	public void AddInventory(SkillDynamicData skillDynamicData)
	{
		// Skills are matched by index, so a second entry with the same index is refused.
		if (GetInventorySkillData(skillDynamicData.index) != null)
		{
			UnityEngine.Debug.LogWarning("failed same skill in container");
			return;
		}

		skillDynamicData.netLinker.carData = m_OnwerCarData;
		m_InventoryArray.Add(skillDynamicData);
	}

	public void AddOriginEquipSkill(int skillID)
	{
		// An unknown id logs a warning and adds nothing.
		Skill.SkillData staticSkillData = Skill.SkillDataBase.instance.GetSkillDataByIndex(skillID);
		if (staticSkillData == null)
		{
			UnityEngine.Debug.LogWarning("failed not found skilldata");
			return;
		}

		SkillDynamicData dynamicSkillData = new SkillDynamicData();
		dynamicSkillData.Build(staticSkillData);

		AddOriginEquipSkill(dynamicSkillData);
	}
	
	public void AddOriginEquipSkill(SkillDynamicData skillDynamicData)
	{
		if (HasEquipSkillData(skillDynamicData, SkillDefines.eSlotType.Origin))
		{
			UnityEngine.Debug.LogWarning("failed same skill in equip container");
			return;
		}

		skillDynamicData.netLinker.carData = m_OnwerCarData;
		_AddEquipSkill(skillDynamicData, SkillDefines.eSlotType.Origin);
	}

	public void AttachEquipSkill(SkillDynamicData skillDynamicData)
	{
		if (HasEquipSkillData(skillDynamicData, SkillDefines.eSlotType.Addtion))
		{
			UnityEngine.Debug.LogWarning("failed same skill in equip container");
			return;
		}
		_AddEquipSkill(skillDynamicData, SkillDefines.eSlotType.Addtion);
	}

	public void DetachEquipSkill(SkillDynamicData skillDynamicData)
	{
		// Detaching a skill that is not in the Addtion list only logs a warning.
		if (HasEquipSkillData(skillDynamicData, SkillDefines.eSlotType.Addtion) == false)
		{
			UnityEngine.Debug.LogWarning("failed");
			return;
		}

		_RemoveEquipSkill(skillDynamicData, SkillDefines.eSlotType.Addtion);
	}

	public bool HasEquipSkillData(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
	{
		List<SkillDynamicData> equipSkillList = _GetEquipSkillList(slotType);
		foreach (var skillItem in equipSkillList)
		{
			// Matches by skill index, not by object reference.
			if (skillItem.index == skillData.index)
				return true;
		}
		return false;
	}

	public IEnumerator GetEquipSkillContainerEnumerator(SkillDefines.eSlotType slotType)
	{
		List<SkillDynamicData> equipSkillList = _GetEquipSkillList(slotType);
		return equipSkillList.GetEnumerator();
	}

	public List<SkillDynamicData> GetEquipSkillContainer(SkillDefines.eSlotType slotType)
	{
		// Returns the live list itself, so changes made by the caller affect this car.
		return _GetEquipSkillList(slotType);
	}

	public int GetAddtionEquipSkillCount()
	{
		List<SkillDynamicData> equipSkillList = _GetEquipSkillList(SkillDefines.eSlotType.Addtion);
		return equipSkillList.Count;
	}

	protected void _AddEquipSkill(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
	{
		skillData.netLinker.carData = m_OnwerCarData;
		List<SkillDynamicData> equipSkillList = _GetEquipSkillList(slotType);
		equipSkillList.Add(skillData);
	}


	protected void _RemoveEquipSkill(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
	{
		List<SkillDynamicData> equipSkillList = _GetEquipSkillList(slotType);
		equipSkillList.Remove(skillData);
	}

	protected List<SkillDynamicData> _GetEquipSkillList(SkillDefines.eSlotType slotType)
	{
		return m_EquipSkillListArray[(int)slotType];
	}

	public SkillDynamicData GetInventorySkillData(int SkillID)
	{
		foreach (var skill in m_InventoryArray)
		{
			if (skill.index == SkillID)
				return skill;
		}
		return null;
	}

	public SkillDynamicData GetOriginalSkillData()
	{
		// Returns the first Origin skill, or null when none has been added.
		List<SkillDynamicData> equipSkillList = _GetEquipSkillList(SkillDefines.eSlotType.Origin);
		if (equipSkillList.Count == 0)
			return null;

		return equipSkillList[0];
	}
}
