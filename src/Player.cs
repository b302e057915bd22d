using System.Collections;
using UnityEngine;
using static CRSystem;

/// <summary>
/// The player's car and the race loop: it drives, scrolls the road by moveLength, burns oil, meets
/// the traffic and items, keeps the score, and at the end reports the race and opens the results.
/// One instance lives across scenes; Init readies it for a race and Clear stops it.
/// </summary>
public class Player : Obf_Player
{
	public enum eDriverType
	{
		Hando = 13,
		Napoli = 14,
	}

	static Player ms_Instance;
	public static Player instance
	{
		get
		{
			// Built here only if no Player has woken yet; it is kept across scene loads.
			if (ms_Instance == null)
			{
				GameObject singleton = new GameObject("Player");
				DontDestroyOnLoad(singleton);
				ms_Instance = singleton.AddComponent<Player>();
			}
			return ms_Instance;
		}
	}

	// Seconds an item lasts before the driver's extra keep time, and the emergency oil offer.
	const float ms_NitroTime = 3.0f;
	const float ms_TurboTime = 3.0f;
	const float ms_ShadowTime = 5.0f;
	const float ms_MagnetTime = 8.0f;
	const float ms_EmergencyWait = 3.0f;

	public PlayerAbility Ability;
	public PlayerEquipItem ItemOption;
	public EffectManager effectManager;
	public InGameNumeric numeric;
	public Tutorial_InGame tutorial_InGame;
	public TimeAttackManager m_TimeAttackManager;
	public GameObject m_ResultManager;
	public AudioSource[] mainBgmSound = new AudioSource[0];
	public AudioSource shieldSound;
	public AudioSource[] weaponSound = new AudioSource[0];
	public AudioSource[] weaponHitSound = new AudioSource[0];
	public AudioSource bossLaserSound;
	public SortNumericSprite xmasEventPointSprite;
	public ePonyType playerType;

	public bool isGameStart;
	public bool isPause;
	public bool isTutorial;
	public bool _editEnableUI = true;
	public bool isPlayCameraRotate;
	public bool isChangeBossCamera;
	public bool isInvincibility;
	public bool TimeAttackFinishMode;
	public bool m_TimeAttack_PassPinishLine;
	public bool m_DontDestroyObj;

	public float moveLength;
	public float m_Distance;
	public float playTime;
	public float speedForAccel;
	public float bonusSpeed;
	public float oil { get { return oil_Value; } set { oil_Value = value; } }
	public float m_ShadowPowerTime;
	public int carBooster;

	public int m_Score;
	public int m_TotalScore;
	public int m_DisplayScore;
	public int m_dispScore;
	public int m_ComboScore;
	public int m_BossScore;
	public int m_combo;
	public int m_ChaChaCount;
	public int m_ChaChaComboCount;
	public int m_SuccessRival;
	public int m_RGBAdjust;
	public string jewelLastSuccessGroupKey = string.Empty;
	public int playCount;
	public int timeAttackRecord;
	public int playLevel;
	public int driverIndex;
	public int presetValue;
	public uint itemPresetUsingFlags;
	public int partsMakeBonusCount;
	public int edf;
	public long ࢦ;
	public int ecp;
	public int ebo;

	public int stageLevel;
	public bool isBossBattle;
	public bool isPlayerBossEnding;
	public bool isAfterBoss;
	public bool isFirstBossBattle = true;
	public bool isGetHiddenBoss;
	public bool isBossContinue = true;
	public bool isHideClone;
	public bool isCleanupBossEffect;
	public bool crossFadeBoss;
	public int curBossIndex;
	public int prevBossLevel;
	public float savedBossHP;
	public int bossSkillDamage;
	public int bossUnlockPoint;
	public int bossWinCount;
	public int starCount;
	public int hiddenBossPoint;
	public int hiddenBossPOPCnt;
	public int collectNum;
	public int shineCollectNum;
	public int gatherCompleteCount { get { return CRSystem.instance.gatherCompleteCount; } set { CRSystem.instance.gatherCompleteCount = value; } }
	public bool isRivalMode;
	public bool isRivalCreated;

	ChangeCamera.eType m_CameraType;
	GameObject m_Model;
	Background m_Background;
	int m_BumperCount;
	float m_MagnetTime;
	float m_ClashDelay;
	float m_ChaChaTime;
	float m_EmergencyTime;
	float m_MaxSpeed;
	int m_CrashCount;
	int m_BoostCount;
	/// <summary>
	/// Slots 0, 1 and 2 count turbo, start nitro and emergency oil; the finish report sums those
	/// three.
	/// </summary>
	int[] m_ItemUses = new int[8];
	bool m_IsFinish;

