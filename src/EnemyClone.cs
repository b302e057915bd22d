/*
 * A projectile spawned by the boss. Init picks one of four behaviours from cloneAttackAIType, or
 * from cloneSkillAIType for skill clones, setting its damage, speed, contact handler and optional
 * lane-weaving routine. Each frame it either closes in on the player along z, optionally weaving
 * between lanes, or for type D falls in y and explodes on the ground. It then checks bounds
 * overlap with the player. An exploded clone waits briefly before deactivating, and leaving the
 * play area or the game stopping also clears it.
 */
using UnityEngine;

public class EnemyClone : Enemy
{
	/// <summary>
	/// OnProcessCloneAI is the per-frame lane logic and stays null for straight movers.
	/// OnClashProcAI runs on contact with the player.
	/// </summary>
	delegate void ProcessCloneAI();
	ProcessCloneAI OnProcessCloneAI;
	
	delegate void ClashProcAI();
	ClashProcAI OnClashProcAI;

	/// <summary>
	/// Type B oscillates between shakeBasicLine and shakeMoveLine; type C sweeps in
	/// lineMoveDirection.
	/// </summary>
	private int shakeBasicLine;
	private int shakeMoveLine;
	private int lineMoveDirection;

	public ParticleSystem destroyEffect;
	
	public BossSkillFireWall fireWallSkill;
	
	public bool isSkillClone;
	
	private int crashDamage;
	private bool isMoveLine;
	private float targetLinePos;
	private bool isOnlyHeightMove;
	public AudioSource cloneSound;
	
	private float lineMoveOffset = 1f;
	/// <summary>
	/// Delay between exploding and setting isDestroy; each explosion sets it to 0.2.
	/// </summary>
	private float destroyReadyTime = 0.3f;
	
	private bool isClearResource;
	
	public override void Init(int _line)
	{
		mLine = targetLine = _line;
		
		_InitInfo();
	}
	
	void _InitInfo()
	{
		isDestroy = false;
		isExplosion = false;
		isClearResource = false;
		isBubble = false;
		isCheckScore = false;
		isFlat = false;
		
		isOnlyHeightMove = false;
		
		lineMoveOffset = 1f;
		
		isMoveLine = false;
		OnProcessCloneAI = null;
		
        destroyEffect.Stop();
		
		eCloneAIType cloneAIType = cloneAttackAIType;
		if (isSkillClone)
		{
			cloneAIType = cloneSkillAIType;
		}
		
		switch (cloneAIType)
		{
		case eCloneAIType.CloneAITypeA:
			SetAIProcessA();
			break;
		case eCloneAIType.CloneAITypeB:
			SetAIProcessB();
			break;
		case eCloneAIType.CloneAITypeC:
			SetAIProcessC();
			break;
		case eCloneAIType.CloneAITypeD:
			SetAIProcessD();
			break;
		}
		
		targetSpeed = speed;
		
		if (fireWallSkill != null)
		{
			fireWallSkill.PlaySkill();
		}
	}
	
	/// <summary>
	/// Falls straight down with skill damage and the fire-wall speed. It explodes on the ground or
	/// on contact through ClashProcA.
	/// </summary>
	void SetAIProcessD()
	{
		int level = bossLevel;

		BossData sendCloneBossData = BossDataBase.instance.GetBossData(bossIndex);
		crashDamage = sendCloneBossData.skillDamage[level];
		
		speed = BossDataBase.instance.fireWallSpeed;
		
		OnClashProcAI = new ClashProcAI(ClashProcA);
		
		isMoveLine = false;
		
		isOnlyHeightMove = true;
	}
	
	/// <summary>
	/// Uses ClashProcB, which damages without exploding, so the clone carries on after contact.
	/// </summary>
	void SetAIProcessC()
	{
		int level = bossLevel;

		BossData sendCloneBossData = BossDataBase.instance.GetBossData(bossIndex);
		crashDamage = sendCloneBossData.skillDamage[level];
		
		speed = BossDataBase.instance.fireWallSpeed;
		
		OnClashProcAI = new ClashProcAI(ClashProcB);
		
		isMoveLine = false;
		cloneSound.Play();
	}
	
	
	void SetAIProcessB()
	{
		int level = bossLevel;

		BossData sendCloneBossData = BossDataBase.instance.GetBossData(bossIndex);
		crashDamage = sendCloneBossData.attackDamage[level];
		
		CloneInfo sendCloneInfo = BossDataBase.instance.GetCloneInfo(level);
		speed = CustomRandom.Range(sendCloneInfo.speedMin, sendCloneInfo.speedMax);
		
		OnClashProcAI = new ClashProcAI(ClashProcA);
		
		isMoveLine = false;
		cloneSound.Play();
	}
	
	/// <summary>
	/// Attack clone with random speed from CloneInfo. cloneType B oscillates between its lane and a
	/// neighbour; type C sweeps across lanes, bouncing at the edges.
	/// </summary>
	void SetAIProcessA()
	{
		int level = bossLevel;

		BossData sendCloneBossData = BossDataBase.instance.GetBossData(bossIndex);
		crashDamage = sendCloneBossData.attackDamage[level];
		
		CloneInfo sendCloneInfo = BossDataBase.instance.GetCloneInfo(level);
		speed = CustomRandom.Range(sendCloneInfo.speedMin, sendCloneInfo.speedMax);
		
		OnClashProcAI = new ClashProcAI(ClashProcA);
		
		isMoveLine = true;
		
		switch (cloneType)
		{
		case eCloneType.CloneTypeB:
			shakeBasicLine = mLine;
			shakeMoveLine = shakeBasicLine + CheckMoveDirection();
			targetLinePos = shakeMoveLine * Background.lineSpace;
			OnProcessCloneAI = new ProcessCloneAI(MoveCloneTypeB);
			break;
		case eCloneType.CloneTypeC:
			lineMoveDirection = CheckMoveDirection();
			OnProcessCloneAI = new ProcessCloneAI(MoveCloneTypeC);
			break;
		}
		cloneSound.Play();
	}
	
