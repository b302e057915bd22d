/*
 * Connects one skill to the server level-up request and reports the outcome through
 * Event_LevelUpgrade. Init must be called first, which SkillDynamicData.Build does. carData must
 * be set before a request, because the processor reads its index. A skill already at max level
 * gets a failed result right away, with no network call.
 */
using UnityEngine;

using Skill;

public class SkillDynamicDataNetLinker
{
    #region Constructor

    public void Init( SkillDynamicData skillData )
    {
		m_SkillData = skillData;
    }
	
	public void RequestLevelUpgrade()
	{
		if (m_SkillData.IsMaxLevel() == true)
			SendLevelUpgrade( DataNetLinkerResult.Make( false, "ER_XXXX" ), m_SkillData );
		else
		{
			// Each request creates its own processor object, which removes itself when the request
			// ends.
			SkillDynamicDataNetProcessor netProcessor = SkillDynamicDataNetProcessor.MakeInstance();
			netProcessor.RequestLevelUpgrade( this );
		}
	}
	
	public void SendLevelUpgrade( DataNetLinkerResult result, SkillDynamicData skillDynamicData )
	{
		// Results are dropped if no listener is attached at that moment.
		if (null != Event_LevelUpgrade)
			Event_LevelUpgrade (result, skillDynamicData );
	}

	#endregion Constructor

    #region Member variable

	public delegate void EventHandle_LevelUpgrade( DataNetLinkerResult result, SkillDynamicData skillDynamicData );
	public event EventHandle_LevelUpgrade Event_LevelUpgrade;

	public SkillDynamicData    skillData
	{ get { return m_SkillData; } }

	public CarDynamicData	 carData
	{
		get { return m_CarData; }
		set { m_CarData = value; }
	}

	protected SkillDynamicData	m_SkillData;
	protected CarDynamicData	m_CarData;

	#endregion Member variable
}
