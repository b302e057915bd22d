/*
 * Runs the traffic cars that scroll toward the player across five lanes, from -2 to 2. Create
 * parks a car, inactive. Init places it ahead, sets its speed and per-type AI, and adds it to the
 * shared carList. Each unpaused frame, Update moves the car by the difference between its own
 * travel and the player's moveLength, awards passing points once, and runs either the nitro
 * override or the chosen AI, then checks for collisions. ClashProc applies a hit to speed, target
 * lane and flight flags. ImmediateRemove, reached directly or through the destroy zone, takes the
 * car out of carList and deactivates it.
 */
using UnityEngine;

public class Enemy : Car
{
	#region Enum
	public enum eEnemyType
	{
		Fast,
		Normal,
		Slow,
		SUV,
		Truck,
		Bus,
		Taxi,
		Sports,
		Trailer,
		Tumbrel,
		Tanker,
		Xmas,
		/// <summary>
		/// MaxCount sits before Hurdle, Rival, Boss and Clone, so it counts only the twelve types
		/// above it.
		/// </summary>
		MaxCount,
		Hurdle,
		Rival,
        Boss,
		Clone,
	}
	
	public enum eWeaponType
	{
		Rocket,
		Gun,
	}
	
	public enum eDamageType
	{
		sparkFront,
		beamDamage,
		bombDamage
	}

	public enum eCloneType
	{
		CloneTypeA,
		CloneTypeB,
		CloneTypeC,
		MaxCloneType,
	}
	
	public enum eCloneAIType
	{
		CloneAITypeA,
		CloneAITypeB,
		CloneAITypeC,
		CloneAITypeD,
	}
	#endregion

	#region Serialized
	public eEnemyType enemyType;
	/// <summary>
	/// When true, this car skips its own collision scan and other cars skip it in theirs; Init sets
	/// it for Tumbrel and Xmas and never clears it.
	/// </summary>
	public bool resistanceCrash;
	public AudioSource passingSound;
	#endregion
	
	#region Private
	/// <summary>
	/// Per-type lane AI chosen in Init; the Attacker variants replace it with the Normal AI after
	/// their one lane change.
	/// </summary>
	private delegate void ProcessAI();
	/// <summary>
	/// Divisor for the player's corrected max speed in Init, so a player at 500 gives factor 1 and
	/// the enemy runs at its own corrected max.
	/// </summary>
	protected const float ms_EnemySpeedFactor = 500.0f;
	private ProcessAI onProcessAI;
	/// <summary>
	/// True from Create until Init and again after removal; while true, Update only animates a
	/// flattened car.
	/// </summary>
	protected bool isDestroy;
	/// <summary>
	/// isExplosion and isBubble are set by the nitro-style clashes, one or the other depending on
	/// whether the player has a robot, and make Update fling the car away instead of driving it.
	/// </summary>
	protected bool isExplosion;
	protected bool isBubble;
	/// <summary>
	/// Guards the passing score so it is awarded at most once per Init.
	/// </summary>
	public	  bool isCheckScore;
	public	  bool isFlat;
	protected GameObject explosionEffect;
	protected GameObject squashEffect;
	private CameraQuake cameraQuake;
	public AudioSource bubbleSound;
	
	/// <summary>
	/// Position remembered on the first paused frame and restored on resume.
	/// </summary>
	protected bool m_IsPauseRememberPos;
	protected Vector3 m_PrevPausePos;
	protected bool m_IsAllExplision;
	protected bool m_IsLowQulity;
	protected bool m_IsDestroyBoss;
	#endregion

	#region Public Clone
	public eCloneType cloneType;
	public eCloneAIType cloneSkillAIType;
	public eCloneAIType cloneAttackAIType;
	/// <summary>
	/// Multiplies targetSpeed in _CalcCurrentSpeed.
	/// </summary>
	public float addMaxSpeedFactor = 1;
	#endregion

	#region Public
	/// <summary>
	/// One-time setup that caches components and leaves the car at z 100, inactive and flagged
	/// destroyed, so it does nothing until Init.
	/// </summary>
	public void Create()
	{
		mTrans = transform;
		mTrans.localPosition = new Vector3(0, 0, 100);
		baseData = GetComponentInChildren<BaseData>();
		mCollider = GetComponentInChildren<Collider>();
		isDestroy = true;
		
		NGUITools.SetActive(gameObject, false);
	}
	
	public void Init()
	{
		Init(-1);
	}
	
	/// <summary>
	/// Runs the full Init, which picks a random z between 65 and 85, then replaces that z with the
	/// given position and stops the burn particles.
	/// </summary>
	public void Init(int _line, float position)
	{
		Init(_line);
		Vector3 pos = mTrans.localPosition;
		pos.z = position;
		mTrans.localPosition = pos;
		StopBurn();
	}
	
