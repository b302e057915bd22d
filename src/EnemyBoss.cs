/*
 * Runs a boss enemy each frame. It plays an entrance sequence, then fires timed attacks and skills
 * whose strength depends on stage level and the fraction of HP left, rolls a shield on each hit,
 * and flees when its time limit runs out. Movement is staged through flags: isZMove drives z
 * toward nextZMovePos and targetLine drives x, and arriving at either target starts the next step
 * of a multi-hop attack or skill. It never builds projectiles itself; it raises isMakeAttackClone
 * or isMakeSkillClone with makeCloneIndex and sets the clone AI type. Results go to
 * Player.instance and BossEnemyManager.bossTimer through _OnMissionCompleted.
 */
using UnityEngine;
using System.Collections;

public class EnemyBoss : Enemy
{
	/// <summary>
	/// Entrance stages, advanced in order by AppearBoss: run in to basicZMovePos, fire one skill at
	/// half time scale, then ease the time scale back to 1.
	/// </summary>
	enum eAppearType
	{
		ComeInRun,
		PlaySkill,
		Explosion
	};
	
	private eAppearType appearType;
	
	private bool isCompleteAppear;
	public bool isRunway;

	public bool isMakeAttackClone;
	public bool isMakeSkillClone;
	public int makeCloneIndex;

	/// <summary>
	/// Counted down by _OnProcessAI_Boss and reset to skillCoolTime whenever a skill starts. Init
	/// does not reset it, so the first countdown starts from this value.
	/// </summary>
	private float nextSkillCoolTime = 15f;
	private float skillCoolTime = 15f;
	public int attackLevel;
	private int skillLevel;
	private float nextAttackCoolTime;
	private float attackCoolTime;
	
	/// <summary>
	/// Random hops go to basicZMovePos plus twice a CustomRandom.Range(minZMove, maxZMove) offset.
	/// ReadyFireWall instead uses 23 + 2 * 4 = 31.
	/// </summary>
	private float nextZMovePos = 23f;
	private float basicZMovePos = 23f;
	
	private int minZMove = -2;
	private int maxZMove = 2;
	
	private bool isZMove;

	/// <summary>
	/// Hops left in a moving fire-ball attack. PlayMoveAttack decrements it, and MoveAttackProcess
	/// treats a value of 0 or less as the final shot.
	/// </summary>
	private bool isAttackMove;
	private int attackMoveCount;
	
	private bool isReadyMoveSkill;
	private bool isCenterMove;
	private bool isSkillMove;
	/// <summary>
	/// skillMoveCount is the number of fire walls left. skillMoveLength is the distance still to
	/// travel before the next wall, reduced each frame by the player's moveLength.
	/// </summary>
	private int skillMoveCount;
	private float skillMoveLength;
	private float bossSkillDistance;
	
	/// <summary>
	/// Repeated bombing state: curDelayTime is the gap before the next drop, and curDangerLine is
	/// the target lane in -2..2 coordinates.
	/// </summary>
	private bool isDelaySkill;
	private int delaySkillCount;
	private float curDelayTime;
	public int curDangerLine;
	
	/// <summary>
	/// Ticks down every frame once the game has started, including during the entrance.
	/// </summary>
	private float curTimeLimit;

	private float curShieldCooltime;
	private bool isCanShield = true;
	private bool isAttaking;

	public BossData myBossData = new BossData();
	public BossSkillLaser[] LaserBeamPS;
	
	public ParticleSystem[] DamageEffectPS;
	public ParticleSystem DestroyEffectPS;
	public ParticleSystem ShieldEffectPS;
	
	public int attackCloneIndex;
	public int skillCloneIndex;
	
	/// <summary>
	/// Cleared by _OnMissionCompleted. After that, ClashProc ignores hits and _Update skips the
	/// flee and AI steps.
	/// </summary>
	private bool isAliveBossAI = true;
	
	/// <summary>
	/// The values match the DamageEffectPS indexes that ClashProc plays by its type argument.
	/// ClearBossEffect stops the first two.
	/// </summary>
	public enum eDamageEffect
	{
		LaserDamage = 0,
		BombDamage,
		MaxDamageEffect
	};
	