	// Names other callers use for the values above.
	public float ebg { get { return m_Distance; } }
	public float distance { get { return m_Distance; } }
	public float m_runningDistance { get { return m_Distance; } }
	public float playerPos { get { return m_Distance; } }
	public float moveSeq { get { return m_Distance; } }
	public float m_meter { get { return m_Distance; } }
	public float m_maxDist { get { return m_Distance; } }
	public float m_PlayTime { get { return m_Distance; } }
	public float m_remainDist { get { return speedForAccel; } }
	public float speedRate { get { return speedForAccel; } }
	public float ebj { get { return oil_Value; } }
	public PlayerCarData ࢽ { get { return carData; } }
	public float ebi { get { return m_ShadowPowerTime; } }
	public int ebq { get { return m_TotalScore; } }
	public bool ecd { get { return isBossBattle; } }
	public bool ࠈ { get { return isPlayerBossEnding; } }
	public string bgh { get { return carName; } }
	public string playerName { get { return carName; } }
	public ePonyType bgi { get { return playerType; } }
	public int bhl { get { return stageLevel; } }
	public int STAGE_NUMBER { get { return stageLevel; } }
	public int StagePhaseIndex { get { return stageLevel; } }
	public int StageIndex { get { return stageLevel; } }
	public int ENEMY_STAGE { get { return stageLevel; } }
	public int m_Coin { get { return coinCount; } set { coinCount = value; } }
	public int m_VictoryCount { get { return m_SuccessRival; } }
	public int m_myDriverIndex { get { return driverIndex; } set { driverIndex = value; } }
	public int driverType { get { return driverIndex; } set { driverIndex = value; } }
	public int selectedDriver { get { return driverIndex; } }
	public int clashTarget { get { return bossSkillDamage; } }
	public int stageCount { get { return bossLevel; } }
	public int alphabetCount { get { return maxAlphabetCount; } }
	public System.Collections.Generic.Dictionary<int, bool> alphabetObtained { get { return gatheringAlphabetArray; } }
	public int AddPoint { get { return m_Score; } set { m_Score = value; } }
	public CRSystem.eCarClassType playerCarClassType { get { return carClass; } }

