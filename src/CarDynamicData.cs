/*
 * Keeps one player's state for one car on top of a static catalogue record: the owned and
 * mission-cleared flags, the current class, three tuning levels, a sequence number and a trial
 * count, plus a skill container and a network linker that both point back to this object. Build
 * must run first, because Reset and most properties read the static record. Build stores the
 * record, resets the state, sets the class to the record's start class and wires the skill data
 * and the linker to this car. Each ability value is the current class's base value plus a
 * per-level step from CarInfoManager times the tuning level. Setting userCarClassType also
 * refreshes the cached class data, so class changes should go through that property.
 */
using UnityEngine;

public class CarDynamicData
{
	//-----------------------------------------------------------------------
	CarData.InfoDB.CarData			m_StaticData;
	CarData.InfoDB.CarData.CarClassData m_StaticCarClassData;

	//-----------------------------------------------------------------------
	CRSystem.eCarClassType	m_eUserCarClassType = CRSystem.eCarClassType.MAX_COUNT_CLASS; // 기본은 가장 구린 차로 설정해 준다.

	// 튜닝
	bool	m_IsUserComplateMission = false;
	/// <summary>
	/// Stays -1 until a caller assigns arrayIndex; nothing in this class reads it otherwise.
	/// </summary>
	int		m_ArrayIndex = -1;
	bool	m_IsUserHaveCar = false;

	/// <summary>
	/// The Is*MaxTuneup checks and the Next* getters treat 3 as the top level. The setters do not
	/// clamp, so they accept any int.
	/// </summary>
	int		m_AccelLevel = 0;
	int		m_SpeedLevel = 0;
	int		m_OilLevel = 0;

	long	m_CarSeq = 0;

	int m_trialCount;

	CarSkillData m_SkillData = new CarSkillData();

	CarDynamicDataNetLinker m_NetLinker = new CarDynamicDataNetLinker();

	//-----------------------------------------------------------------------

	public CarDynamicData()
	{
	}

	/// <summary>
	/// m_StaticData must be assigned before Reset, because Reset reads eStartClassType from it. The
	/// start class is then set a second time here, and this method always returns true.
	/// </summary>
	public bool Build(CarData.InfoDB.CarData StaticData)
	{
		m_StaticData = StaticData;
		Reset();
		userCarClassType = m_StaticData.eStartClassType;
		m_SkillData.Init(this);
		m_NetLinker.Init(this);
		return true;
	}

	/// <summary>
	/// Clears the flags, the tuning levels and every skill list, and returns the class to the start
	/// class, which also reloads the cached class data. carSeq, arrayIndex and trialCount are left
	/// unchanged.
	/// </summary>
	public void Reset()
	{
		m_IsUserComplateMission = false;
		m_IsUserHaveCar = false;

		this.accelLevel = 0;
		this.speedLevel = 0;
		this.oilLevel = 0;

		m_SkillData.Reset();

		userCarClassType = m_StaticData.eStartClassType;
	}

	/// <summary>
	/// Subtracting 1 from the enum moves the car to the next class, the same step
	/// GetUserNextLevelClassType takes. No limit check is done here, so callers can consult
	/// IsMaxClassType first. All three tuning levels restart at 0.
	/// </summary>
	public void ClassUp()
	{
		userCarClassType = userCarClassType - 1;
		this.accelLevel = 0;
		this.speedLevel = 0;
		this.oilLevel = 0;
	}

	// ================================================================================================
	public bool IsUserClassType(CRSystem.eCarClassType ClassType)
	{
		if (ClassType != this.userCarClassType)
			return false;

		return true;
	}