	/// <summary>
	/// Plays child particles named "burn", or "Poly_Bubble" when the player has a robot; on low
	/// quality only the robot case plays.
	/// </summary>
	public void PlayBurn()
	{
		bool isPlayer = (Player.instance.baseData.robot != null) ? true : false;
		if (m_IsLowQulity && !isPlayer)
		{
			return;
		}
		
		string name = (!isPlayer) ? "burn" : "Poly_Bubble";
		ParticleSystem[] particles = baseData.GetComponentsInChildren<ParticleSystem>();
		
		foreach (ParticleSystem particle in particles)
		{
			if (particle.name == name)
			{
				particle.Play();
			}
		}
	}
	
	/// <summary>
	/// Mirror of PlayBurn that stops the same named particles under the same low-quality rule.
	/// </summary>
	public void StopBurn()
	{
		bool isPlayer = (Player.instance.baseData.robot != null) ? true : false;
		if (m_IsLowQulity && !isPlayer)
		{
			return;
		}
		
		string name = (!isPlayer) ? "burn" : "Poly_Bubble";
		ParticleSystem[] particles = baseData.GetComponentsInChildren<ParticleSystem>();
		
		foreach (ParticleSystem particle in particles)
		{
			if (particle.name == name)
			{
				particle.Stop();
			}
		}
	}
	
	/// <summary>
	/// Only hurdles take the rotation; other types ignore it.
	/// </summary>
	public void RoateHurdle(Vector3 rot)
	{
		if (enemyType == eEnemyType.Hurdle)
		{
			mTrans.eulerAngles = rot;
		}
	}
	
	/// <summary>
	/// The lane is clamped, so 3 becomes 2 and the parameterless Init gives -1, and x is lane times
	/// lineSpace. Types not in the switch, Boss and Clone, get no delegate assigned here.
	/// </summary>
	public virtual void Init(int _line)
	{
		targetLine = mLine = Mathf.Clamp(_line, -2, 2);
		mTrans.localPosition = new Vector3(mLine * Background.lineSpace, 0, CustomRandom.Range(65.0f, 85.0f));
		mTrans.localRotation = Quaternion.identity;
		mTrans.localScale = Vector3.one;
		
		if (Player.instance.IsNitroState())
		{
			targetSpeed = CustomRandom.Range(40.0f, 80.0f);
		}
		else
		{
			// Example: player corrected max 600 gives 600 / 500 = 1.2, so an enemy with corrected
			// max 200 targets 240.
			targetSpeed = baseData.GetCorrectedMaxSpeed(0) * (Player.instance.baseData.GetCorrectedMaxSpeed(Player.instance.Ability.m_MaxSpeedFactor) / ms_EnemySpeedFactor);
		}
		
		baseData.Play(BaseData.eAnimName.race);
		switch (enemyType)
		{
		case eEnemyType.Fast:
		case eEnemyType.Normal:
		case eEnemyType.Slow:
		case eEnemyType.SUV:
		case eEnemyType.Truck:
		case eEnemyType.Bus:
		case eEnemyType.Trailer:
			onProcessAI = new ProcessAI(_OnProcessAI_Normal);
			break;
		case eEnemyType.Tanker:
			onProcessAI = new ProcessAI(_OnProcessAI_Attacker_Far);
			speed = targetSpeed = 50.0f;
			break;
		case eEnemyType.Tumbrel:
			onProcessAI = new ProcessAI(_OnProcessAI_Normal);
			resistanceCrash = true;
			speed = targetSpeed = 280.0f;
			break;
		case eEnemyType.Xmas:
			onProcessAI = new ProcessAI(_OnProcessAI_Normal);
			resistanceCrash = true;
			speed = targetSpeed = 280.0f;
			break;
		case eEnemyType.Taxi:
			onProcessAI = new ProcessAI(_OnProcessAI_Attacker);
			break;
		case eEnemyType.Sports:
			onProcessAI = new ProcessAI(_OnProcessAI_Drunken);
			break;
		case eEnemyType.Hurdle:
			onProcessAI = new ProcessAI(_OnProcessAI_Hurdle);
			speed = targetSpeed = 0.0f;
			break;
		case eEnemyType.Rival:
			onProcessAI = new ProcessAI(_OnProcessAI_Rival);
			break;
		}
		
		// Runs after the type switch, so its Debug and TimeAttack values override the speeds set
		// above.
		_InitSpeed();
		// Registration makes the car visible to every collision and AI scan that walks carList.
		carList.Add(this);
		isDestroy = false;
		isExplosion = false;
		isBubble = false;
		isCheckScore = false;
		isFlat = false;
        isAppearBoss = false;
	}

