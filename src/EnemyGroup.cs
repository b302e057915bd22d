/*
 * Spawns traffic and rival cars during a run. Start pools ten instances of each of twelve enemy
 * prefabs and lays out preview cars. While play is not paused, in a tutorial or showing results,
 * Update spawns a wave each time the player's running distance passes a moving threshold. A timer
 * starts rival creation: _MakeRivalEnemy waits for the car's bundle, and EnemyRivalMaker.Create
 * calls _CreateRivalEnemyComplete back through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static CarData.InfoDB;

public class EnemyGroup : MonoBehaviour {
	private static readonly int maxCount = 10;	// XX - 중복 생성 개수

	public int Truck_A_StagePhase = 5;
	public float Truck_A_Step = 2000.0f;
	public int Truck_B_StagePhase = 3;
	public float Truck_B_Step = 1500.0f;
	public int Truck_C_StagePhase = 1;
	public float Truck_C_Step = 1750.0f;
	public int startRivalStagePhase = 1;
	/// <summary>
	/// curRivalIdleTime starts equal to the default cycle, so with default values the first rival
	/// is launched on the first eligible frame.
	/// </summary>
	public float cycleRivalCreateTime = 15.0f;
	private float curRivalIdleTime = 15.0f;

	private Enemy rivalEnemy = null;
	
	/// <summary>
	/// Pool indexed by enemy type and slot; enemyIndex holds the next slot to hand out for each
	/// type.
	/// </summary>
	private Enemy[,] enemyList = new Enemy[12, maxCount];
	private int[] enemyIndex = new int[12];
	private bool isFirstEnemy = false;
	private float nextGenerationPoint = 1.0f;
	/// <summary>
	/// Truck spawn points start at zero, so each truck type appears on the first wave once its
	/// stage phase is reached.
	/// </summary>
	private float nextTruck_A_Point;
	private float nextTruck_B_Point;
	private float nextTruck_C_Point;

	void Start() {
		for (int idx = 0; idx < 12; ++idx) {
			GameObject prefab = ResourceByOption.Load("Car/Enemy_" + ((Enemy.eEnemyType)idx).ToString()) as GameObject;
			for (int i = 0; i < maxCount; ++i) {
				GameObject clone = Instantiate(prefab) as GameObject;
				enemyList[idx, i] = clone.GetComponentInChildren<Enemy>();
				GOStatic.SetParent(clone, gameObject);
				enemyList[idx, i].Create();
			}
		}

		if (Glocalization.instance.spec.isDebugLog) {
			Truck_C_Step = 200;
			Truck_C_StagePhase = 0;
		}

		InitPreviewEnemy();
	}

	public void InitPreviewEnemy() {
		if (isFirstEnemy)
			return;

		// Spacing is random between 10 and 15, from z 0 up to 65; steps of 12 give cars at 0, 12,
		// 24, 36, 48 and 60.
		for (float zPos = 0; zPos < 65f; zPos += CustomRandom.Range(10f, 15f)) {
			Enemy EnemyComponent_ = MakePreviewModeEnemy();
			EnemyComponent_.mTrans.localPosition = new Vector3(
					EnemyComponent_.mTrans.localPosition.x, 
					EnemyComponent_.mTrans.localPosition.y,
					zPos);
		}
		isFirstEnemy = true;
	}

	void Update() {
		Player player = Player.instance;
		if (player.isPause || player.isTutorial)
			return;
		if (player.m_ResultManager != null) {
			if (player.m_ResultManager.GetComponent<ResultManager>().m_IsStartResult == true)
				return;
		}
		
		int stagePhase = (CRSystem.PlayInfo.playLevel == CRSystem.ePlayLevel.Normal) ? player.STAGE_NUMBER : player.STAGE_NUMBER + 1;

		_UpdateEnemyGeneration(stagePhase);

		// Rival Update
		if (Glocalization.instance.spec.isRival == true) {
			_UpdateRivalEnemyGeneration();
		}
	}

	private void _UpdateEnemyGeneration(int stagePhase) {
		Player player = Player.instance;
		if (player.m_runningDistance >= nextGenerationPoint) {
			// nitro
			bool nitroSet = false;
			if (player.IsNitroState() == true) {
				float launchUpDist = 5.5f;

				if (player.IsHyperBooster() == true)
					launchUpDist = 6.5f;

				// During nitro a cluster is spawned while the remaining distance exceeds a
				// speed-dependent margin; at speed 200 the margin is 5.5 - 2 = 3.5.
				if (player.m_remainDist > launchUpDist - player.speed * 0.01f) {
					int count = 0;
					int randomLine = CustomRandom.Range(0, 5);
					for (int i = 0; i < 6; ++i) {
						if (count < 3 && CustomRandom.Range(0, 50) < 35) {
							MakeEnemy(CustomRandom.Range(0, 8), ((i + randomLine) % 5) - 2);
							count += 1;
						}
					}
					nextGenerationPoint += (10 + count);
					nitroSet = true;
				}
			}

			if (nitroSet == false) {
				int line = CustomRandom.Range(0, 5) - 2;

				// The type range starts at the stage phase, capped at 2, so later stages skip the
				// first types.
				int beginType = Mathf.Min(stagePhase, 2);
				MakeEnemy(CustomRandom.Range(beginType, beginType + 3), line);

				if (CRSystem.PlayInfo.playLevel == CRSystem.ePlayLevel.Normal) {
					// Shifts the lane two places with wraparound (-2 to 0, 0 to 2, 1 to -2), so
					// the special car never shares the normal car's lane.
					int specialLine = (line + 4) % 5 - 2;
					MakeSpecialEnemy(specialLine);
				}

				// The gap shrinks with phase down to a floor: Normal phase 5 gives 38 - 4 = 34,
				// and phase 13 or more gives 28.
				if (CRSystem.PlayInfo.playLevel == CRSystem.ePlayLevel.Normal)
					nextGenerationPoint += (38 - Mathf.Clamp((int)(stagePhase * 0.8f), 0, 10));
				else
					nextGenerationPoint += (65 - Mathf.Clamp((int)(stagePhase * 0.3f), 0, 10));
			}
		}
	}

	private void _UpdateRivalEnemyGeneration() {
		Player player = Player.instance;
		if (player.isGameStart == false || player.STAGE_NUMBER < startRivalStagePhase)
			return;

		// The idle timer only advances while no rival is on the road and is reset to zero each
		// time a rival is launched.
		if (player.isRivalCreated == false) {
			curRivalIdleTime += Time.deltaTime;
		}

		if (curRivalIdleTime >= cycleRivalCreateTime) {
			StartCoroutine(_MakeRivalEnemy());
			curRivalIdleTime = 0;
		}
	}

	private Enemy MakePreviewModeEnemy() {
		int line = 0;

		Player player = Player.instance;
		while (true) {
			line = CustomRandom.Range(0, 5) - 2;
			if (line != player.currentLine)
				break;
		}

		return MakeEnemy(CustomRandom.Range(0, 3), line);
	}

	private Enemy MakeEnemy(int idx, int _line) {
		// Slots are handed out round-robin: after slot 9 the index wraps to 0, reusing the oldest
		// instance of that type even if it is still active.
		Enemy _enemy = enemyList[idx, enemyIndex[idx]];
		NGUITools.SetActive(_enemy.gameObject, true);
		_enemy.Init(_line);

		enemyIndex[idx] = (enemyIndex[idx] + 1) % maxCount;
		return _enemy;
	}

	private void MakeSpecialEnemy(int _line)
	{
		Player player = Player.instance;
		CRSystem.ePlayLevel playLevel = CRSystem.PlayInfo.playLevel;

		int stagePhase = (playLevel == CRSystem.ePlayLevel.Normal) ? player.STAGE_NUMBER : player.STAGE_NUMBER + 1;
		float dist = player.m_runningDistance;

		if (playLevel == CRSystem.ePlayLevel.Normal) {
			// At most one special car per wave, with trucks in priority order A, B, C; B and C
			// exclude each other through bounusTypeD. Distance 3000 with step 2000 schedules the
			// next A at 5000.
			if (stagePhase >= Truck_A_StagePhase && dist >= nextTruck_A_Point) {
				MakeEnemy(10, _line);
				nextTruck_A_Point = dist + Truck_A_Step;
			} 
			else if (stagePhase >= Truck_B_StagePhase && dist >= nextTruck_B_Point && CRSystem.PlayInfo.bounusTypeD == false) {
				MakeEnemy(9, _line);
				nextTruck_B_Point = dist + Truck_B_Step;
			}
			else if (stagePhase >= Truck_C_StagePhase && dist >= nextTruck_C_Point && CRSystem.PlayInfo.bounusTypeD == true) {
				MakeEnemy(11, _line);
				nextTruck_C_Point = dist + Truck_C_Step;
			}
			else if (stagePhase >= 1 && CustomRandom.Range(0, 100) < (10 + stagePhase * 2)) {
				MakeEnemy(5 + CustomRandom.Range(0, Mathf.Min(stagePhase, 4)), _line);
			}
		}
		else {
			if (stagePhase >= 1 && CustomRandom.Range(0, 100) < (10 + stagePhase * 2)) {
				MakeEnemy(5 + CustomRandom.Range(0, Mathf.Min(stagePhase, 4)), _line);
			}
		}
	}

	private IEnumerator _MakeRivalEnemy() {
		int EnemyStage = Player.instance.ENEMY_STAGE;
		// The stage is clamped into the table, and the class index is 4 minus the table value;
		// stage 5 reads 2, giving class 2.
		EnemyStage = Mathf.Clamp(EnemyStage, 0, EnemyRivalMaker.ms_RivalClassStage.Length-1);

		EnemyStage = 4 - EnemyRivalMaker.ms_RivalClassStage[EnemyStage];
		CRSystem.eCarClassType resultClass = (CRSystem.eCarClassType)EnemyStage;
		List<CarDynamicData> outlist;
		CarInfoManager.instance.GetRivalCarDataByClass(resultClass, out outlist);
		CarDynamicData carData = outlist[CustomRandom.Range(0, outlist.Count)];

		yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carData.carName));

		StartCoroutine(EnemyRivalMaker.Create(carData.carName, resultClass, this.gameObject));
	}
	
	private void _CreateRivalEnemyComplete(Enemy enemy) {
		// Any current rival is removed and destroyed first, even when the new enemy is null, so
		// only one rival is held at a time.
		if (rivalEnemy) {
			rivalEnemy.ImmediateRemove();
			DestroyImmediate(rivalEnemy.gameObject);
		}

		if (enemy == null) {
			return;
		}

		rivalEnemy = enemy;
		GOStatic.SetParent(rivalEnemy.gameObject, gameObject);
		rivalEnemy.Init(CustomRandom.Range(0, 5) - 2);
		rivalEnemy.mTrans.localPosition = new Vector3(0, 0, -4.5f);
		Player.instance.gameObject.SendMessage("OnShowTutorial", TutorialManager.eMessageType.PTTutorial10);
	}
}