	/// <summary>
	/// The lane argument is ignored; _InitInfo always places the boss at x 0, z 100.
	/// </summary>
	public override void Init(int _line)
	{
		_InitInfo();
		_InitSpeed();
	}
	
	void _InitInfo()
	{
		isDestroy = false;
		isExplosion = false;
		isBubble = false;
		isCheckScore = false;
		isFlat = false;
		
		curTimeLimit = bossTimeLimit;
		
		appearType = eAppearType.ComeInRun;
		isRunway = false;
		isCompleteAppear = false;
		
		m_IsDestroyBoss = false;
		
		isAliveBossAI = true;
		
		isMakeAttackClone = false;
		isMakeSkillClone = false;
		
		isAttaking = false;
		
		isCenterMove = false;
		isSkillMove = false;
		isDelaySkill = false;

		// Clamps the stage count to 4 so it can index the per-level arrays in myBossData. For
		// example, stage 6 uses level 4.
		bossLevel = Player.instance.stageCount;
		if (bossLevel > 4)
		{
			bossLevel = 4;
		}
		
		totalHP = myBossData.HP[bossLevel];
		// With isBossContinue set the boss starts at full HP; otherwise it resumes from
		// savedBossHP.
		if (Player.instance.isBossContinue)
		{
			carHP = totalHP;
		}
		else
		{
			carHP = Player.instance.savedBossHP;
		}
		Player.instance.bossSkillDamage = myBossData.skillDamage[bossLevel];

		attackCoolTime = myBossData.attackCooltime[bossLevel];
		skillCoolTime = myBossData.skillCooltime[bossLevel];
		mTrans.localPosition = new Vector3(0f, 0f, 100f);
		
		baseData.Play(BaseData.eAnimName.race, false);
		
		ClearBossEffect();
	}
	
	void ClearBossEffect()
	{
		for (int i = 0; i < 2; ++i)
		{
			DamageEffectPS[i].Stop();
		}
		 
		int count = LaserBeamPS.Length;
		for (int i = 0; i < count; ++i)
		{
			LaserBeamPS[i].OnStop();
		}
		
		DestroyEffectPS.Stop();
		ShieldEffectPS.Stop();
	}
	
	protected override void _InitSpeed()
	{
		speed = bossSpeed;
		targetSpeed = speed;
	}
	
	/// <summary>
	/// Advances at most one entrance stage per call. _Update calls it every frame until
	/// isCompleteAppear is set.
	/// </summary>
	void AppearBoss()
	{
		if (appearType == eAppearType.ComeInRun)
		{
			Vector3 pos = mTrans.localPosition;
			pos.z = Mathf.MoveTowards(pos.z, basicZMovePos, Time.deltaTime * 20f);
			mTrans.localPosition = pos;
			
			// MoveTowards never overshoots, so z stops exactly at 23. At 20 units per second, the
			// run from 100 takes 3.85 scaled seconds.
			if (pos.z <= basicZMovePos)
			{
				appearType = eAppearType.PlaySkill;
			}
		}
		else if (appearType == eAppearType.PlaySkill)
		{
			// This stage runs for a single frame, because ExplosionOtherEnemy switches to
			// Explosion at once. The skill fires while isCompleteAppear is false, which forces
			// laser level 3, bombing level 2, or a single fire wall.
			Time.timeScale = 0.5f;
			
			PlayBossSkill();
			ExplosionOtherEnemy();
		}
		else if (appearType == eAppearType.Explosion)
		{
			// Raises the time scale from 0.5 at 4 per scaled second. Reaching 1 starts the real
			// fight through OnBossStart.
			float time = Time.timeScale;
			time = Mathf.MoveTowards(time, 1f, Time.deltaTime * 4f);
			
			if (time >= 1f)
			{
				time = 1f;	
			
				Player.instance.OnBossStart();
				
				isCompleteAppear = true;
			}
			
			Time.timeScale = time;
		}
	}
	