	private void Start()
	{
		cameraQuake = Camera.mainCamera.GetComponent<CameraQuake>();
		m_IsLowQulity = CRSystem.Instance.IsQuality(PlayOption.eQuality.Low);
	}

	/// <summary>
	/// Hook for subclasses, called each unpaused frame before the Boss and Clone return, so those
	/// types rely on it alone.
	/// </summary>
	protected virtual void _Update()
	{
	}

	private void Update()
	{
		if (Player.instance.isPause || Player.instance.isTutorial)
		{
			// Only the first paused frame stores the position, so later paused frames do not
			// overwrite it.
			if (!m_IsPauseRememberPos)
			{
				m_IsPauseRememberPos = true;
				m_PrevPausePos = mTrans.position;
			}
			return;
		}
		
		// On resume, the stored position is restored with z advanced by the player's current
		// moveLength.
		if (m_IsPauseRememberPos)
		{
			m_IsPauseRememberPos = false;
			m_PrevPausePos.z += Player.instance.moveLength;
			mTrans.position = m_PrevPausePos;
		}

		float dt = Time.deltaTime;
        Vector3 pos = mTrans.localPosition;
        Player player = Player.instance;
        float playerSpeed = player.speed;
		_Update();
		
		if (enemyType == eEnemyType.Boss || enemyType == eEnemyType.Clone)
		{
			return;
		}
		
		// A destroyed car does nothing unless it is flat.
		if (isDestroy)
		{
			if (isFlat)
			{
				if (_IsDestroyZone(pos))
				{
					NGUITools.SetActive(gameObject, false);
				}
				else
				{
					// Squashes the y scale toward 0.01 at 10 units per second while the car
					// scrolls back with the player's movement.
					mTrans.localScale = Vector3.MoveTowards(mTrans.localScale, new Vector3(1.0f, 0.01f, 1.0f), dt * 10f);
					pos.z -= player.moveLength;
					mTrans.localPosition = pos;
				}
			}
		}
		else
		{
			if (player.isGameStart)
			{
				// Passing is detected the first frame the car's z falls behind the player's,
				// unless the car is already flying away.
				if (mTrans.localPosition.z < player.mTrans.localPosition.z)
				{
					if (!isExplosion && !isBubble && !isCheckScore)
					{
						isCheckScore = true;
						// line is the player's lane minus this car's lane; CarPassingPoint turns
						// it, both speeds, nitro and boss stage into points.
						int line = player.currentLine - currentLine;
                        bool bBoss = CRSystem.Instance.StageLevel == CRSystem.ePlayLevel.Boss ? true : false;
						int point = CarCalculation.CarPassingPoint(playerSpeed, speed, line, player.IsNitroState(), bBoss);
						player.AddPoint += point;
						
						if (!m_IsLowQulity)
						{
							player.numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, point, gameObject);
						}
						
						// 抜かした数が1だった場合のみサウンド再生
					    if ((playerSpeed - speed) > 300.0f)
						{
							if (Mathf.Abs(line) == 1)
							{
                                player.OnPassingSound(line == -1 ? 1 : -1);
							}
						}
						
                        Player.instance.gameObject.SendMessage("OnShowTutorial_Old", TutorialManager.eMessageType.PTTutorial0);
					}
				}
			}
			
			// Leaving the destroy zone goes through ImmediateRemove.
			if (_IsDestroyZone(pos))
			{
				ImmediateRemove();
			}
			else
			{
				// The car flies off: it rises at 0.03 times speed and drifts sideways at 0.02
				// times speed. Hurdles and boss-appearance cars use a fixed 400, so they rise 12
				// and drift 8 units per second. Below z -2.5 the boss flag clears and the burn
				// stops, but the flight goes on until the destroy zone.
				if (isExplosion || isAppearBoss)
				{
					if (enemyType == eEnemyType.Hurdle || isAppearBoss)
					{
						playerSpeed = 400.0f;
					}
					
					pos.y += dt * (playerSpeed * 0.030f);
					
					// Cars in lanes 0 and below drift to negative x; positive lanes drift to
					// positive x.
					if (mLine <= 0)
					{
						pos.x -= dt * (playerSpeed * 0.02f);
						mTrans.Rotate(new Vector3(dt * 360f, 0f, dt * 360f * (playerSpeed * 0.005f)));
					}
					else
					{
						pos.x += dt * (playerSpeed * 0.02f);
						mTrans.Rotate(new Vector3(dt * 360f, 0f, dt * -360f * (playerSpeed * 0.005f)));
					}
					
					pos.z -= Car.CalcSpeedToLength(Car.defaultSpeed);
					mTrans.localPosition = pos;
					
					if (pos.z <= -2.5f)
					{
						isAppearBoss = false;
						StopBurn();
					}
				}
				else if (isBubble)
				{
					if (enemyType == eEnemyType.Hurdle)
					{
						playerSpeed = 400.0f;
					}
					
					pos.y += dt * (playerSpeed * 0.010f);
					
					if (mLine > 0)
					{
						pos.x += dt * (playerSpeed * 0.010f);
						mTrans.Rotate(new Vector3(dt * 360f * (playerSpeed * 0.001f), 0f, dt * -360f * (playerSpeed * 0.001f)));
					}
					else
					{
						pos.x -= dt * (playerSpeed * 0.010f);
						mTrans.Rotate(new Vector3(dt * 360f * (playerSpeed * 0.001f), 0f, dt * 360f * (playerSpeed * 0.001f)));
					}
					
					pos.z -= Car.CalcSpeedToLength(Car.defaultSpeed);
					mTrans.localPosition = pos;
					
					if (pos.z <= -2.5f)
					{
						StopBurn();
					}
				}
				else
				{
					float currentSpeed;
					float length;
					float line;
					
					_CalcTargetSpeed();
					
					currentSpeed = _CalcCurrentSpeed();
					length = CalcSpeedToLength(currentSpeed);
					
					// z changes by the player's travel minus this car's, so a car slower than the
					// player drifts back toward it.
					pos.z -= player.moveLength - length;
					line = targetLine * Background.lineSpace;
					// x eases toward the target lane centre at 0.02 times speed per second; speed
					// 100 gives 2 units per second.
					pos.x = Mathf.MoveTowards(pos.x, line, dt * currentSpeed * 0.020f);

					// Read from the position before this frame's assignment and truncated toward
					// zero, so 1.9 lanes reads as lane 1.
					mLine = (int)(mTrans.localPosition.x / Background.lineSpace);
					mTrans.localPosition = pos;
					speed = currentSpeed;
				
					// During player nitro, non-hurdles skip their AI: most types are forced to 50,
					// and Rival simply has no AI that frame.
					if (player.IsNitroState() && enemyType != eEnemyType.Hurdle)
					{
						if (enemyType != eEnemyType.Rival)
							_OnProcessAI_Nitro();
					}
					else if (onProcessAI != null)
						onProcessAI();
					
					_OnCollision();
				}
			}
		}
	}
	
	/// <summary>
	/// Low quality uses a tighter window, with z below -10 or y above 16; normal quality uses only
	/// z below -20. Both remove cars with z beyond 100.
	/// </summary>
	protected virtual bool _IsDestroyZone(Vector3 p)
	{
		bool result = false;
		
		if (m_IsLowQulity)
		{
			if (p.z < -10 || p.z > 100 || p.y > 16.0f)
			{
				result = true;
			}
		}
		else
		{
			if (p.z < -20f || p.z > 100)
			{
				result = true;
			}
		}
		
		return result;
	}
	
	public void ImmediateRemove()
	{
		carList.Remove(this);
		isDestroy = true;
		NGUITools.SetActive(gameObject, false);
	}
	
	/// <summary>
	/// Checks this car against other enemies and handles at most the first overlap each frame. The
	/// other car's speed is passed to ClashProc, and only this car is changed.
	/// </summary>
	private void _OnCollision()
	{
		if (Player.instance.IsNitroState())
		{
			return;
		}

		if (resistanceCrash)
		{
			return;
		}
		
		Bounds bounds = GetBounds();
		
		foreach (Car car in carList)
		{
			if ((Object)car == (Object)this)
			{
				continue;
			}
			
			if (car.type != eType.Enemy)
			{
				continue;
			}
			
			Enemy enemy = car as Enemy;
			
			if (enemy && enemy.resistanceCrash)
			{
				continue;
			}
			
			Vector3 myPos = mTrans.position;
			myPos.y = 0;

			Vector3 enemyPos = car.transform.position;
			enemyPos.y = 0;

			float d = Vector3.Distance(myPos, enemyPos);

			// A ground-plane distance of 8 filters cars before the bounds test.
			if (d > 8f)
			{
				continue;
			}

			Bounds b = car.GetBounds();
			if (bounds.Intersects(b))
			{
				// Vector3.Angle gives 0 to 180 against forward, so this equals 180 minus that
				// angle: a car straight ahead gives 180, which is Front, and one straight behind
				// gives 0, which is Back.
				float angle = Mathf.Abs(Vector3.Angle(enemyPos - myPos, Vector3.forward) - 180f);

				if (angle >= 150)
				{
					ClashProc(car, car.speed, eClashState.Front);
				}
				else if (angle <= 30)
				{
					ClashProc(car, car.speed, eClashState.Back);
				}
				else
				{
					float xx;
					Vector3 pos = mTrans.localPosition;
					xx = pos.x / Background.lineSpace;

					// Compares this car's fractional lane with the other's lane: greater means
					// this car is on the right.
					ClashProc(car, car.speed, (xx > car.currentLine) ? eClashState.Right : eClashState.Left);
				}

				break;
			}
		}
	}
	
	/// <summary>
	/// Applies a hit to this car only. destSpd starts as this car's own speed and is written back
	/// at the end, but hurdles return early from the directional cases. A hurdle hit by the player
	/// becomes Nitro, and a non-hurdle that hits a hurdle enemy becomes AccidentEnemy, which stops
	/// it.
	/// </summary>
	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		eClashState state = _state;
		
		if (dest.type == eType.Player && (enemyType == eEnemyType.Hurdle))
		{
			state = eClashState.Nitro;
		}
		
		if (dest.type == eType.Enemy && (enemyType != eEnemyType.Hurdle))
		{
			Enemy enemy = (Enemy)dest;
			
			if (enemy.enemyType == eEnemyType.Hurdle)
			{
				state = eClashState.AccidentEnemy;
			}
		}
		
		float destSpd = speed;
		
		switch (state)
		{
		case eClashState.Front:
			if (enemyType == eEnemyType.Hurdle)
			{
				return;
			}
			
			// A Rival keeps 75 percent of its speed, never below defaultSpeed, so 200 becomes 150;
			// other types drop to defaultSpeed.
			if (enemyType == eEnemyType.Rival)
			{
				destSpd *= 0.75f;
				destSpd = Mathf.Max(destSpd, Car.defaultSpeed);
			}
			else
			{
				destSpd = Car.defaultSpeed;
			}
			
			// When hit by the player, an edge lane of ±2 halves to ±1; otherwise a random
			// neighbour of the current lane is chosen.
			if (dest.type == Car.eType.Player)
			{
				if (Mathf.Abs(targetLine) == 2)
				{
					targetLine /= 2;
				}
				else
				{
					if (CustomRandom.Range(0, 2) == 1)
						targetLine = currentLine - 1;
					else
						targetLine = currentLine + 1;
				}
			}
			
			baseData.Play(BaseData.eAnimName.damage);
			break;
		case eClashState.Left:
			if (enemyType == eEnemyType.Hurdle)
			{
				return;
			}
			
			// Steers one lane right of the other car's target. At lane 2, where that is
			// impossible, speed moves halfway toward the other car's speed, scaled by the weight
			// ratio and never lowered. With equal weights, 100 against 200 gives 150. The car is
			// also stepped back 1 unit in local z.
			if (targetLine < 2)
			{
				targetLine = dest.targetLine + 1;
			}
			else
			{
				destSpd = Mathf.Max(destSpd + (destSpeed - destSpd) * ((float)dest.baseData.weight / (float)baseData.weight) * 0.5f, destSpd);

				mTrans.Translate(new Vector3(0, 0, -1));
				destSpd = Mathf.Max(destSpd, Car.defaultSpeed);
			}
			
			baseData.Play(BaseData.eAnimName.damage);
			break;
		case eClashState.Right:
			if (enemyType == eEnemyType.Hurdle)
			{
				return;
			}
			
			// Mirror of Left: steers one lane left of the other car's target, or at lane -2 takes
			// the weight-scaled speed pull and steps back.
			if (targetLine > -2)
			{
				targetLine = dest.targetLine - 1;
			}
			else
			{
				destSpd = Mathf.Max(destSpd + (destSpeed - destSpd) * ((float)dest.baseData.weight / (float)baseData.weight) * 0.5f, destSpd);

				mTrans.Translate(new Vector3(0, 0, -1));
				destSpd = Mathf.Max(destSpd, Car.defaultSpeed);
			}
			
			baseData.Play(BaseData.eAnimName.damage);
			break;
		case eClashState.Back:
			if (enemyType == eEnemyType.Hurdle)
			{
				return;
			}
			
			// Hit from behind: speed moves 10 percent toward a faster car's speed, so 100 against
			// 200 gives 110, and the car is pushed 1 unit forward in local z.
			destSpd = Mathf.Max(destSpd + (destSpeed - destSpd) * 0.1f, destSpd);
			mTrans.Translate(new Vector3(0, 0, 1));
			baseData.Play(BaseData.eAnimName.damage);
			destSpd = Mathf.Max(destSpd, Car.defaultSpeed);
			
			if (Mathf.Abs(targetLine) == 2)
			{
				targetLine /= 2;
			}
			else
			{
				// If the other car is settled, this car picks a random side; otherwise it moves
				// opposite to the direction the other car is changing lanes.
				if (dest.currentLine == dest.targetLine)
				{
					if (CustomRandom.Range(0, 2) == 1)
					{
						targetLine = currentLine - 1;
					}
					else
					{
						targetLine = currentLine + 1;
					}
				}
				else if (dest.currentLine < dest.targetLine)
				{
					targetLine -= 1;
				}
				else
				{
					targetLine += 1;
				}
			}
			break;
		case eClashState.Nitro:
		case eClashState.BladeWheel:
		case eClashState.HurdleClash:
			// The car leaves carList at once but stays active and flies away until Update's
			// destroy zone.
			if (Player.instance.baseData.robot == null)
			{
				crashSound.volume = 1.0f;
				crashSound.Play();
			}
			else
			{
				bubbleSound.volume = 1.0f;
				bubbleSound.Play();
			}
			
			PlayBurn();
			carList.Remove(this);
			
			if (Player.instance.baseData.robot == null)
			{
				isExplosion = true;
			}
			else
			{
				isBubble = true;
			}
			break;
		// Instant removal with an optional explosion effect, a one-shot crash clip and a camera
		// quake.
		case eClashState.Boom:
			if (explosionEffect != null)
			{
				Instantiate(explosionEffect, mTrans.position, Quaternion.identity);
			}
			
			carList.Remove(this);
			isDestroy = true;
			NGUITools.SetActive(gameObject, false);
		    AudioSource.PlayClipAtPoint(crashSound.clip, mTrans.position);
			cameraQuake.Quake();
			break;
		// Flattening: Update then squashes and scrolls the car until the destroy zone.
		case eClashState.Big:
			Instantiate(squashEffect, mTrans.position, Quaternion.identity);
			carList.Remove(this);
			isDestroy = true;
			isFlat = true;
			break;
		case eClashState.AccidentEnemy:
			destSpd = 0;
			break;
		}

		speed = destSpd;
	}
	#endregion

	#region Protected
	/// <summary>
	/// Debug sets every type to 50, and TimeAttack gives fixed per-type speeds. Types or stage
	/// levels not listed keep the speeds Init chose.
	/// </summary>
	protected virtual void _InitSpeed()
	{
		if (CRSystem.Instance.StageLevel == CRSystem.ePlayLevel.Debug)
		{
			speed = targetSpeed = 50;
		}
		else if (CRSystem.Instance.StageLevel == CRSystem.ePlayLevel.TimeAttack)
		{
			switch (enemyType)
			{
			case eEnemyType.Fast:
				speed = targetSpeed = 90;
				break;
			case eEnemyType.Normal:
				speed = targetSpeed = 80;
				break;
			case eEnemyType.Slow:
				speed = targetSpeed = 60;
				break;
			case eEnemyType.Trailer:
				speed = targetSpeed = 40;
				break;
			case eEnemyType.SUV:
				speed = targetSpeed = 70;
				break;
			case eEnemyType.Truck:
				speed = targetSpeed = 60;
				break;
			case eEnemyType.Bus:
				speed = targetSpeed = 50;
				break;
			case eEnemyType.Tanker:
				speed = targetSpeed = 50;
				break;
			case eEnemyType.Tumbrel:
				speed = targetSpeed = 280;
				break;
			case eEnemyType.Xmas:
				speed = targetSpeed = 280;
				break;
			case eEnemyType.Taxi:
			case eEnemyType.Sports:
				speed = targetSpeed = 120;
				break;
			}
		}
	}
	
	/// <summary>
	/// Closes the gap to targetSpeed times addMaxSpeedFactor by gap times deltaTime, and braking is
	/// five times faster. With dt 0.02, 100 toward 200 gives 102, and 100 toward 50 gives 95. The
	/// result never drops below 0.
	/// </summary>
	protected virtual float _CalcCurrentSpeed()
	{
		float result = speed;
		float plus = (targetSpeed * addMaxSpeedFactor - result) * Time.deltaTime;
		
		if (plus < 0)
			plus *= 5.0f;
		
		result += plus;
		result = Mathf.Max(result, 0);
		
		return result;
	}
	
	protected virtual void _CalcTargetSpeed()
	{
	}
	#endregion

	#region AI
	/// <summary>
	/// Acts only in TimeAttack, and Tumbrel and Xmas hold their lane. If any car is ahead in the
	/// target lane within 10 units, the car jumps to lane 1 or -1 at random; otherwise it targets
	/// its max speed.
	/// </summary>
	private void _OnProcessAI_Normal()
	{
		switch (CRSystem.Instance.StageLevel)
		{
		case CRSystem.ePlayLevel.TimeAttack:
			if (enemyType == eEnemyType.Tumbrel)
			{
				return;
			}
			
			if (enemyType == eEnemyType.Xmas)
			{
				return;
			}
			
			Car car = null;
			float distance = 1000;
			
			for (int i = 0; i < carList.Count; i++)
			{
				Car other = carList[i] as Car;
				
				if ((Object)other == (Object)null)
				{
					continue;
				}
				
				if ((Object)other == (Object)this)
				{
					continue;
				}
				
				if (other.type != eType.Enemy && other.type != eType.Player)
				{
					continue;
				}
				
				Vector3 myPos = mTrans.position;
				myPos.y = 0;
				
				Vector3 enemyPos = other.transform.position;
				enemyPos.y = 0;
				
				float d = Vector3.Distance(myPos, enemyPos);
				
				int ln;
				float l = enemyPos.x / Background.lineSpace;
				// Rounds half away from zero, so -1.6 lanes gives -2.
				ln = (int)(l + (l < 0 ? -0.5f : 0.5f));
				
				if (ln != targetLine)
				{
					continue;
				}
				
				if (myPos.z > enemyPos.z)
				{
					continue;
				}

				if (d >= 10f)
				{
					continue;
				}
				
				if (d <= distance)
				{
					distance = d;
					car = other;
				}
			}

			if (car != null)
			{
				targetLine = CustomRandom.Range(0, 2) == 1 ? 1 : -1;
			}
			else
			{
				targetSpeed = baseData.maxSpeed;
			}
			break;
		}
	}
	
	private void _OnProcessAI_Attacker()
	{
		float ln;
		Vector3 pos = mTrans.localPosition;
		ln = pos.x / Background.lineSpace;

		// Triggers while this car is no more than 25 units ahead of the player, which includes
		// being behind it.
		if (mTrans.localPosition.z - ((Car)Player.instance).transform.localPosition.z <= 25)
		{
			if (targetLine == currentLine)
			{
				// The player's lane is compared with the fractional ln, so a match happens only
				// when this car sits exactly on a lane centre.
				if (Player.instance.currentLine == ln)
					targetLine = CustomRandom.Range(0, 2) == 1 ? 2 : -2;
				else if (Player.instance.currentLine < currentLine)
					targetLine = -2;
				else
					targetLine = 2;
				
				// Switching to the Normal AI makes the edge-lane jump happen once.
				onProcessAI = new ProcessAI(_OnProcessAI_Normal);
			}
		}
		else
		{
			_OnProcessAI_Normal();
		}
	}
	
	private void _OnProcessAI_Attacker_Far()
	{
		float ln;
		Vector3 pos = mTrans.localPosition;
		ln = pos.x / Background.lineSpace;
		
		// Same as the Attacker AI but triggers within 50 units.
		if (mTrans.localPosition.z - ((Car)Player.instance).transform.localPosition.z <= 50)
		{
			if (targetLine == currentLine)
			{
				if (Player.instance.currentLine == ln)
					targetLine = CustomRandom.Range(0, 2) == 1 ? 2 : -2;
				else if (Player.instance.currentLine < currentLine)
					targetLine = -2;
				else
					targetLine = 2;
				
				onProcessAI = new ProcessAI(_OnProcessAI_Normal);
			}
		}
		else
		{
			_OnProcessAI_Normal();
		}
	}
	
	/// <summary>
	/// Each time the car settles, it heads for an edge: from lane 0 a random edge, otherwise the
	/// opposite side, so it keeps weaving across the road.
	/// </summary>
	private void _OnProcessAI_Drunken()
	{
		if (targetLine == currentLine)
		{
			if (currentLine == 0)
				targetLine = CustomRandom.Range(0, 2) == 1 ? 2 : -2;
			else if (0 > currentLine)
				targetLine = 2;
			else
				targetLine = -2;
		}
	}
	
	/// <summary>
	/// Decides only when settled. A car ahead in the same lane within 15 to 20 units, depending on
	/// speed / 400 (200 gives 17.5), marks the rival as under attack; it then changes one lane,
	/// wrapping -3 to -1 and 3 to 1.
	/// </summary>
	private void _OnProcessAI_Rival()
	{
		int ln = 0;
		
		if (targetLine != currentLine)
		{
			return;
		}
		
		int cur = targetLine;
		bool isUnderAttack= false;
		bool isCanLeftAttack = false;
		bool isCanRightAttack = false;
		float leftAttackMeter = 100f;
		float rightAttackMeter = 100f;
		
		for (int i = 0; i < carList.Count; i++)
		{
			Car other = carList[i] as Car;
			
			if ((Object)other == (Object)null)
			{
				continue;
			}
			
			if ((Object)other == (Object)this)
			{
				continue;
			}
			
			if (other.type != eType.Enemy && other.type != eType.Player)
			{
				continue;
			}
			
			Vector3 myPos = mTrans.position;
			myPos.y = 0;
			
			Vector3 enemyPos = other.transform.position;
			enemyPos.y = 0;
			
			float distance = Vector3.Distance(myPos, enemyPos);

			// 同じ車線の場合
			int ln2;
			float l = enemyPos.x / Background.lineSpace;
			ln2 = (int)(l + (l < 0 ? -0.5f : 0.5f));

			if (ln2 == cur)
			{
				if (myPos.z > enemyPos.z)
				{
					continue;
				}

				// 距離が一定以下の場合
				if (distance <= Mathf.Lerp(15f, 20f, Mathf.Clamp(speed / 400.0f, 0, 1)))
				{
					isUnderAttack = true;
				}
			}
			else if ((ln2 - cur) == -1)
			{
				if (distance < leftAttackMeter)
				{
					// Neighbour-lane cars behind are ignored unless within 1.5 units.
					if (myPos.z > enemyPos.z && distance > 1.5f)
					{
						continue;
					}

					isCanLeftAttack = true;
					leftAttackMeter = distance;
				}
			}
			else if ((ln2 - cur) == 1)
			{
				if (distance < rightAttackMeter)
				{
					if (myPos.z > enemyPos.z && distance > 1.5f)
					{
						continue;
					}

					isCanRightAttack = true;
					rightAttackMeter = distance;
				}
			}
		}
		
		Car player = Player.instance;

		Vector3 myPos1 = mTrans.position;
		myPos1.y = 0;
		
		Vector3 enemyPos1 = player.transform.position;
		enemyPos1.y = 0;
		
		float distance1 = Vector3.Distance(myPos1, enemyPos1);
		
		int ln3;
		float l1 = enemyPos1.x / Background.lineSpace;
		ln3 = (int)(l1 + (l1 < 0 ? -0.5f : 0.5f));
		
		// 同じ車線の場合
		if (ln3 == cur)
		{
			// 距離が一定以下の場合
			if (myPos1.z < enemyPos1.z && distance1 <= Mathf.Lerp(15f, 20f, Mathf.Clamp(speed / 400.0f, 0, 1)))
			{
				isUnderAttack = true;
			}
		}
		else if ( (ln3 - cur) == -1 )
		{
			if (distance1 < leftAttackMeter)
			{
				// The player counts on a neighbour lane unless it is more than 2 units behind.
				if (myPos1.z - 2f < enemyPos1.z)
				{
					isCanLeftAttack = true;
					leftAttackMeter = distance1;
				}
			}
		}
		else if ( (ln3 - cur) == 1 )
		{
			if (distance1 < rightAttackMeter)
			{
				if (myPos1.z - 2f < enemyPos1.z)
				{
					isCanRightAttack = true;
					rightAttackMeter = distance1;
				}
			}
		}
		
		if (isUnderAttack)
		{
			int lnCalc = 0;
			
			if (isCanLeftAttack && isCanRightAttack)
			{
				// With cars on both sides, the rival moves toward the side whose nearest car is
				// farther.
				lnCalc = (leftAttackMeter > rightAttackMeter) ? -1 : 1;
			}
			else
			{
				// Otherwise a random side is chosen, but a detected car flips it away: roll 0
				// gives -1, or +1 if the left is occupied.
				lnCalc = ((CustomRandom.Range(0, 2) == 0) ? -1 + ((isCanLeftAttack) ? 2 : 0) : 1 + ((isCanRightAttack) ? -2 : 0));
			}
			
			int btLine = targetLine + lnCalc;

			if (btLine < -2)
			{
				btLine += 2;
			}
			else if (btLine > 2)
			{
				btLine -= 2;
			}
			
			ln = btLine;
		}
		else
		{
			ln = cur;
		}

		targetLine = ln;
	}
	
	private void _OnProcessAI_Hurdle()
	{
	}
	
	/// <summary>
	/// Flat 50 while the player is in nitro.
	/// </summary>
	private void _OnProcessAI_Nitro()
	{
		speed = 50;
		targetSpeed = 50;
	}
	#endregion
}