	/// <summary>
	/// Edge lanes are forced inward. Otherwise Range(0, 2) gives 0 or 1, mapped to +1 or -1.
	/// </summary>
	int CheckMoveDirection() // * border check
	{
		if (mLine == 2)
		{
			return -1;
		}
		else if (mLine == -2)
		{
			return 1;
		}
		int direction = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
		return direction;
	}
	
	void ClearResource()
	{
		if (cloneSound != null)
		{
			cloneSound.Stop();
		}
		
		destroyEffect.Stop();
		NGUITools.SetActive(gameObject, false);
	}
	
	protected override void _Update()
	{
		if (Player.instance.isGameStart == false)
		{
			// isClearResource makes the cleanup run once while the game is stopped.
			if (isClearResource == false)
			{
				ClearResource();
				
				isClearResource = true;
			}
			
			return;
		}
		
		Vector3 pos = mTrans.localPosition;

		if (isDestroy || _IsDestroyZone(pos))
		{
			ClearResource();
			return;
		}
		
		if (isExplosion)
		{
			destroyReadyTime -= Time.deltaTime;
			
			// An exploded clone stops moving. Once the timer passes zero, isDestroy triggers
			// ClearResource on the next frame.
			if (destroyReadyTime < 0f)
			{
				isDestroy = true;	
			}
			
			return;
		}

		if (OnProcessCloneAI != null)
		{
			OnProcessCloneAI();
		}
			
		float time = Time.deltaTime;
		
		if (isOnlyHeightMove == false)
		{
			// Closes in by the player's travel minus its own. With moveLength 1.0 and clone travel
			// 0.4 it moves 0.6; with clone travel 1.2 the result is negative, so it is floored to
			// 0.3 per frame and the clone still approaches.
			float cloneSpeedToPlayerLength = Car.CalcSpeedToLength(speed);
			
			float calcLength = Player.instance.moveLength - cloneSpeedToPlayerLength;
			
			if (calcLength <= 0f)
			{
				calcLength = 0.3f;
			}
			
			
			pos.z -= calcLength;
			
			if (pos.y > 0f)
			{
				// A clone spawned above ground settles at 1.2 units per second.
				pos.y = Mathf.MoveTowards(pos.y, 0f, time * 1.2f);
				
				if (pos.y < 0f)
				{
					pos.y = 0f;
				}
			}
			
			if (isMoveLine && pos.x != targetLinePos)
			{
				pos.x = Mathf.MoveTowards(pos.x, targetLinePos, time * speed * 0.02f * lineMoveOffset);	
				
				// The cast truncates toward zero, so mLine shows the lane nearer the centre until
				// the clone arrives.
				mLine = (int)(pos.x / Background.lineSpace);					
			}
		}
		else
		{
			// Type D falls at 13 units per second and explodes once it reaches y 0.
			pos.y = Mathf.MoveTowards(pos.y, 0f, time * 13);
			if (pos.y <= 0)
			{
				ClashBottom();
			}
		}
		mTrans.localPosition = pos;
		
		_OnCollision();
	}
	
	void _OnCollision()
	{
		if (Player.instance.isInvincibility)
		{
			return;
		}
		
		Bounds bounds = GetBounds();
		Bounds playerBounds = Player.instance.GetBounds();
		
		if (bounds.Intersects(playerBounds))
		{
			// Every SetAIProcess variant assigns this handler; invincibility skips the check
			// entirely.
			OnClashProcAI();
		}
	}
	
	void ClashProcA()
	{
		isExplosion = true;
		
		Player.instance.ClashProcInBoss(crashDamage, 1200, Car.eClashState.Front);
		destroyEffect.Play();
		destroyReadyTime = 0.2f;	
	}
	
	void ClashProcB()
	{
		Player.instance.ClashProcInBoss(crashDamage, 2000, Car.eClashState.Bomb);
	}
	
	void ClashBottom()
	{
		isExplosion = true;
		
		destroyEffect.Play(); 
		destroyReadyTime = 0.2f;
	}
	
	/// <summary>
	/// Waits for the exact arrival that MoveTowards produces, then swaps the target between the
	/// base lane and the shake lane.
	/// </summary>
	void MoveCloneTypeB()
	{
		if (mTrans.localPosition.x != targetLinePos)
			return;
		
		if (mLine == shakeBasicLine)
		{
			targetLine = shakeMoveLine;
		}
		else
		{
			targetLine = shakeBasicLine;
		}
		
		targetLinePos = targetLine * Background.lineSpace;
	}
	
	/// <summary>
	/// Moves one lane per arrival and bounces at ±2. From lane 0 with direction +1 it visits 1, 2,
	/// then 1, 0, -1, -2, then -1, and so on.
	/// </summary>
	void MoveCloneTypeC()
	{
		if (mLine != targetLine)
			return;
		
		if (mLine == 2)
		{
			targetLine = 1;
			lineMoveDirection = -1;
		}
		else if (mLine == -2)
		{
			targetLine = -1;
			lineMoveDirection = 1;
		}
		else
		{
			targetLine += lineMoveDirection;
		}
		
		targetLinePos = targetLine * Background.lineSpace;
	}
}