	public bool	IsMaxClassType()
	{
		if (m_eUserCarClassType == Glocalization.instance.spec.limiteClassLevel)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the current class minus 1. When the car already sits at the spec's limit class, it
	/// returns the current class unchanged.
	/// </summary>
	public CRSystem.eCarClassType GetUserNextLevelClassType()
	{
		CRSystem.eCarClassType eNextLevelType = this.userCarClassType;
		if (eNextLevelType != Glocalization.instance.spec.limiteClassLevel)
		{
			eNextLevelType = eNextLevelType - 1;
		}

		return eNextLevelType;
	}

	public bool IsAccelMaxTuneup()
	{
		// Any level of 3 or more counts as maxed.
		if (m_AccelLevel < 3)
			return false;

		return true;
	}

	public bool IsSpeedMaxTuneup()
	{
		if (m_SpeedLevel < 3)
			return false;

		return true;
	}

	public bool IsOilMaxTuneup()
	{
		if (m_OilLevel < 3)
			return false;

		return true;
	}

	/// <summary>
	/// A tuning type other than the three handled here yields 0.
	/// </summary>
	public int GetTuneLevel(CRSystem.eTurningType eTuneType)
	{
		int iLevel = 0;
		if (eTuneType == CRSystem.eTurningType.Acceleration)
			iLevel = m_AccelLevel;
		else if (eTuneType == CRSystem.eTurningType.Speed)
			iLevel = m_SpeedLevel;
		else if (eTuneType == CRSystem.eTurningType.Oil)
			iLevel = m_OilLevel;

		return iLevel;
	}

	public bool IsPosibleSellCar()
	{
		// These two names are compared exactly and case-sensitively; any other car can be sold.
		if (carName == "Taegeuk")
			return false;

		if (carName == "AVEO")
			return false;

		return true;
	}

	public float GetCurrentEarlyAccelAbility()
	{
		return GetEarlyAccelAbility(m_AccelLevel);
	}

	/// <summary>
	/// Clamping to 3 means that at level 3 the next value equals the current value.
	/// </summary>
	public float GetNextEarlyAccelAbility()
	{
		return GetEarlyAccelAbility(Mathf.Min(m_AccelLevel + 1, 3));
	}

	public float GetCurrentLateAccelAbility()
	{
		return GetLateAccelAbility(m_AccelLevel);
	}

	public float GetNextLateAccelAbility()
	{
		return GetLateAccelAbility(Mathf.Min(m_AccelLevel + 1, 3));
	}

	public float GetCurrentMaxSpeedAbility()
	{
		return GetMaxSpeedAbility(m_SpeedLevel);
	}

	public float GetNextMaxSpeedAbility()
	{
		return GetMaxSpeedAbility(Mathf.Min(m_SpeedLevel + 1, 3));
	}

	public float GetCurrentOilMileageAbility()
	{
		return GetOilMileageAbility(m_OilLevel);
	}

	public float GetNextOilMileageAbility()
	{
		return GetOilMileageAbility(Mathf.Min(m_OilLevel + 1, 3));
	}

	/// <summary>
	/// For example, a speedPerSecond of 10 with lvEarlyAcceleration at 0.5 gives 10 + 0.5 * 2 = 11
	/// at level 2. The other three ability methods follow the same base-plus-step pattern.
	/// </summary>
	public float GetEarlyAccelAbility(int Level)
	{
		return currentClassData.speedPerSecond + CarInfoManager.lvEarlyAcceleration * Level;
	}

	public float GetLateAccelAbility(int Level)
	{
		return currentClassData.nextSpeedPerSecond + CarInfoManager.lvLateAcceleration * Level;
	}

	public float GetMaxSpeedAbility(int Level)
	{
		return currentClassData.maxSpeed + CarInfoManager.lvSpeed * Level;
	}

	public float GetOilMileageAbility(int Level)
	{
		return currentClassData.oilMileage + CarInfoManager.lvOilmileage * Level;

	}

	/// <summary>
	/// A tuning type other than the three handled here yields false.
	/// </summary>
	public bool IsMaxTuneup(CRSystem.eTurningType eTuneType)
	{
		bool bIsMax = false;

		if (eTuneType == CRSystem.eTurningType.Acceleration)
			bIsMax = IsAccelMaxTuneup();
		else if (eTuneType == CRSystem.eTurningType.Speed)
			bIsMax = IsSpeedMaxTuneup();
		else if (eTuneType == CRSystem.eTurningType.Oil)
			bIsMax = IsOilMaxTuneup();
		
		return bIsMax;
	}

	/// <summary>
	/// Returns true only when all three levels have reached 3.
	/// </summary>
	public bool IsMaxTuneup()
	{
		if (IsAccelMaxTuneup() == false || IsSpeedMaxTuneup() == false || IsOilMaxTuneup() == false)
			return false;
		else
			return true;
	}

	private bool IsComplateTuneup()
	{
		if (IsMaxClassType() == true)
			return false;

		if (IsMaxTuneup() == false)
			return false;

		return false;
	}

	// ================================================================================================

	public bool isLockState
	{
		// The car is locked only when it is not owned, is a mission car, and its mission has not
		// been completed.
		get
		{
			if (isHaveCar == true)
				return false;

			if (m_StaticData.isMission == false)
				return false;

			if (m_IsUserComplateMission == true)
				return false;
			return true;
		}
	}

	public int index
	{
		get { return m_StaticData.carIndex; }
	}

	public string carName
	{
		get { return m_StaticData.carName; }
	}

	/// <summary>
	/// For example, a carName of AVEO gives "CarName_AVEO".
	/// </summary>
	public string carNameCode
	{
		get
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("CarName_");
			builder.Append(carName);
			return builder.ToString();
		}
	}