	void Awake()
	{
		// The first Player to wake is the one kept; any later one only hands over its references
		// in Start.
		if (ms_Instance == null)
		{
			ms_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		type = eType.Player;
		mTrans = transform;
		// The word's slots, none held, for the letter display that a race makes at its start before Init.
		gatheringAlphabetArray = new System.Collections.Generic.Dictionary<int, bool>();
		// Needs CRSystem.instance at wake time, since the slot count comes from it.
		for (int i = 0; i < CRSystem.instance.DROP_ALPHABET_COUNT; i++) gatheringAlphabetArray[i] = false;
	}

	/// <summary>
	/// A Player placed in the race scene lends what the scene wired to the one that lives across
	/// scenes, and stays idle.
	/// </summary>
	void Start()
	{
		if (ms_Instance == this)
			return;
		// Only wired values are copied, so an empty slot in the scene never clears what the kept
		// Player holds.
		if (mainBgmSound.Length > 0) ms_Instance.mainBgmSound = mainBgmSound;
		if (weaponSound.Length > 0) ms_Instance.weaponSound = weaponSound;
		if (weaponHitSound.Length > 0) ms_Instance.weaponHitSound = weaponHitSound;
		if (shieldSound != null) ms_Instance.shieldSound = shieldSound;
		if (bossLaserSound != null) ms_Instance.bossLaserSound = bossLaserSound;
		if (xmasEventPointSprite != null) ms_Instance.xmasEventPointSprite = xmasEventPointSprite;
		// The scene's copy stops its Update so only the kept Player drives the race.
		enabled = false;
	}

	/// <summary>
	/// Readies a race: fresh counters, the chosen car's model and data, and the scene's managers.
	/// </summary>
	public void Init()
	{
		mTrans = transform;
		type = eType.Player;
		ResetCryptoValue();
		// The letters held at the last race's end go to the save that InitObfData restores.
		CompletedDropAlphabet();
		InitObfData();
		// HP starts full every race; ClashProcInBoss ends the race once it reaches 0.
		carHP = totalHP = 100.0f;
		mTrans.localPosition = Vector3.zero;
		targetLine = mLine = 0;
		speed = 0.0f;
		moveLength = m_Distance = playTime = speedForAccel = m_ShadowPowerTime = 0.0f;
		m_Score = m_TotalScore = m_DisplayScore = m_dispScore = m_ComboScore = m_BossScore = 0;
		m_combo = m_ChaChaCount = m_ChaChaComboCount = m_SuccessRival = edf = 0;
		starCount = hiddenBossPoint = bossWinCount = collectNum = shineCollectNum = stageLevel = 0;
		BossDataBase.instance.ClearGainUnlockPoint();
		m_BumperCount = m_CrashCount = m_BoostCount = 0;
		// A new array rather than a cleared one.
		m_ItemUses = new int[8];
		m_MagnetTime = m_ClashDelay = m_ChaChaTime = m_EmergencyTime = m_MaxSpeed = 0.0f;
		jewelLastSuccessGroupKey = string.Empty;
		isGameStart = isPause = isTutorial = m_IsFinish = false;
		isBossBattle = isPlayerBossEnding = isAfterBoss = isHideClone = isCleanupBossEffect = crossFadeBoss = false;
		isRivalMode = isRivalCreated = TimeAttackFinishMode = m_TimeAttack_PassPinishLine = m_DontDestroyObj = false;
		// Not reset here: isBossContinue is true until a boss is lost, so this carries the last
		// boss result into the next race.
		isFirstBossBattle = isBossContinue;
		carList.Clear();

		// The components are added on the first Init and kept; every race calls their Init again.
		if (Ability == null)
			Ability = gameObject.AddComponent<PlayerAbility>();
		Ability.Init();
		if (ItemOption == null)
			ItemOption = gameObject.AddComponent<PlayerEquipItem>();
		ItemOption.Init();
		// Read after Ability.Init so the race starts with the ability's bumper count.
		m_BumperCount = Ability.m_BumperCount;
		m_RGBAdjust = CustomRandom.Range(Ability.m_AddTotalScoreMin, Ability.m_AddTotalScoreMax + 1);

		LoadPlayerModel();

		// When CRSystem.eej.eeq is null the race starts with no turbo boosters.
		carBooster = (CRSystem.eej.eeq != null) ? CRSystem.eej.eeq.GetItemCount(eItemCode.Turbo) : 0;

		ResultManager result = FindObjectOfType(typeof(ResultManager)) as ResultManager;
		m_ResultManager = (result != null) ? result.gameObject : null;
		tutorial_InGame = FindObjectOfType(typeof(Tutorial_InGame)) as Tutorial_InGame;
		m_Background = FindObjectOfType(typeof(Background)) as Background;
		m_TimeAttackManager = FindObjectOfType(typeof(TimeAttackManager)) as TimeAttackManager;
		// The time attack manager is readied only in time attack play; elsewhere it may exist but
		// stays unset.
		if (m_TimeAttackManager != null && CRSystem.instance.m_PlayLevel == ePlayLevel.TimeAttack)
			m_TimeAttackManager.InitManager();
	}

	void LoadPlayerModel()
	{
		// An empty current car name keeps the carName of the last race.
		if (!string.IsNullOrEmpty(CRSystem.instance.GetCurrentCarName))
			carName = CRSystem.instance.GetCurrentCarName;
		CarDynamicData data = CarInfoManager.instance.GetCarDataByName(carName);
		if (data != null)
		{
			carIndex = data.index;
			carClass = data.userCarClassType;
		}
		// The model is kept across races; only after ReleasePlayerModel is one built again for the
		// current carName.
		if (m_Model == null)
		{
			GameObject asset = AssetBundleManager.instance.GetResourceGameObject(carName, string.Format("Player_{0}_{1}", carName, carClass));
			// A car whose bundle is not loaded gets the blank player model, as a loaded bundle gives it.
			if (asset == null)
				asset = Resources.Load("AssetBundle/Player") as GameObject;
			m_Model = Instantiate(asset) as GameObject;
			m_Model.transform.parent = mTrans;
			m_Model.transform.localPosition = Vector3.zero;
			m_Model.transform.localRotation = Quaternion.identity;
		}
		baseData = m_Model.GetComponentInChildren<BaseData>();
		carData = m_Model.GetComponentInChildren<PlayerCarData>();
		effectManager = m_Model.GetComponentInChildren<EffectManager>();
		mCollider = null;
		if (baseData != null)
			baseData.ResetLink();
		// Class data is copied only when both the car's record and its PlayerCarData exist.
		if (data != null && carData != null)
		{
			CarData.InfoDB.CarData.CarClassData classData = data.currentClassData;
			carData.oilMileage = classData.oilMileage;
			carData.speedPerSecond = classData.speedPerSecond;
			carData.nextStepSpeed = classData.nextStepSpeed;
			carData.NS_SpeedPerSecond = classData.nextSpeedPerSecond;
			carData.speedLevelUp = data.speedLevel;
			carData.accelerationLevelUp = data.accelLevel;
			carData.oilmileageLevelUp = data.oilLevel;
			if (baseData != null)
			{
				// The cast drops any fraction of the class's max speed.
				baseData.maxSpeed = (int)classData.maxSpeed;
				baseData.weight = data.carWeight;
			}
		}
	}

	public void ReleasePlayerModel()
	{
		if (m_Model != null)
			Destroy(m_Model);
		m_Model = null;
		baseData = null;
		carData = null;
		effectManager = null;
	}

	/// <summary>
	/// Called by the countdown when it reaches go.
	/// </summary>
	public void GameStart()
	{
		isGameStart = true;
		// The race starts at the base speed, and UpdateSpeed accelerates from there.
		speed = Car.defaultSpeed;
		++playCount;
		CenterItemButton center = FindObjectOfType(typeof(CenterItemButton)) as CenterItemButton;
		if (center != null)
			center.SetItemCode(eItemCode.Nos);
	}

	/// <summary>
	/// Stops the race; the counters stay for the result screens until the next Init.
	/// </summary>
	public void Clear()
	{
		isGameStart = false;
		isPause = false;
		isTutorial = false;
		speed = 0.0f;
		moveLength = 0.0f;
		// Restores time in case the race stopped while paused.
		Time.timeScale = 1.0f;
		carList.Clear();
	}

	public float GetLimitMaxSpeed()
	{
		// Needs a loaded model with BaseData; UpdateSpeed calls this every frame.
		return baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor) + ItemOption.m_AddLimitSpeed;
	}

	public bool IsNitroState() { return boost_Time > 0.0f || turbo_Time > 0.0f; }
	public bool IsHyperBooster() { return turbo_Time > 0.0f; }
	public bool IsBladeWheelState() { return ItemOption.m_fBladeWheel_Duration > 0.0f && IsNitroState(); }
	public bool IsBullHornBumperState() { return ItemOption.m_fBullHornBumper_Duration > 0.0f && m_BumperCount > 0; }

	public float CalcTargetHorizon(BaseData.eDirection dir, float lineGap)
	{
		// One lane's gap gives 15, clamped to ±15, then scaled by handling: a gap of 2 with
		// handling 0.2 gives 18.
		return Mathf.Clamp(lineGap * 15.0f, -15.0f, 15.0f) * (1.0f + Ability.m_HandlingFactor);
	}