	/// <summary>
	/// Marks every car in Car.carList with isAppearBoss. In rival mode it also reports a pass
	/// result.
	/// </summary>
	void ExplosionOtherEnemy()
	{
		int count = Car.carList.Count;
		for (int i = 0; i < count; ++i)
		{
			Car playerCar = Car.carList[i] as Car;
			playerCar.isAppearBoss = true;
		}
		
		appearType = eAppearType.Explosion;
		
		if (Player.instance.isRivalMode)
		{
			Player.instance.OnRivalResult(EnemyRival.ResultRecord.Success_Pass);
		}
	}
	
	protected override void _Update()
	{
		if (Player.instance.isGameStart == false)
			return;
		
		curTimeLimit -= Time.deltaTime;
		
		if (isCompleteAppear == false)
		{
			AppearBoss();
			return;
		}
		
		Vector3 pos = mTrans.localPosition;
		
		if (isZMove)
		{
			pos.z = Mathf.MoveTowards(pos.z, nextZMovePos, Time.deltaTime * speed * 0.03f);
			
			// The exact comparison works because MoveTowards lands exactly on its target. If a
			// fire wall is pending, finishing this hop drops it.
			if (pos.z == nextZMovePos)
			{
				isZMove = false;
				
				if (isReadyMoveSkill)
				{
					isReadyMoveSkill = false;
					
					MoveSkillProcess();
				}
			}
		}
		
		// Once the player has covered the distance, ReadyFireWall moves the boss to the wall
		// position, and arriving there calls MoveSkillProcess.
		if (isSkillMove)
		{
			float dis = skillMoveLength;
			
			dis -= Player.instance.moveLength;
			
			skillMoveLength = dis;
			
			if (skillMoveLength < 0f)
			{
				ReadyFireWall();
			}
		}
		else if (isDelaySkill)
		{
			curDelayTime -= Time.deltaTime;
			
			// The next bomb waits both for its delay and for any z hop in progress to finish.
			if (curDelayTime < 0f && isZMove == false)
			{
				DelaySkillProcess();
			}
		}
		
		// Lanes run from -2 to 2 with 0 at the centre. The cast to int truncates toward zero, so a
		// boss at 1.9 lanes still reads as lane 1 until it arrives. mLine is read from the
		// transform before this frame's x is written.
		float posX = targetLine * Background.lineSpace;
		pos.x = Mathf.MoveTowards(pos.x, posX, Time.deltaTime * speed * 0.02f);
		
		mLine = (int)(mTrans.localPosition.x / Background.lineSpace);					
					
		if (m_IsDestroyBoss)
		{
			// After the destroy effect the boss drifts by the player's travel minus 0.02 each
			// frame. Meanwhile the slowed time scale recovers, and the boss hides on reaching the
			// destroy zone.
			pos.z -= Player.instance.moveLength - 0.02f;
			mTrans.localPosition = pos;
			
			Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1f, Time.deltaTime * 4f);
			
			if (_IsDestroyZone(pos))
			{
				NGUITools.SetActive(gameObject, false);
			}
			
			return;
		}
		
		mTrans.localPosition = pos;
		
		// A beaten boss only moves through its destroy effect: no escape, attack or skill.
		if (isAliveBossAI == false)
		{
			return;
		}
		
		// 도망가기 실패.
		if (isRunway)
		{
			// z shifts by the player's per-frame travel minus the boss's own. When _IsDestroyZone
			// accepts the position, the fight is reported as a failure.
			pos.z -= Player.instance.moveLength - Car.CalcSpeedToLength(speed);
			mTrans.localPosition = pos;
			
			if (_IsDestroyZone(pos))
			{		
				_OnMissionCompleted(false);
			}
			
			return;
		}
		
		// Expiry only switches speed and sets isRunway; the flee movement starts on the next
		// frame.
		if (curTimeLimit < 0f)
		{
			speed = bossRunwaySpeed;
			targetSpeed = speed;
			
			isRunway = true;
		}		
			
		// Attack hops and the centred fire wall both wait for x arrival. PlayMoveAttack clears
		// isAttackMove synchronously, so only one MoveAttackProcess starts per arrival.
		if (targetLine == mLine)
		{
			if (isAttackMove)
			{
				StartCoroutine(MoveAttackProcess());
			}
			else if (isCenterMove)
			{
				isCenterMove = false;
				
				ReadyFireWall();
			}
		}
			