	public bool isRobot
	{
		get { return m_StaticData.isRobot; }
	}

	public bool isHaveCar
	{
		get { return m_IsUserHaveCar; }
		set { m_IsUserHaveCar = value; }
	}

	public bool isMission
	{
		get { return m_StaticData.isMission; }
	}

	public int missionType
	{
		get { return m_StaticData.missionType; }
	}

	public CRSystem.eCarClassType userCarClassType
	{
		get { return m_eUserCarClassType; }
		// Changing the class reloads the matching class data, so every ability getter immediately
		// uses the new class's base values.
		set
		{
			m_eUserCarClassType = value;
			m_StaticCarClassData = m_StaticData.GetCarClassData(m_eUserCarClassType);
		}
	}

	public int carWeight
	{
		get { return currentClassData.carWeight; }
	}

	public CarData.InfoDB.CarData.CarClassData currentClassData
	{
		get
		{
			// Loads the class data lazily if the setter has not filled it yet.
			if (m_StaticCarClassData == null)
			{
				m_StaticCarClassData = m_StaticData.GetCarClassData(m_eUserCarClassType);
			}
			return m_StaticCarClassData;
		}
	}

	public bool IsComplateMission
	{
		get { return m_IsUserComplateMission; }
		set { m_IsUserComplateMission = value; }
	}

	public CarData.InfoDB.CarData staticData { get { return m_StaticData; } }
	public long carSeq { get { return m_CarSeq; } set { m_CarSeq = value; } }
	public int accelLevel
	{
		get { return m_AccelLevel; }
		set { m_AccelLevel = value; }
	}

	public int speedLevel
	{
		get { return m_SpeedLevel; }
		set { m_SpeedLevel = value; }
	}

	public int oilLevel
	{
		get { return m_OilLevel; }
		set { m_OilLevel = value; }
	}

	public bool		isGotyaEvent					{ get { return m_StaticData.isGotyaEvent; } }
	public int		gotyaCost						{ get { return m_StaticData.gotyaCost; } }
	public int		gotyaRetryCost					{ get { return m_StaticData.gotyaRetryCost; } }
	public int		unlockTrophy					{ get { return m_StaticData.unlockTrophy; } }
	public int		costGold						{ get { return m_StaticData.costGold; } }
	public bool		isPremium						{ get { return m_StaticData.isPremium; } }
	public bool		isNewCar						{ get { return m_StaticData.isNewCar; } }
	public bool		isEventCar						{ get { return m_StaticData.isEventCar; } }
	public bool		isRivalCar						{ get { return m_StaticData.isRivalCar; } }
	public bool		isViewStore						{ get { return m_StaticData.isViewStore; } }
	public bool		isPossibleTradeCar				{ get { return m_StaticData.isPossibleTradeCar; } }
	public int arrayIndex
	{
		get { return m_ArrayIndex; }
		set { m_ArrayIndex = value; }
	}

	public string				carIconAtlasName		{ get { return m_StaticData.carIconAtlasName; } }

	// skill
	public CarSkillData			skillData				{ get { return m_SkillData; } }
	public CarDynamicDataNetLinker netLinker			{ get { return m_NetLinker; } }

	public int					trialCount				{ get { return m_trialCount; } set { m_trialCount = value; } }

	/// <summary>
	/// Produces "Player_" + car name + "_" + the class enum's name.
	/// </summary>
	public string GetFullName()
	{
		string carfullname = "Player_" + this.carName.ToString() + "_" + this.userCarClassType.ToString();
		return carfullname;
	}
}
