/*
 * Holds the player's copy of one skill: a reference to its static definition plus the current
 * level and an array position. Build must run before use, because index and the level checks read
 * the static data. Build also points the owned net linker back at this object. Level changes stay
 * local unless they go through the net linker's upgrade request.
 */
using UnityEngine;

using Skill;

public class SkillDynamicData
{
    #region Constructor

    public bool		Build( Skill.SkillData StaticData )
    {
		m_StaticData = StaticData;
		m_NetLinker.Init( this );

		return true;
    }
	
    #endregion Constructor

    #region Member variable

	public int index
	{ get { return m_StaticData.index; } } 

	public int level
	{
		get { return m_Level; }
		set { m_Level = value; }
	}

	public bool		IsMaxLevel()
	{
		// True once the level reaches or passes maxLevel.
		if (m_Level < m_StaticData.maxLevel)
			return false;
		return true;
	}
	
	public int		GetNextLevel()
	{
		// Caps at maxLevel. With maxLevel 5, level 4 gives 5 and level 5 stays 5, so
		// IncrementLevel at the cap changes nothing.
		if (m_Level >= m_StaticData.maxLevel)
			return m_Level;
		return m_Level + 1;
	}
	
	public void		IncrementLevel()
	{
		m_Level = GetNextLevel();
	}

	public Skill.SkillData staticData
	{ get { return m_StaticData; } }	

	public int	arrayIndex
	{
		get { return m_ArrayIndex; }
		set { m_ArrayIndex = value; }
	}

	public SkillDynamicDataNetLinker netLinker
	{ get { return m_NetLinker; } }

	/// <summary>
	/// Backed by m_IsNewSkill, not m_IsEquipSkill.
	/// </summary>
	public bool	isEquipSkill
	{
		get { return m_IsNewSkill; }
		set { m_IsNewSkill = value; }
	}
    #endregion
    #region Member variable

	protected Skill.SkillData		m_StaticData = null;

	protected bool						m_IsEquipSkill = false;
	protected bool						m_IsNewSkill = false;

	/// <summary>
	/// A skill starts at level 1, and the array position starts at -1 until it is assigned.
	/// </summary>
	protected int						m_Level = 1;
	private int							m_ArrayIndex = -1;

	private	SkillDynamicDataNetLinker	m_NetLinker = new SkillDynamicDataNetLinker();

    #endregion Member variable
}