		if (isCanShield == false)
		{
			curShieldCooltime -= Time.deltaTime;
			
			if (curShieldCooltime <= 0f)
			{
				isCanShield = true;
			}
		}
		
		_OnProcessAI_Boss();
	}
	
	/// <summary>
	/// Handles one arrival of a moving attack. With hops left it fires, waits 2 s, and picks a new
	/// lane; level 6 and up aims the last move at the player's lane. With attackMoveCount 1, the
	/// first arrival fires and leaves the count at 0, then the next arrival fires the final shot,
	/// clears isAttaking and ends. So moving arrivals fire count + 1 clones.
	/// </summary>
	IEnumerator MoveAttackProcess()
	{
		if (attackMoveCount <= 0)
		{
			StartCoroutine(PlayMoveAttack());
			
			isAttaking = false;
			
			if (isZMove == false)
			{
				nextZMovePos = basicZMovePos + (CustomRandom.Range(minZMove, maxZMove) * 2);
				isZMove = true;
			}
			
			yield break;	
		}
		
		if (isZMove == false)
		{
			nextZMovePos = basicZMovePos + (CustomRandom.Range(minZMove, maxZMove) * 2);
			isZMove = true;
		}
		
		if (attackLevel < 6)
		{
			StartCoroutine(PlayMoveAttack());
			yield return new WaitForSeconds(2f);
			
			targetLine = GetOtherLine(true, currentLine);
			
			isAttackMove = true;
		}
		else
		{
			StartCoroutine(PlayMoveAttack());
			yield return new WaitForSeconds(2f);
			
			if (attackMoveCount > 0)
			{
				targetLine = GetOtherLine(true, currentLine);
			}
			else
			{
				int playerLine = Player.instance.currentLine;
				
				if (targetLine == playerLine)
				{
	    			targetLine = GetOtherLine(true, currentLine);
				}
				else
				{
					targetLine = playerLine;
				}
			}
			
			isAttackMove = true;
		}
	}
	
	/// <summary>
	/// Resets the attack cooldown and decrements the hop count before the optional 0.8 s animation,
	/// so MoveAttackProcess sees the new count after its own 2 s wait.
	/// </summary>
	IEnumerator PlayMoveAttack()
	{
		isAttackMove = false;
		nextAttackCoolTime = attackCoolTime;
		
		--attackMoveCount;

		if (myBossData.isAttackMotion)
		{
			baseData.Play(BaseData.eAnimName.attack);
			yield return new WaitForSeconds(0.8f);
		}
		
		makeCloneIndex = attackCloneIndex;
		
		isMakeAttackClone = true;
	}
	
	/// <summary>
	/// Called when the boss reaches the wall position. With skillMoveCount 2, the first wall leaves
	/// 1 and re-arms the travel distance, and the second leaves 0 and sends the boss back to
	/// basicZMovePos.
	/// </summary>
	void MoveSkillProcess()
	{
		PlayMoveSkill();
		
		if (skillMoveCount <= 0)
		{
			nextZMovePos = basicZMovePos;
			isZMove = true;
			
			return;
		}
		
		skillMoveLength = bossSkillDistance;
		
		isSkillMove = true;
	}
	
	void PlayMoveSkill()
	{
		cloneSkillAIType = eCloneAIType.CloneAITypeC;
		makeCloneIndex = skillCloneIndex;
		
		isMakeSkillClone = true;
		isSkillMove = false;
		nextSkillCoolTime = skillCoolTime;
		skillMoveLength = 0f;
		--skillMoveCount;
	}
	
	/// <summary>
	/// The count is tested before PlayDelaySkill decrements it. Level 4 with count 3 drops on the
	/// player, then two random lanes 0.2 s apart, then a final drop on the player: four in all.
	/// Level 3 aims its non-final drops at the player instead.
	/// </summary>
	void DelaySkillProcess()
	{
		if (delaySkillCount <= 0)
		{
			if (skillLevel == 4)
			{
				curDangerLine = Player.instance.currentLine;
			}
			else
			{
				curDangerLine = GetOtherLine(true, curDangerLine);
			}
			
			StartCoroutine(PlayDelaySkill());
			return;
		}
		
		if (skillLevel == 3)
		{
			curDangerLine = Player.instance.currentLine;
		}
		else
		{
			curDangerLine = GetOtherLine(true, curDangerLine);
		}
		
		// StartCoroutine runs PlayDelaySkill up to its first yield, which clears isDelaySkill.
		// Setting the flag after the call keeps the next drop armed.
		StartCoroutine(PlayDelaySkill());
		curDelayTime = 0.2f;
		isDelaySkill = true;
	}
	
	IEnumerator PlayDelaySkill()
	{
		isDelaySkill = false;
		
		nextSkillCoolTime = skillCoolTime;
		--delaySkillCount;
		
		if (myBossData.isAttackMotion)
		{
			baseData.Play(BaseData.eAnimName.skill);
			yield return new WaitForSeconds(0.5f);
		}
		
		cloneSkillAIType = eCloneAIType.CloneAITypeD;
		makeCloneIndex = skillCloneIndex;
		
		isMakeSkillClone = true;
	}
	
	/// <summary>
	/// The skill cooldown ticks even during an attack and takes priority. The attack cooldown only
	/// runs while no attack is active.
	/// </summary>
	void _OnProcessAI_Boss()
	{
		nextSkillCoolTime -= Time.deltaTime;
		
		if (nextSkillCoolTime <= 0f)
		{
			PlayBossSkill();
			return;
		}
		
		if (isAttaking)
			return;
		
		nextAttackCoolTime -= Time.deltaTime;
		
		if (nextAttackCoolTime > 0f)
			return;
		
		PlayBossAttack();
	}
	
	/// <summary>
	/// Maps the fraction of HP left and bossLevel to a clone disposition index. For example, level
	/// 3 at 40% HP gives index 2.
	/// </summary>
	void SelectAttackLevel()
	{
		float damagePercent = carHP / totalHP;
		
		int index = 0;
		switch (bossLevel)
		{
		case 0:
			if (damagePercent <= 0.5f)
			{
				index = 1;
			}
			else
			{
				index = 0;
			}
			break;
		case 1:
			if (damagePercent <= 0.3f)
			{
				index = 2;
			}
			else if (damagePercent <= 0.5f)
			{
				index = 1;
			}
			else
			{
				index = 0;
			}
			break;
		case 2:
			if (damagePercent <= 0.5f)
			{
				index = 2;
			}
			else
			{
				index = 1;
			}
			break;
		case 3:
			if (damagePercent <= 0.3f)
			{
				index = 3;
			}
			else if (damagePercent <= 0.5f)
			{
				index = 2;
			}
			else
			{
				index = 1;
			}
			break;
		case 4:
			if (damagePercent <= 0.5f)
			{
				index = 3;
			}
			else if (damagePercent <= 0.7f)
			{
				index = 2;
			}
			else
			{
				index = 1;
			}
			break;
		}
		
		CloneDisposition disposition = BossDataBase.instance.GetCloneDisposition(index);
		// Unity's integer Random.Range excludes its maximum, so the + 1 lets endIndex be chosen.
		attackLevel = UnityEngine.Random.Range(disposition.startIndex, (disposition.endIndex + 1));
	}
	
	void PlayBossAttack()
	{
		// Blocks the attack cooldown until PlayAttackMakeClone or the final hop of a moving attack
		// clears it.
		isAttaking = true;
		
		SelectAttackLevel();
		
		switch (myBossData.attackType)
		{
		case BossData.eAttackType.MakeClone:
			PlayAttackMakeClone();
			break;
		case BossData.eAttackType.FireBall:
			PlayAttackFireBall();
			break;
		}
	}
	
	void PlayAttackMakeClone()
	{
		makeCloneIndex = attackCloneIndex;
		isMakeAttackClone = true;
		nextAttackCoolTime = attackCoolTime;
		isAttaking = false;
	}
	
	/// <summary>
	/// Each level maps to SetMoveAttackProcess arguments: whether to fire in place first, how many
	/// extra hops to make, and whether the first move heads for the player's lane.
	/// </summary>
	void PlayAttackFireBall()
	{
		cloneAttackAIType = eCloneAIType.CloneAITypeB;
		
		switch (attackLevel)
		{
		case 0:
			StartCoroutine(SetMoveAttackProcess(false, 0, false));
			break;
		case 1:
			StartCoroutine(SetMoveAttackProcess(false, 0, true));
			break;
		case 2:
			StartCoroutine(SetMoveAttackProcess(true, 0, false));
			break;
		case 3:
			StartCoroutine(SetMoveAttackProcess(false, 1, true));
			break;
		case 4:
			StartCoroutine(SetMoveAttackProcess(true, 1, false));
			break;
		case 5:
			StartCoroutine(SetMoveAttackProcess(true, 1, true));
			break;
		case 6:
			StartCoroutine(SetMoveAttackProcess(false, 2, true));
			break;
		case 7:
			StartCoroutine(SetMoveAttackProcess(true, 2, true));
			break;
		}
	}
	
	/// <summary>
	/// Level 5 (true, 1, true) fires here, waits 2 s, and moves to the player's lane. Then the hop
	/// logic fires twice more, for 3 clones in total. Without curLine it heads straight for the
	/// player's lane.
	/// </summary>
	IEnumerator SetMoveAttackProcess(bool curLine, int count, bool isPlayerLine)
	{
		if (curLine)
		{		
			if (myBossData.isAttackMotion)
			{
				baseData.Play(BaseData.eAnimName.attack);
				yield return new WaitForSeconds(0.8f);
			}
			
			makeCloneIndex = attackCloneIndex;
			isMakeAttackClone = true;
			yield return new WaitForSeconds(2f);
			
			if (isPlayerLine)
			{
				targetLine = Player.instance.currentLine;
			}
			else
			{
				targetLine = GetOtherLine(true, currentLine);
			}
			
			attackMoveCount = count;
			isAttackMove = true;
		}
		else
		{
			targetLine = Player.instance.currentLine;
			attackMoveCount = count;
			isAttackMove = true;
		}
	}
	
	/// <summary>
	/// Unity's integer Random.Range excludes its maximum, so Range(2, 5) yields 2, 3 or 4. These
	/// thresholds use strict comparisons, unlike SelectAttackLevel.
	/// </summary>
	int SelectSkillLevel()
	{
		float damagePercent = carHP / totalHP;
		
		int level = 0;
		
		if (bossLevel == 0)
		{
			if (damagePercent <= 0.5f)
			{
				level = UnityEngine.Random.Range(0, 2);
			}
			else
			{
				level = 0;
			}
		}
		else if (bossLevel == 1)
		{
			if (damagePercent < 0.5f)
			{
				level = UnityEngine.Random.Range(1, 3);
			}
			else if (damagePercent < 0.7f)
			{
				level = UnityEngine.Random.Range(0, 2);
			}
			else
			{	
				level = 0;
			}
		}
		else if (bossLevel == 2)
		{
			if (damagePercent < 0.3f)
			{
				level = UnityEngine.Random.Range(2, 4);
			}
			else if (damagePercent < 0.5f)
			{
				level = UnityEngine.Random.Range(1, 3);
			}
			else
			{
				level = 1;
			}
		}
		else if (bossLevel == 3)
		{
			if (damagePercent < 0.3f)
			{
				level = UnityEngine.Random.Range(2, 5);
			}
			else if (damagePercent < 0.5f)
			{
				level = UnityEngine.Random.Range(2, 4);
			}
			else if (damagePercent < 0.7f)
			{
				level = UnityEngine.Random.Range(1, 3);
			}
			else
			{
				level = 1;
			}
		}
		else if (bossLevel == 4)
		{
			if (damagePercent < 0.5f)
			{
				level = UnityEngine.Random.Range(3, 5);
			}
			else
			{
				level = 2;
			}
		}
		return level;
	}
	
	void PlayBossSkill()
	{
		skillLevel = SelectSkillLevel();
		nextSkillCoolTime = skillCoolTime;
		
		switch (myBossData.skillType)
		{
		case BossData.eSKillType.Laser:
			PlaySkillLaser();
			break;
		case BossData.eSKillType.FireWall:
			PlaySkillFireWall();
			break;
		case BossData.eSKillType.Bombing:
			PlaySkillBombing();
			break;
		}
	}

	void PlaySkillLaser()
	{
		if (isCompleteAppear == false)
		{
			skillLevel = 3;
		}
		
		// LaserBeamPS is indexed 0..4, so the player's -2..2 lane is shifted by 2. Level 0 fires
		// the player's lane only. Level 1 fires a random lane plus one other. Level 2 fires the
		// player's lane plus one other. Level 3 fires three distinct lanes. Level 4 fires all
		// lanes but one random gap.
		if (skillLevel == 0)
		{
			int curLine = Player.instance.currentLine + 2;
			LaserBeamPS[curLine].PlaySkill();
		}
		else if (skillLevel == 1)
		{
			SetSkillLaser(false, false);	
		}
		else if (skillLevel == 2)
		{
			SetSkillLaser(true, false);	
		}
		else if (skillLevel == 3)
		{
			SetSkillLaser(false, true);
		}
		else if (skillLevel == 4)
		{
			SetSkillLaser(true);	
		}
	}
	
	void SetSkillLaser(bool isPlayerLine, bool isAnother)
	{
		int playerLine;
		if (isPlayerLine)
		{
			playerLine = Player.instance.currentLine + 2;
		}
		else
		{
			playerLine = CustomRandom.Range(0, 5);
		}
		
		// Without an offset, GetOtherLine returns a LaserBeamPS index, not a lane id.
		int curLine = GetOtherLine(false, playerLine);
		
		int curLine2 = 0;
		if (isAnother)
		{
			curLine2 = GetOtherLine(false, playerLine, curLine);
		}
		
		LaserBeamPS[playerLine].PlaySkill();
		LaserBeamPS[curLine].PlaySkill();
		
		if (isAnother)
		{
			LaserBeamPS[curLine2].PlaySkill();
		}
	}
	
	void SetSkillLaser(bool lastOne)
	{
		int cutLine = -1;
		
		if (lastOne)
		{
			cutLine = CustomRandom.Range(0, 5);
		}
		
		for (int line = 0; line < 5; ++line)
		{
			if (cutLine == line)
				continue;
			
			LaserBeamPS[line].PlaySkill();
		}
	}
	
	/// <summary>
	/// isReadyMoveSkill makes the arrival at z 31 call MoveSkillProcess.
	/// </summary>
	void ReadyFireWall()
	{
		nextZMovePos = basicZMovePos + (maxZMove * 4);
		isZMove = true;
		
		isReadyMoveSkill = true;
	}
	
	/// <summary>
	/// A boss off centre first moves to lane 0, and isCenterMove triggers ReadyFireWall when it
	/// gets there. Level 0 or the entrance gives one wall, levels 1–2 give two, and higher levels
	/// give three.
	/// </summary>
	void PlaySkillFireWall()
	{
		bossSkillDistance = BossDataBase.instance.GetCloneDistance(skillLevel);
		
		skillMoveLength = bossSkillDistance;
		
		if (mLine != 0)
		{
			targetLine = 0;
			
			isCenterMove = true;
			
			if (skillLevel == 0 || isCompleteAppear == false)
			{
				skillMoveCount = 1;
			}
			else if (skillLevel < 3)
			{
				skillMoveCount = 2;
			}
			else
			{
				skillMoveCount = 3;
			}
			
			return;
		}
		
		if (skillLevel == 0 || isCompleteAppear == false)
		{
			skillMoveCount = 1;
		}
		else if (skillLevel < 3)
		{
			skillMoveCount = 2;
		}	
		else
		{
			skillMoveCount = 3;
		}
		
		ReadyFireWall();
	}
	
	void PlaySkillBombing()
	{
		if (isCompleteAppear == false)
		{
			skillLevel = 2;
		}
		
		// Level 0 drops once on the player's lane with count 0, so it never re-arms. Other levels
		// drop at once and then repeat after a 1 s gap.
		if (skillLevel == 0)
		{
			curDangerLine = Player.instance.currentLine;
			delaySkillCount = 0;
			StartCoroutine(PlayDelaySkill());
			return;
		}
		else if (skillLevel == 1)
		{
			curDangerLine = CustomRandom.Range(0, 5) - 2;
			delaySkillCount = 1;
		}
		else if (skillLevel == 2)
		{
			curDangerLine = Player.instance.currentLine;
			delaySkillCount = 1;
		}
		else if (skillLevel == 3)
		{
			curDangerLine = CustomRandom.Range(0, 5) - 2;
			delaySkillCount = 2;
		}
		else if (skillLevel == 4)
		{
			curDangerLine = Player.instance.currentLine;
			delaySkillCount = 3;
		}
		
		StartCoroutine(PlayDelaySkill());
		curDelayTime = 1f;
		isDelaySkill = true;
	}
	
	/// <summary>
	/// Draws again until the result differs from line. isOffset shifts the result to -2-based lane
	/// ids; without it the result indexes LaserBeamPS.
	/// </summary>
	int GetOtherLine(bool isOffset, int line)
	{
		int offSet = 0;
		if (isOffset)
		{
			offSet = 2;
		}
		
		int _line = 0;
		
		while (true)
		{
			_line = CustomRandom.Range(0, 5) - offSet;
			
			if (_line != line)
			{
				break;
			}
		}
		
		return _line;
	}
	
	int GetOtherLine(bool isOffset, int line, int otherLine)
	{
		int offSet = 0;
		if (isOffset)
		{
			offSet = 2;
		}
		
		int _line = 0;

		while (true)
		{
			_line = CustomRandom.Range(0, 5) - offSet;
			
			if (_line != line && _line != otherLine)
			{
				break;
			}
		}
		
		return _line;
	}

	public void ClashProc(int type, int damage)
	{
		if(isAliveBossAI == false)
		{
			return;
		}

		// A blocked hit still plays its hit effect but costs no HP, and it locks the shield for
		// shieldCooltime.
		if (isCanShield)
		{
			int rndShield = CustomRandom.Range(1, 101);
			if (rndShield <= myBossData.shieldPercent)
			{
				ShieldEffectPS.Play();
				DamageEffectPS[type].Play();
				
				Player.instance.shieldSound.Play();
				isCanShield = false;
				curShieldCooltime = myBossData.shieldCooltime;
				return;
			}
		}
		
		baseData.Play(BaseData.eAnimName.damage);
		
		carHP -= damage;
		
		DamageEffectPS[type].Play();
		Player.instance.PlayWeaponHitSound(type);
		
		float hpPercent = carHP / totalHP;
		
		BossEnemyManager.bossTimer.SetHPBar(hpPercent);
		
		// Reaching zero ends the fight as a success. isAliveBossAI then makes later hits return
		// early.
		if (carHP <= 0f)
		{	
			_OnMissionCompleted(true);
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so at scale 0.5 the one-second wait lasts about two real
	/// seconds. m_IsDestroyBoss then switches _Update to the drift branch, which restores the time
	/// scale.
	/// </summary>
	IEnumerator BossDestroyEffect()
	{
		Time.timeScale = 0.5f;
		
		DestroyEffectPS.Play();
		baseData.Play(BaseData.eAnimName.destroy, true);
		
		yield return new WaitForSeconds(1f);
		
		m_IsDestroyBoss = true;
	}
	
	void _OnMissionCompleted(bool isSuccess)
	{
		// Cleared first so that _Update and ClashProc stop the AI before the result is reported.
		isAliveBossAI = false;
		
		Player.instance.OnBossResult(isSuccess, myBossData.index, bossLevel, carHP, mLine);
		BossEnemyManager.bossTimer.OnResult(isSuccess, myBossData.index);
		
		
		if (isSuccess)
		{	
			StartCoroutine(BossDestroyEffect());
		}
		else
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