	void Update()
	{
		// moveLength is zeroed while stopped so anything reading it sees no movement.
		if (!isGameStart || isPause || isTutorial || m_IsFinish)
		{
			moveLength = 0.0f;
			return;
		}
		float dt = Time.deltaTime;
		playTime += dt;

		if (Input.GetKeyDown(KeyCode.LeftArrow)) OnMoveLeft();
		if (Input.GetKeyDown(KeyCode.RightArrow)) OnMoveRight();

		UpdateTimers(dt);
		UpdateSpeed(dt);

		// Read after UpdateSpeed so this frame's distance uses this frame's speed.
		moveLength = CalcSpeedToLength(speed);
		m_Distance += moveLength;
		if (m_Background != null)
			m_Background.SetScroll(moveLength, speed);
		m_MaxSpeed = Mathf.Max(m_MaxSpeed, speed);

		Vector3 pos = mTrans.localPosition;
		// Sideways speed follows forward speed: at 200, with no handling bonus, the car moves 4
		// units a second.
		pos.x = Mathf.MoveTowards(pos.x, targetLine * Background.lineSpace, dt * speed * 0.02f * (1.0f + Ability.m_HandlingFactor));
		mTrans.localPosition = pos;
		mLine = Mathf.RoundToInt(pos.x / Background.lineSpace);

		// Moves at least 1 a frame, or 5 times the gap a second: a gap of 100 at 60 fps moves
		// about 8.
		m_dispScore = (int)Mathf.MoveTowards(m_dispScore, m_Score, Mathf.Max(1.0f, (m_Score - m_dispScore) * dt * 5.0f));

		// Time attack burns no oil.
		if (CRSystem.instance.m_PlayLevel != ePlayLevel.TimeAttack)
			UseOil();
		// An empty tank ends the race in UseOil; nothing is taken after the finish is reported.
		if (m_IsFinish)
			return;
		UpdateMagnet(dt);
		UpdateClash();

		// The finish waits until finish mode is off and time runs at full rate again.
		if (m_TimeAttack_PassPinishLine && !TimeAttackFinishMode && Time.timeScale >= 1.0f)
			FinishRace();
	}

	void UpdateTimers(float dt)
	{
		boost_Time = Mathf.Max(0.0f, boost_Time - dt);
		turbo_Time = Mathf.Max(0.0f, turbo_Time - dt);
		m_ShadowPowerTime = Mathf.Max(0.0f, m_ShadowPowerTime - dt);
		m_MagnetTime = Mathf.Max(0.0f, m_MagnetTime - dt);
		m_ClashDelay = Mathf.Max(0.0f, m_ClashDelay - dt);
		m_ChaChaTime = Mathf.Max(0.0f, m_ChaChaTime - dt);
		// Left unclamped; only its sign matters, for invincibility and for acceleration.
		penaltyTime -= dt;
		isInvincibility = penaltyTime > 0.0f;
	}

	/// <summary>
	/// Accelerates by the car's per-second rate toward the limit, faster and past it under nitro.
	/// </summary>
	void UpdateSpeed(float dt)
	{
		float limit = GetLimitMaxSpeed();
		// The fallback rate when no car data is loaded.
		float accel = 30.0f;
		if (carData != null)
		{
			// Calc runs before currentSPS is read, so the rate fits the present speed.
			carData.Calc(speed);
			accel = carData.currentSPS;
		}
		accel *= 1.0f + Ability.m_AccelAddFactor;
		if (IsNitroState())
		{
			// Nitro lifts the limit by 40%, turbo by 60% plus the hyper booster value: a limit of
			// 200 with a bonus of 0.1 becomes 340.
			limit *= IsHyperBooster() ? 1.6f + ItemOption.m_fHyperBooster_Speedval : 1.4f;
			accel *= 4.0f;
		}
		if (penaltyTime > 0.0f)
			accel = 0.0f;
		float prev = speed;
		speed = Mathf.MoveTowards(speed, limit, accel * dt);
		// Negative while the car slows back to the limit after nitro ends.
		speedForAccel = speed - prev;
	}

	/// <summary>
	/// Burns oil by distance: a full tank lasts defaultOil * mileage * 0.75 (1200 for a mileage of 40,
	/// past the first checkpoints but short of the longer gaps of later stages).
	/// When it runs dry the emergency oil is offered for a few seconds, then the race ends.
	/// </summary>
	void UseOil()
	{
		// No oil burns during a boss battle or its three-second ending.
		if (isBossBattle || isPlayerBossEnding)
			return;
		float mileage = (carData != null) ? carData.correctedOilmileage : 0.0f;
		// A car with no mileage burns as if the mileage were 10.
		if (mileage <= 0.0f)
			mileage = 10.0f;
		if (oil_Value > 0.0f)
		{
			// A consume factor of 1 or more stops burning; the Max keeps a larger factor from
			// refilling the tank.
			oil_Value = Mathf.Max(0.0f, oil_Value - moveLength / (mileage * 0.75f) * Mathf.Max(0.0f, 1.0f - Ability.m_OilConsumeFactor));
			if (oil_Value > 0.0f)
				return;
			// Set only on the frame the tank runs dry; the next frames take the countdown below.
			m_EmergencyTime = ms_EmergencyWait;
			CenterItemButton center = FindObjectOfType(typeof(CenterItemButton)) as CenterItemButton;
			if (center != null)
				center.SetItemCode(eItemCode.Emergency);
			return;
		}
		m_EmergencyTime -= Time.deltaTime;
		// A refill from PressedEmergencyOilButton before this point puts oil back and the race
		// goes on.
		if (m_EmergencyTime <= 0.0f)
			FinishRace();
	}

