/*
 * Acts as the per-car entry point for buying, attaching and detaching skills. It checks local
 * conditions, passes valid requests to a fresh CarDynamicDataNetProcessor, and reports the
 * outcomes through three events. The processor raises those events through the SendEvent methods.
 * Init must have linked the owning car (CarDynamicData.Build does this), since the attach check
 * and the processor read carDynamicData.
 */
using UnityEngine;

public class CarDynamicDataNetLinker
{
    public delegate void EventHandle_BuySkill(DataNetLinkerResult result, Skill.SkillData skillDynamicData);
    public delegate void EventHandle_AttachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData);
    public delegate void EventHandle_DetachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData);

    protected CarDynamicData m_CarData;

    public CarDynamicDataNetLinker()
    {
    }

    public void Init(CarDynamicData carData)
    {
        m_CarData = carData;
    }

    public CarDynamicData carDynamicData
    {
        get
        {
            return m_CarData;
        }
    }

	public void RequestBuySkill(Skill.SkillData skillData)
	{
		CarDynamicDataNetProcessor netProcessor = CarDynamicDataNetProcessor.MakeInstance();
		netProcessor.RequestBuySkill(this, skillData);
	}

	public void RequestAttachSkill(SkillDynamicData skillDynamicData)
    {
		CarSkillData carSkillData = this.carDynamicData.skillData;
		// When every addition slot is already full, this shows a popup and raises the attach event
		// with a failure result right away. No network request is sent.
		if (carSkillData.GetAddtionEquipSkillCount() >= SkillDefines.ms_AddtionSkillMaxCount)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "SKILL_NOT_EMPITY_SLOT");
			SendEventAttachSkill(DataNetLinkerResult.Make(false, "SKILL_NOT_EMPITY_SLOT"), skillDynamicData);
			return;
		}

		CarDynamicDataNetProcessor netProcessor = CarDynamicDataNetProcessor.MakeInstance();
        netProcessor.RequestAttachSkill(this, skillDynamicData);
    }

    public void RequestDetachSkill(SkillDynamicData skillDynamicData)
    {
		// A skill in the Origin slot cannot be detached. This logs an error and reports failure
		// without contacting the server.
		if (skillDynamicData.staticData.slotType == SkillDefines.eSlotType.Origin)
		{
			UnityEngine.Debug.LogError("call error");
			SendEventDetachSkill(DataNetLinkerResult.Make(false, "ER_XXXX"), skillDynamicData);
			return;
		}

		CarDynamicDataNetProcessor netProcessor = CarDynamicDataNetProcessor.MakeInstance();
        netProcessor.RequestDetachSkill(this, skillDynamicData);
    }

    //================================================================================================
    public event EventHandle_BuySkill Event_BuySkill;
    public event EventHandle_AttachSkill Event_AttachSkill;
    public event EventHandle_DetachSkill Event_DetachSkill;

    /// <summary>
    /// Each SendEvent method does nothing when no handler is subscribed.
    /// </summary>
    public void SendEventBuySkill(DataNetLinkerResult result, Skill.SkillData skillData)
    {
        if (Event_BuySkill != null)
            Event_BuySkill(result, skillData);
    }
    public void SendEventAttachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
    {
        if (Event_AttachSkill != null)
           Event_AttachSkill(result, skillDynamicData);
    }
    public void SendEventDetachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
    {
        if (Event_DetachSkill != null)
            Event_DetachSkill(result, skillDynamicData);
    }
}