	void UpdateMagnet(float dt)
	{
		if (m_MagnetTime <= 0.0f)
			return;
		float range = 15.0f + Ability.m_MagnetLength;
		// Iterates a copy of the list.
		foreach (Car car in carList.ToArray())
		{
			Item item = car as Item;
			if (item == null || item.isDestroy || !IsGold(item.itemType))
				continue;
			Vector3 pos = item.mTrans.localPosition;
			// Items any distance behind also pass this test.
			if (pos.z - mTrans.localPosition.z > range)
				continue;
			// Stops the item's own motion so it doesn't fight the pull.
			item.isSelfMove = false;
			// At speed 200 an item is pulled 90 units a second.
			item.mTrans.localPosition = Vector3.MoveTowards(pos, mTrans.localPosition, dt * (speed + 100.0f) * 0.3f);
		}
	}

	static bool IsGold(Item.eItemType itemType)
	{
		return itemType == Item.eItemType.Coin || (itemType >= Item.eItemType.Gold10 && itemType <= Item.eItemType.Gold50) ||
			(itemType >= Item.eItemType.DropGold10 && itemType <= Item.eItemType.DropGold50);
	}

	/// <summary>
	/// Touches every car and item on the road; gates (oil checkpoint, goal line) are passed by z
	/// alone, whatever the lane.
	/// </summary>
	void UpdateClash()
	{
		Bounds bounds = GetBounds();
		float myZ = mTrans.localPosition.z;
		// A copy, since a clash or a pickup can take cars off the list; the Contains test skips
		// those already gone.
		foreach (Car car in carList.ToArray())
		{
			if ((Object)car == (Object)this || !carList.Contains(car))
				continue;
			Item item = car as Item;
			if (item != null)
			{
				if (item.isDestroy)
					continue;
				bool gate = item.itemType == Item.eItemType.Oil || item.itemType == Item.eItemType.GoalLine;
				if (gate ? item.mTrans.localPosition.z <= myZ : bounds.Intersects(item.GetBounds()))
				{
					item.ClashProc(this, speed, eClashState.None);
					GetItem(item);
				}
				continue;
			}
			// After any hit, enemies are ignored for the next half second.
			if (car.type != eType.Enemy || m_ClashDelay > 0.0f || !bounds.Intersects(car.GetBounds()))
				continue;
			Vector3 myPos = mTrans.position;
			Vector3 enemyPos = car.transform.position;
			myPos.y = enemyPos.y = 0.0f;
			float angle = Mathf.Abs(Vector3.Angle(enemyPos - myPos, Vector3.forward) - 180.0f);
			// 180 is straight ahead, as in Enemy's own test.
			eClashState state = eClashState.Left;
			if (angle >= 150.0f)
				state = eClashState.Front;
			else if (angle <= 30.0f)
				state = eClashState.Back;
			else if (mTrans.localPosition.x / Background.lineSpace > car.currentLine)
				state = eClashState.Right;
			ClashProc(car, car.speed, state);
		}
	}

	/// <summary>
	/// A hit under nitro, shadow or a bumper blows the other car away; otherwise the player loses
	/// speed (front) or is pushed back a lane (side), and the other car takes the matching hit.
	/// </summary>
	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		m_ClashDelay = 0.5f;
		// Checked before the bumper, so no bumper is spent while nitro or shadow already protects.
		if (_state == eClashState.BladeWheel || IsNitroState() || m_ShadowPowerTime > 0.0f)
		{
			dest.ClashProc(this, speed, eClashState.Nitro, eDestoryEvent.Nitro);
			return;
		}
		// Bumpers are not spent on hits from behind.
		if (m_BumperCount > 0 && _state != eClashState.Back)
		{
			--m_BumperCount;
			dest.ClashProc(this, speed, eClashState.Nitro, eDestoryEvent.Bumper);
			return;
		}
		switch (_state)
		{
		case eClashState.Front:
			dest.ClashProc(this, speed, eClashState.Back);
			SlowDown(destSpeed);
			break;
		case eClashState.Back:
			dest.ClashProc(this, speed, eClashState.Front);
			break;
		case eClashState.Left:
		case eClashState.Right:
			// Both cars bounce apart: the other car to its side of the player, the player to the other.
			dest.ClashProc(this, speed, _state);
			targetLine = currentLine + (_state == eClashState.Right ? 1 : -1);
			++m_CrashCount;
			break;
		}
		if (baseData != null)
			baseData.Play(BaseData.eAnimName.damage);
		// Any hit that isn't blown away breaks the combo.
		m_combo = 0;
	}

	/// <summary>
	/// A head-on hit drops to the slower of the two cars, less what the car recovers at that speed.
	/// </summary>
	void SlowDown(float destSpeed)
	{
		++m_CrashCount;
		float recovery = (carData != null) ? carData.recovery : 1.0f;
		// Speed 200 hitting a car at 150, with recovery 0.8 and penalty 0.1, drops to 108; never
		// below the base speed.
		speed = Mathf.Max(Car.defaultSpeed, Mathf.Min(speed, destSpeed) * recovery * (1.0f - Ability.m_CrashPenaltyFactor));
		m_combo = 0;
	}

	/// <summary>
	/// Boss weapons and clones: the damage comes off carHP and the car can't speed up or be hit
	/// again for penaltyMs; at no HP left the car is out and the race ends.
	/// </summary>
	public void ClashProcInBoss(int damage, int penaltyMs, eClashState _state)
	{
		// While the last penalty runs, further boss hits do nothing.
		if (isInvincibility || m_ShadowPowerTime > 0.0f)
			return;
		carHP -= damage;
		// Milliseconds to seconds: 1500 gives 1.5.
		penaltyTime = penaltyMs * 0.001f;
		isInvincibility = true;
		speed = Mathf.Max(Car.defaultSpeed, speed * 0.7f);
		if (baseData != null)
			baseData.Play(_state == eClashState.Bomb ? BaseData.eAnimName.explosion : BaseData.eAnimName.damage);
		if (carHP <= 0.0f)
			FinishRace();
	}

	public void GetItem(Item item)
	{
		// Extra seconds added to nitro, magnet and shadow.
		float keep = Ability.m_ItemKeepDuration + ItemOption.m_ItemAddTime;
		float gold = 1.0f + Ability.m_GoldGainFactor;
		switch (item.itemType)
		{
		// The gain factor is rounded per pickup: Gold30 with a gain of 0.1 gives 33.
		case Item.eItemType.Coin: m_Coin += Mathf.RoundToInt(1 * gold); break;
		case Item.eItemType.Gold10: case Item.eItemType.DropGold10: m_Coin += Mathf.RoundToInt(10 * gold); break;
		case Item.eItemType.Gold20: case Item.eItemType.DropGold20: m_Coin += Mathf.RoundToInt(20 * gold); break;
		case Item.eItemType.Gold30: case Item.eItemType.DropGold30: m_Coin += Mathf.RoundToInt(30 * gold); break;
		case Item.eItemType.Gold50: case Item.eItemType.DropGold50: m_Coin += Mathf.RoundToInt(50 * gold); break;
		case Item.eItemType.Oil:
			// A checkpoint fills the tank and counts one more stage.
			oil_Value = Car.defaultOil;
			++stageLevel;
			break;
		case Item.eItemType.SpeedUp: speed += 50.0f; break;
		case Item.eItemType.Nitro:
			boost_Time = ms_NitroTime + keep + Ability.m_LastNitroDuration;
			++m_BoostCount;
			break;
		case Item.eItemType.Bumper: ++m_BumperCount; break;
		case Item.eItemType.Magnet: m_MagnetTime = ms_MagnetTime + keep; break;
		case Item.eItemType.Shadow: m_ShadowPowerTime = ms_ShadowTime + keep; break;
		case Item.eItemType.Barricades:
		case Item.eItemType.BombDrum:
			// Nitro and shadow pass through barricades and drums unslowed.
			if (!IsNitroState() && m_ShadowPowerTime <= 0.0f)
				SlowDown(Car.defaultSpeed);
			break;
		case Item.eItemType.Weapon:
			ItemGroup itemGroup = FindObjectOfType(typeof(ItemGroup)) as ItemGroup;
			if (itemGroup != null)
				itemGroup.GetWeaponItem(CustomRandom.Range(0, BossDataBase.instance.GetWeaponCount()));
			break;
		case Item.eItemType.Star: ++starCount; break;
		case Item.eItemType.DropAlphabet: ++drop_Count; break;
		case Item.eItemType.GoalLine: m_TimeAttack_PassPinishLine = true; break;
		}
		// Checked after the switch, so such an item also gets whatever its itemType gives.
		if (item is TimeAttackDirectionCollider && m_TimeAttackManager != null)
			m_TimeAttackManager.m_PlayerManager.m_IsDirectionCollider = true;
		else if (item is HurdleOilSpot)
		{
			++hitOiledCount;
			// SlowDown takes the lower of the two, so this drops to 0.8 of the speed times
			// recovery.
			SlowDown(speed * 0.8f);
		}
		else if (item is HurdleJewel)
		{
			jewelLastSuccessGroupKey = ((HurdleJewel)item).groupKey;
			++m_combo;
			// The nth jewel in a row gives n * 10: a run of three totals 60.
			m_ComboScore += m_combo * 10;
			m_Score += m_combo * 10;
		}
	}

	public void FailJewelCombo()
	{
		// One defence charge absorbs one failed combo.
		if (Ability.m_JewelComboDefence > 0)
		{
			--Ability.m_JewelComboDefence;
			return;
		}
		m_combo = 0;
	}

	/// <summary>
	/// A close pass at speed; passes within two seconds of each other make a chain.
	/// </summary>
	public void OnPassingSound(int side)
	{
		++m_ChaChaCount;
		if (m_ChaChaTime > 0.0f)
			m_ChaChaComboCount = Mathf.Max(m_ChaChaComboCount, ++m_combo);
		m_ChaChaTime = 2.0f;
	}

	public void PressedTurboButton()
	{
		// With no turbo boosters left the button does nothing.
		if (carBooster <= 0)
			return;
		--carBooster;
		turbo_Time = ms_TurboTime + ItemOption.m_AddAccelerateTime;
		++m_BoostCount;
		++m_ItemUses[0];
		SendUseItem(eItemCode.Turbo, true);
	}

	public void PressedNitroOfStartButton()
	{
		boost_Time = ms_NitroTime + Ability.m_LastNitroDuration;
		++m_BoostCount;
		++m_ItemUses[1];
		SendUseItem(eItemCode.Nos, true);
	}

	/// <summary>
	/// Refills the tank; an owned item is used, otherwise it is bought and used at once.
	/// </summary>
	public void PressedEmergencyOilButton(bool owned)
	{
		oil_Value = Car.defaultOil;
		m_EmergencyTime = 0.0f;
		++m_ItemUses[2];
		SendUseItem(eItemCode.Emergency, owned);
	}

	void SendUseItem(eItemCode code, bool owned)
	{
		// In offline mode no use or purchase is sent.
		if (OfflineManager.instance.isOfflineMode)
			return;
		NetQuery.NetQueryData query;
		if (owned)
		{
			NetQuery.UseItem use = new NetQuery.UseItem();
			use.Build((long)code);
			query = use;
		}
		else
		{
			NetQuery.BuyUseItem buy = new NetQuery.BuyUseItem();
			buy.Build((long)code);
			query = buy;
		}
		StartCoroutine(NetDispatcher.instance.DispatchSync(query, new NetDispatcherResult(), true));
	}

	public void GetWeaponEffect(int index)
	{
		if (effectManager != null)
			PlayParticleEffect(effectManager.nitro, true);
	}

	public void PlayWeaponSound(int index, bool isStop)
	{
		// Out-of-range indexes are ignored.
		if (index < 0 || index >= weaponSound.Length)
			return;
		if (isStop)
			weaponSound[index].Stop();
		else
			weaponSound[index].Play();
	}

	public void PlayWeaponSound(BossWeaponRail.eRailType railType, bool isStop)
	{
		PlayWeaponSound((int)railType, isStop);
	}

	public void PlayWeaponHitSound(int index)
	{
		if (index >= 0 && index < weaponHitSound.Length)
			weaponHitSound[index].Play();
	}

	// ---- boss ----

	public void SetBossReady(int bossIndex)
	{
		curBossIndex = bossIndex;
		isBossBattle = true;
		crossFadeBoss = true;
		// The boss level as it stood when the battle was readied.
		prevBossLevel = bossLevel;
	}

	public void OnBossStart()
	{
		crossFadeBoss = false;
		isChangeBossCamera = true;
	}

	public void OnBossResult(bool isSuccess, int bossIndex, int level, float bossHP, int line)
	{
		isBossBattle = false;
		isChangeBossCamera = false;
		isPlayerBossEnding = true;
		isCleanupBossEffect = true;
		isHideClone = true;
		isAfterBoss = true;
		isBossContinue = isSuccess;
		// After a loss the boss keeps the HP it had left.
		savedBossHP = isSuccess ? 0.0f : bossHP;
		if (isSuccess)
		{
			++bossWinCount;
			BossDataBase.instance.SetBossUnlockPoint(bossIndex, level);
			// Level 2 gives 3000.
			int point = (level + 1) * 1000;
			m_BossScore += point;
			m_Score += point;
			++hiddenBossPOPCnt;
			ItemGroup itemGroup = FindObjectOfType(typeof(ItemGroup)) as ItemGroup;
			if (itemGroup != null)
				itemGroup.ScatterBossReward(line, true);
		}
		// For three seconds after a boss, isPlayerBossEnding keeps UseOil from burning.
		StartCoroutine(EndBoss());
	}

	IEnumerator EndBoss()
	{
		yield return new WaitForSeconds(3.0f);
		isPlayerBossEnding = false;
		// Only boss play ends the race after a boss; other modes drive on.
		if (CRSystem.instance.m_PlayLevel == ePlayLevel.Boss)
			FinishRace();
	}

	// ---- rival ----

	public void OnRivalStart()
	{
		isRivalMode = true;
		isRivalCreated = true;
	}

	public void OnRivalResult(EnemyRival.ResultRecord result)
	{
		if (!isRivalMode)
			return;
		isRivalMode = false;
		isRivalCreated = false;
		// A runaway or unknown result gives nothing.
		if (result != EnemyRival.ResultRecord.Fail_Runaway && result != EnemyRival.ResultRecord.Unkown)
		{
			++m_SuccessRival;
			// The cast drops any fraction of the rival bonus.
			m_Score += 1000 + (int)ItemOption.m_AddRivalScoreFactor;
		}
	}

	// ---- letters ----

	public void ObtainAlphabet(int index)
	{
		SetGatheringAlphabet(index);
	}

	// A completed word starts a new one.
	public void SaveGatherState()
	{
		ResetDropAlphabet();
	}

	// ---- pause, tutorial, camera ----

	public void PauseGame(bool pause)
	{
		isPause = pause;
		Time.timeScale = pause ? 0.0f : 1.0f;
	}

	void PressedPauseButton() { PauseGame(true); }
	void PressedContinuePlayButton() { PauseGame(false); }

	public void EnableTutorial() { isTutorial = true; }
	public void DisableTutorial() { isTutorial = false; }

	public void InGameTutorialVisible(bool visible)
	{
		if (tutorial_InGame != null)
			NGUITools.SetActive(tutorial_InGame.gameObject, visible);
	}

	void OnShowTutorial(TutorialManager.eMessageType messageType)
	{
		TutorialManager manager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
		if (manager != null)
			manager.Show(messageType);
	}

	void OnShowTutorial_Old(TutorialManager.eMessageType messageType)
	{
		OnShowTutorial(messageType);
	}

	void OnLanding() { }

	public void SetCameraType(ChangeCamera.eType cameraType)
	{
		m_CameraType = cameraType;
		// Saved under "CameraType" so the choice outlasts the session.
		PlayerPrefs.SetInt("CameraType", (int)cameraType);
	}

	void OnPressCamera()
	{
		// Wraps before Boss, so the button never picks the boss camera.
		SetCameraType((ChangeCamera.eType)(((int)m_CameraType + 1) % (int)ChangeCamera.eType.Boss));
	}

	void OnMoveLeft() { targetLine = currentLine - 1; }
	void OnMoveRight() { targetLine = currentLine + 1; }

	// ---- the end of the race ----

	/// <summary>
	/// Once per race: totals the score, sends the finish report (FF, or TimeAttackFinish, or the
	/// offline record) and opens the result screen.
	/// </summary>
	void FinishRace()
	{
		// Set before anything else, so a second call in the same race returns here.
		if (m_IsFinish)
			return;
		m_IsFinish = true;
		isGameStart = false;
		moveLength = 0.0f;
		ePlayLevel level = CRSystem.instance.m_PlayLevel;
		if (level == ePlayLevel.TimeAttack)
		{
			// Needs the time attack manager; the score is the timer in milliseconds, so 65.432
			// seconds gives 65432.
			m_TotalScore = (int)(m_TimeAttackManager.m_UIManager.m_TimeAttackTimer.GetPlayTime() * 1000.0f);
			timeAttackRecord = m_TotalScore;
		}
		else
		{
			m_TotalScore = CarCalculation.TotalResultScore(m_Score, 0, m_RGBAdjust, level);
		}
		m_DisplayScore = m_dispScore = m_Score;
		playLevel = m_TotalScore;
		resultReady = true;
		GlobalData.m_PlayMode = level;
		StartCoroutine(SendFinish(level));
	}

	IEnumerator SendFinish(ePlayLevel level)
	{
		// A distance of 1500 reports 3000.
		long meter = (long)(m_Distance * 2.0f);
		if (OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.SaveOfflineFF(HTTP.instance.accountSeq.ToString(), 0, m_Coin, 0, m_Score, 0, m_TotalScore, 0,
				carBooster, meter, (long)playTime, m_RGBAdjust, (long)m_MaxSpeed, ModeLetter(level), carClass.ToString(), (int)meter,
				m_BoostCount, drop_Count, bossWinCount, starCount, m_ChaChaCount, m_ChaChaComboCount, m_combo, m_CrashCount,
				stageLevel, m_SuccessRival, false, m_ItemUses, edf);
			// Offline, the coins are added locally.
			PlayerDataBase.instance.Gold += m_Coin;
		}
		else
		{
			NetQuery.NetQueryData query;
			if (level == ePlayLevel.TimeAttack)
			{
				NetQuery.TimeAttackFinish finish = new NetQuery.TimeAttackFinish();
				finish.Build(ModeLetter(level), carIndex, 0, 0, meter, (long)m_MaxSpeed, m_Score, m_ChaChaComboCount, m_Coin, m_TotalScore,
					ࢦ, m_CrashCount, 0, 0, 0, string.Empty, m_ChaChaCount, m_SuccessRival, false);
				query = finish;
			}
			else
			{
				NetQuery.FF ff = new NetQuery.FF();
				ff.Build(meter, (long)m_MaxSpeed, currentLine, m_ItemUses[0] + m_ItemUses[1] + m_ItemUses[2], carIndex, (long)m_Distance,
					m_CrashCount, m_Coin, ModeLetter(level), (long)playTime, m_ChaChaCount, m_combo, m_ComboScore, m_Score, ࢦ,
					carClass.ToString(), m_TotalScore, meter, m_BossScore, m_SuccessRival, string.Empty, false, m_BoostCount,
					carBooster, m_RGBAdjust, m_Score, stageLevel, (int)oil_Value, driverIndex, false, m_ChaChaComboCount, bossWinCount,
					drop_Count, edf);
				query = ff;
			}
			NetDispatcherResult result = new NetDispatcherResult();
			// Waited on, so the gold is settled before the result screen opens.
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, result, true));
			// The time attack's answer gives the gold after its grade's prize; a race's gives none.
			if (result.isSuccess)
				PlayerDataBase.instance.Gold = level == ePlayLevel.TimeAttack ? result.GetReciveData<NetRecive.TimeAttackFinish>().remainGoldAmt : PlayerDataBase.instance.Gold + m_Coin;
		}
		// The result screen opens whether or not the report succeeded.
		if (m_ResultManager != null)
		{
			NGUITools.SetActive(m_ResultManager, true);
			m_ResultManager.GetComponent<ResultManager>().InitResult();
		}
	}

	static string ModeLetter(ePlayLevel level)
	{
		switch (level)
		{
		case ePlayLevel.Boss: return "B";
		case ePlayLevel.TimeAttack: return "T";
		case ePlayLevel.Huddle: return "H";
		}
		// Every other level reports as "N".
		return "N";
	}
}
