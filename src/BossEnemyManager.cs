/*
 * Spawns and recycles every car on a boss-mode road. Start prebuilds pools of ordinary enemy cars
 * and danger markers, then starts MakeBoss, a coroutine that loads each boss and its clone pools.
 * Each frame, Update either feeds ordinary traffic and rivals until the stage phase reaches the
 * next boss threshold, or, during a boss battle, turns the boss's clone requests into spawned
 * clones. Cars are reused round-robin through per-group indices, and the only object this class
 * destroys is the previous rival. The static bossEnemy and bossTimer are set here and read by the
 * clone and timer code.
 */
using UnityEngine;
using System.Collections;

public class BossEnemyManager : MonoBehaviour 
{
	/// <summary>
	/// Pool size per ordinary enemy type. MakeEnemy wraps its index modulo this, so the eleventh
	/// spawn of one type reuses the first car.
	/// </summary>
	private const int maxCount = 10;	
	/// <summary>
	/// Pool size per clone slot; MakeCloneEnemy wraps its index modulo this.
	/// </summary>
	private const int maxCloneCount = 6;
	/// <summary>
	/// One danger marker per lane. Start lines them up at x = 1.8 * (i - 2), so index 2 is the
	/// centre lane.
	/// </summary>
	private const int maxDanagercount = 5;
	
	// 전체 개체
	private Enemy[,] enemyList;
	/// <summary>
	/// Number of ordinary enemy types pooled. Start loads the prefab "Car/Enemy_" plus each
	/// eEnemyType value from 0 up to this count minus one.
	/// </summary>
	private int basicEnemyGroupLength = 11;
	// 현재 조종되는 개체의 Index
	private int[] enemyIndex;

	/// <summary>
	/// The single live rival car, replaced in _CreateRivalEnemyComplete.
	/// </summary>
	private Enemy rivalEnemy;
	
	/// <summary>
	/// Road position at which _UpdateEnemyGeneration next spawns traffic; it is compared against
	/// player.playerPos.
	/// </summary>
	private float nextGenerationPoint = 1f;
	
	/// <summary>
	/// Road positions from which the next truck of each kind may spawn. Each starts at 0 and is
	/// pushed forward by its Step after a spawn. A kind is only eligible once the stage phase
	/// reaches its StagePhase.
	/// </summary>
	private float nextTruck_A_Point;
	private float nextTruck_B_Point;
	private float nextTruck_C_Point;
	public int Truck_A_StagePhase = 5;
	public float Truck_A_Step = 2000f;
	public int Truck_B_StagePhase = 3;
	public float Truck_B_Step = 1500f;
	public int Truck_C_StagePhase = 1;
	public float Truck_C_Step = 500f;
	
	// ---------------------------------------
	public int startRivalStagePhase = 1;
	public float cycleRivalCreateTime = 15.0f;
	/// <summary>
	/// Starts equal to the cycle, so the first rival is requested as soon as rivals are allowed.
	/// </summary>
	private float curRivalIdleTime = 15.0f;
	//////////////////////////////////////////
	
	private int StartBossStagePhase = 3;
	/// <summary>
	/// Both values are overwritten in Start from BossDataBase. StartBossStagePhase is the phase
	/// that triggers the next boss and grows by nextBossStage after each one.
	/// </summary>
	private int nextBossStage = 3;
	
	/// <summary>
	/// The boss currently in play. The clone generators read its lane, level and request flags, so
	/// they rely on _MakeBossEnemy having set it.
	/// </summary>
	public static EnemyBoss bossEnemy;
	private EnemyBoss[] enemyBossList;
	/// <summary>
	/// Rows are clone slots handed out in MakeBoss: one attack slot per boss, plus one skill slot
	/// for FireWall or Bombing bosses. Columns are the maxCloneCount pooled copies. enemyCloneIndex
	/// holds each row's next copy.
	/// </summary>
	private EnemyClone[,] enemyCloneList;
	private int[] enemyCloneIndex;
	
	private DangerEffect[] dangerEffect; 
	
	/// <summary>
	/// Guards InitPreviewEnemy so the opening traffic is laid down only once.
	/// </summary>
	private bool isFirstEnemy = false;
	
	/// <summary>
	/// Because this is a struct held in an array, it changes in place only through dangerEffect[i];
	/// a copy in a local would update the copy instead.
	/// </summary>
	private struct DangerEffect{
		public GameObject danagerObj;
		public float aliveTime;
		public bool isPlay;
		
		public void Play()
		{
			NGUITools.SetActive (danagerObj, true);
			// CheckingDanagerEffect counts this down during a boss battle and stops the marker at
			// zero.
			aliveTime = 1.5f;
			isPlay = true;
		}
		
		public void Stop()
		{
			isPlay = false;
			NGUITools.SetActive (danagerObj, false);
		}
	};
	

    //-------------- 추가사항--------------
    private bool isGameEndBoss = false; 
    [HideInInspector]
	public static BossTimer bossTimer;
	public AudioSource[] hiddenEffect;
    /// <summary>
    /// A value of 0 or more overrides the boss chosen in _MakeBossEnemy; -1 keeps the normal
    /// choice.
    /// </summary>
    public int BossIndex = -1;
    //-------------------------------------

	/// <summary>
	/// 적차량 생성
	/// </summary>
	public void InitPreviewEnemy()
	{
		float genPoint = 0f;

		if(isFirstEnemy == true)
			return;

		// Lays cars ahead of the start from z = 0 to below 65, spaced by random gaps of 10 to 15.
		// For example, gaps of 12, 13, 13, 14 and 12 give cars at 0, 12, 25, 38, 52 and 64.
		while ( genPoint < 65f ) {
			Enemy enemy = MakePreviewModeEnemy(  );
			enemy.mTrans.localPosition = 
				new Vector3( enemy.mTrans.localPosition.x , enemy.mTrans.localPosition.y , genPoint );
		
			genPoint += CustomRandom.Range(10.0f, 15.0f);
		}
		
		isFirstEnemy = true;
	}
	/// <summary>
	/// 미리보기 모드용 적차량 생성
	/// </summary>
	private Enemy MakePreviewModeEnemy()
	{
		// Rerolls the lane until it differs from the player's, so no preview car sits in the
		// player's lane. Only types 0 to 2 are used.
		int line = 0;
		Player player = Player.instance;
		while( true )
		{
			line = CustomRandom.Range ( 0, 5 ) - 2;
			if( line != player.currentLine )
			{
				break;
			}
		}
		return MakeEnemy( CustomRandom.Range ( 0 , 3 ) , line );
		
	}
	/// <summary>
	/// 스테이지타입 / 스페셜타입 에서 사용 
	/// </summary>
	private Enemy MakeEnemy(int idx, int _line)
	{
		// 주어진 index로 이동
		Enemy enemy = enemyList[idx, enemyIndex[idx]];
		// Takes the next car in this type's ring and reactivates it; a car still on the road is
		// simply re-initialised in the new lane. For example, with enemyIndex[idx] at 9, car 9 is
		// used and the index wraps to 0.
		NGUITools.SetActive( enemy.gameObject, true );
		// E생성
		enemy.Init( _line );
		enemyIndex[idx] = ( enemyIndex[idx] + 1 ) % maxCount;
		return enemy;
	}

	private void MakeCloneEnemy(int idx, int _line, int _level, Enemy.eCloneType _type, Vector3 posOffset)
	{
		// 주어진 index로 이동
		int startIdx = enemyCloneIndex[idx];
		// Uses the same ring scheme as MakeEnemy, kept per clone slot.
		EnemyClone enemy = enemyCloneList[idx, startIdx];
		
		Vector3 pos = posOffset;
		{
			// 라인위치이동
			pos.x += _line * Background.lineSpace;	
			// 메인차위치
			pos.z += bossEnemy.mTrans.localPosition.z;
			// The offset is relative to the lane and to the boss's current z, so clones appear at
			// a fixed distance from the boss wherever it is on the road.
			enemy.mTrans.localPosition = pos;
		}
		
		// Clone 정보 설정
		enemy.bossLevel = _level;
		enemy.cloneType	= _type;
		
		// E생성
		StartCoroutine( StartCloneEnemy(enemy, _line) );
		// The index advances now, before the coroutine activates the clone, so two calls in one
		// frame take different copies even when one of them is delayed.
		enemyCloneIndex[idx] = ( startIdx + 1 ) % maxCloneCount;
	}
	
	private IEnumerator StartCloneEnemy(EnemyClone enemy, int line)
	{
		//타입 B 클론은 중간에 딜레이를 준 뒤 등장
		if(enemy.cloneType == Enemy.eCloneType.CloneTypeB){
			// Type B clones appear half a second later, which staggers a pair spawned together.
			yield return new WaitForSeconds(0.5f);
		}		
		
		NGUITools.SetActive( enemy.gameObject, true );
		enemy.Init( line );
		
		//클론 AI 설정		
		if(enemy.cloneSkillAIType == Enemy.eCloneAIType.CloneAITypeD)
		{
			// For bombing skill clones, the hidden sound for the clone's lane plays half a second
			// after it appears. Adding 2 maps the signed lane onto the array index.
			yield return new WaitForSeconds(0.5f);
			hiddenEffect[line+2].Play();
		}
	}
	
	private void MakeSpecialEnemy(int _line)
	{
		Player player = Player.instance;
		CRSystem.ePlayLevel levelType = CRSystem.sRoot.gameLevel;
		// Arcade uses the phase index as is; other levels add 1, the same value Update computes.
		int stagePhase =
			player.StagePhaseIndex + ( ( levelType == CRSystem.ePlayLevel.Arcade ) ? 0 : 1 ) ;
		float playerPos = player.playerPos;

		// 반드시 나와야 할 적.
		if ( levelType == CRSystem.ePlayLevel.Arcade ) {
			// Checks run in priority order: truck A, truck B, truck C, then a random special car.
			// At most one extra car is spawned per call.
			if( stagePhase >= Truck_A_StagePhase && playerPos >= nextTruck_A_Point )
			{
				MakeEnemy( 10, _line );
				// Schedules the next A truck Truck_A_Step units past where this one spawned. For
				// example, a spawn at 3000 with the default step of 2000 allows the next one from
				// 5000.
				nextTruck_A_Point = playerPos + Truck_A_Step;
			}
			else if( stagePhase >= Truck_B_StagePhase && playerPos >= nextTruck_B_Point )
			{
				MakeEnemy( 9, _line );
				nextTruck_B_Point = playerPos + Truck_B_Step;
			}
			else if( stagePhase >= Truck_C_StagePhase && playerPos >= nextTruck_C_Point )
			{
				MakeEnemy( 11, _line );
				nextTruck_C_Point = playerPos + Truck_C_Step;
			}
			else if( stagePhase >= 1 &&
				    CustomRandom.Range( 0, 100 ) < 10 + stagePhase * 2 )
			{
				// The roll must come under 10 + 2 * stagePhase, and the type is 5 plus an offset
				// drawn from Range(0, min(stagePhase, 4)). At phase 3 the roll must be under 16
				// and the offset comes from Range(0, 3).
				MakeEnemy( 5 + CustomRandom.Range( 0, Mathf.Min( stagePhase, 4 ) ), _line );
			}
		} else {
			if( stagePhase >= 1 &&
				CustomRandom.Range( 0, 100 ) < 10 + stagePhase * 2 )
			{
				MakeEnemy( 5 + CustomRandom.Range( 0, Mathf.Min( stagePhase, 4 ) ), _line );
			}
		}
		
	}

	private IEnumerator _MakeBossEnemy() 
	{
		Player player = Player.instance;
		int bossIndex = 0;
		
		// On a repeat attempt (not the first boss battle) the same boss comes back. On a first
		// battle, a pending hidden boss is served once and its counters are cleared. Otherwise a
		// random boss from the loaded range is drawn, rerolling until it differs from the last
		// one.
		if (! player.isFirstBossBattle)
		{
			bossIndex = player.curBossIndex;
		}
		else if (Player.instance.isGetHiddenBoss)
		{
			Player.instance.hiddenBossPOPCnt = 0;
			Player.instance.isGetHiddenBoss = false;
			bossIndex = 2;   //   DieHard
		}
		else
		{
            int startIdx = BossDataBase.instance.bossStartIndex;
            int endIdx = startIdx + BossDataBase.instance.curBossCount;
            while(true)
            {
            	// 보스차량 생성 ! 
            	bossIndex = CustomRandom.Range(startIdx , endIdx );
            	if(bossIndex != player.curBossIndex){
            		break;
            	}
            }
        }
		
		//----------------------------------------------

		//---------------- 인트로 분기 ------------------
        if (BossIndex > -1)
        {
            bossIndex = BossIndex;
        }
        //----------------------------------------------

        player.curBossIndex = bossIndex;
		
        // enemyBossList holds curBossCount entries from 0, so bossStartIndex is taken off
        // bossIndex.
        EnemyBoss enemy = enemyBossList[bossIndex - BossDataBase.instance.bossStartIndex];

		player.SetBossReady(bossIndex);//보스 시작 준비.
		
		NGUITools.SetActive( enemy.gameObject, true );
		enemy.Init(0);
		
		//--------------------------------------
		
		bossEnemy = enemy;
		
		// The boss's health fraction fills the timer's HP bar as the countdown starts.
		float PrevHP = (enemy.carHP / enemy.totalHP);
		bossTimer.OnStart(PrevHP);
		
		yield return null;
	}
	
	private IEnumerator _MakeRivalEnemy() 
	{		
		// 스테이지에 따른 라이벌카 클래스 결정		
		int EnemyStage = Player.instance.StageIndex;
		// The stage index is clamped into the ms_RivalClassStage table and mapped through it. The
		// car class is 4 minus the mapped value, so a mapped 1 gives eCarClassType value 3.
		EnemyStage = Mathf.Clamp(EnemyStage, 0, EnemyRivalMaker.ms_RivalClassStage.Length -1);
		EnemyStage = EnemyRivalMaker.ms_RivalClassStage[EnemyStage];		
		
		CRSystem.eCarClassType resultClass = (CRSystem.eCarClassType)(4- EnemyStage);
		
		// 라이벌카 리스트 구한뒤 랜덤 선택
		System.Collections.Generic.List<CarDynamicData> outlist;
		CarInfoManager.instance.GetRivalCarDataByClass(resultClass , out outlist );

		// Picks a random rival of that class. Its asset bundle is loaded before
		// EnemyRivalMaker.Create is started with this object.
		CarDynamicData carData = outlist[ CustomRandom.Range( 0 , outlist.Count ) ];
		
	    // 해당 에셋 로딩 후 동적 생성
		yield return StartCoroutine ( AssetBundleManager.instance.GetLoadResource(carData.carName) );
		StartCoroutine(EnemyRivalMaker.Create( carData.carName , resultClass
				, gameObject));
	}
	

	/// <summary>
	/// 라이벌 카 생성 완료
	/// </summary>
	private void _CreateRivalEnemyComplete(Enemy enemy)
	{
		// Any earlier rival is removed and destroyed before the new one is kept, so only one rival
		// exists at a time. A null enemy leaves none.
		if( rivalEnemy )
		{
			rivalEnemy.ImmediateRemove(  );
			DestroyImmediate( rivalEnemy.gameObject );
		}

        if (enemy == null)
            return;

		rivalEnemy = enemy;
		
		GOStatic.SetParent( rivalEnemy.gameObject, gameObject );
		rivalEnemy.Init( CustomRandom.Range( 0, 5 ) - 2 );
		// Placed at z -4.5 in the random lane picked by Init.
		rivalEnemy.mTrans.localPosition = new Vector3( 0.0f, 0.0f, -4.5f );
        
		Player.instance.gameObject.SendMessage("OnShowTutorial", TutorialManager.eMessageType.PTTutorial10 );
	}

	private void Start() 
	{
		// Only boss levels use this manager; in any other mode it builds nothing.
		if( CRSystem.sRoot.gameLevel != CRSystem.ePlayLevel.Boss )
		{
			return;
		}

		enemyList = new Enemy[basicEnemyGroupLength, maxCount];
		enemyIndex = new int[basicEnemyGroupLength];
		
		GameObject loadGO;
		GameObject makeGO;

		// 미리 리스팅해놓는다.
		for(int j = 0 ; j < basicEnemyGroupLength ; j++)
		{
			// All types and copies are built up front: each is parented here and has Create called
			// once. Activation happens later in MakeEnemy.
			loadGO = ResourceByOption.Load("Car/Enemy_" + (Enemy.eEnemyType)j) as GameObject;
			for(int i = 0 ; i < maxCount ; i++)
			{	
				makeGO = Instantiate( loadGO ) as GameObject;
				enemyList[j, i] = makeGO.GetComponent<Enemy>();
                GOStatic.SetParent ( makeGO , gameObject );
				enemyList[j, i].Create();				
			}
		}
		// ------------------------------
		
		dangerEffect = new DangerEffect[maxDanagercount];
		loadGO = Resources.Load("Car/Clone_Danger") as GameObject;
		for(int i = 0 ; i < maxDanagercount ; i++)
		{
			makeGO = Instantiate( loadGO ) as GameObject;
			
			GOStatic.SetParent(makeGO, gameObject);
			makeGO.transform.localPosition = new Vector3(1.8f * (i - 2), 1.0f, 3.0f);
			dangerEffect[i].danagerObj = makeGO;
			// Markers start hidden, and Stop also clears isPlay.
			dangerEffect[i].Stop();
		}
		
		// bossTimer is static, so _MakeBossEnemy reaches the timer found here by its tag.
		GameObject bossTimerObj = GameObject.FindWithTag("Timer");
		bossTimer = bossTimerObj.GetComponent<BossTimer>();

		StartBossStagePhase = BossDataBase.instance.startStage;
		nextBossStage = BossDataBase.instance.nextStage;
		
		// MakeBoss is a coroutine that waits on bundle loads, so the boss pools fill over later
		// frames while the preview traffic is laid out at once.
		StartCoroutine(MakeBoss());
		InitPreviewEnemy();
	}
	
	//보스적 초기화하는 함수
	private IEnumerator MakeBoss()
	{
		int startIndex = BossDataBase.instance.bossStartIndex;		// 시작위치
		int bossCount = BossDataBase.instance.curBossCount;
		int cloneMaxCount = BossDataBase.instance.cloneMaxCount;
		
		// One boss per index from bossStartIndex, so enemyBossList[i] holds boss startIndex + i.
		enemyBossList = new EnemyBoss[bossCount];
		enemyCloneList = new EnemyClone[cloneMaxCount,maxCloneCount];
		
		bool low = CRSystem.sRoot.IsOption( PlayOption.eQuality.Low );
		string lowStr = "_LOW";
		
		// cloneCount hands out clone slots in order. For example, a FireWall boss, a boss with no
		// skill and a Bombing boss take slots 0–1, 2 and 3–4, ending at 5.
		int cloneCount = 0;
		int c = 0;
		
		for(int i = 0 ; i < bossCount; i ++)
        {
			c = startIndex+i;
			
			BossData info = BossDataBase.instance.GetBossData(c);
			
			string assetBundleName = info.name;
			yield return StartCoroutine( AssetBundleManager.instance.GetLoadResource( assetBundleName ) );
			
			// The _LOW suffix changes only the prefab name; the bundle is still looked up by
			// info.name.
			if(low) assetBundleName +=lowStr;
			//회피기동 적 생성
			GameObject enemyObject = Instantiate(AssetBundleManager.instance.GetResourceGameObject(info.name, "Boss_"+assetBundleName)) as GameObject;
			enemyBossList[i] = enemyObject.GetComponent<EnemyBoss>();
			GOStatic.SetParent ( enemyObject , gameObject );
			enemyBossList[i].Create();
			enemyBossList[i].myBossData = info;
			
			/********** Clone 생성처리 ***********/
			enemyBossList[i].attackCloneIndex = cloneCount;
			// Bosses wait hidden until _MakeBossEnemy picks one.
			NGUITools.SetActive ( enemyObject , false );
			
			MakeClone( cloneCount++, info.name , startIndex+i, false , (Enemy.eCloneAIType)info.attackType);

			//클론-스킬형
			if(info.skillType == BossData.eSKillType.FireWall)
			{
				enemyBossList[i].skillCloneIndex = cloneCount;
				MakeClone( cloneCount++, info.name , startIndex+i, true , Enemy.eCloneAIType.CloneAITypeC );
			}
			else if(info.skillType == BossData.eSKillType.Bombing)
			{
				enemyBossList[i].skillCloneIndex = cloneCount;
				MakeClone( cloneCount++, info.name , startIndex+i, true , Enemy.eCloneAIType.CloneAITypeD );
			}
        }
        // Created only after every boss has loaded, sized to the slots actually used.
        enemyCloneIndex = new int[cloneCount];
	}
	
	/// <summary>
	/// 클론 생성
	/// </summary>
	private void MakeClone(int idx, string name, int bossIndex ,bool isSkill, Enemy.eCloneAIType type)
	{
		string loadCloneName = "";
        
		if(isSkill){
			loadCloneName = "Clone_Skill_" + name;
		}
		else{
			loadCloneName = "Clone_" + name;
		}
			
		// Skill clones use the "Clone_Skill_" prefab and store the AI type as cloneSkillAIType.
		// Attack clones use "Clone_" and cloneAttackAIType. Every copy is created hidden.
		GameObject loadGO = AssetBundleManager.instance.GetResourceGameObject( name , loadCloneName );

		for(int i = 0 ; i < maxCloneCount; i++)
		{	
			GameObject makeGO = Instantiate( loadGO ) as GameObject;
			enemyCloneList[idx, i] = makeGO.GetComponent<EnemyClone>();
			GOStatic.SetParent ( makeGO , gameObject );
			enemyCloneList[idx, i].Create();
			
			enemyCloneList[idx, i].bossIndex = bossIndex;
			enemyCloneList[idx, i].isSkillClone = isSkill;
			
			if(isSkill){
				enemyCloneList[idx, i].cloneSkillAIType = type;
			}
			else{
				enemyCloneList[idx, i].cloneAttackAIType = type;
			}
			NGUITools.SetActive( makeGO, false );
			
		}
	}

	private void Update()
	{
        // Checks run in this order: end-of-boss flag, pause or tutorial, result screen, then a
        // one-frame request to hide every clone, which also skips generation that frame.
        if (isGameEndBoss == true)
            return;


		Player player = Player.instance;
		// 임시		
		if( player.isPause || player.isTutorial )
		{
			return;
		}
		
		if (player.m_ResultManager != null && 
			player.m_ResultManager.GetComponent<ResultManager>().m_IsStartResult == true)
			return;
		
		//=============================================================================
		if (player.isHideClone)
		{
			HideAllClone();
			player.isHideClone = false;
			return;
		}
		
		//=============================================================================

		int stagePhase = player.StagePhaseIndex + ( ( CRSystem.sRoot.gameLevel == CRSystem.ePlayLevel.Arcade ) ? 0 : 1 ) ;

		// Outside a boss battle, ordinary and rival traffic run only on frames when no boss is
		// started. During a battle, a skill-clone request is handled before an attack-clone
		// request. Each generator clears its own flag, so each request spawns once.
		if( !player.isBossBattle && !player.isPlayerBossEnding )
		{
			if( _UpdateBossEnemyGeneration(  ) )
			{
				_UpdateEnemyGeneration(  stagePhase  );//일반적인 차량 생성
				
				// ----------------------------------------
				_UpdateRivalEnemyGeneration(  );
				// -----------------------------------------
			}				
		}
		else if(bossEnemy != null)
		{
			if(bossEnemy.isMakeSkillClone)
			{
				int bossLevel = bossEnemy.bossLevel; 
				
				switch(bossEnemy.cloneSkillAIType)
				{
					case Enemy.eCloneAIType.CloneAITypeC:
						_UpdateCloneEnemyGenerationC( bossLevel );
						break;
					case Enemy.eCloneAIType.CloneAITypeD:
						_UpdateCloneEnemyGenerationD( bossLevel );
						break;
				}
			}
			else if(bossEnemy.isMakeAttackClone)
			{
				int bossLevel = bossEnemy.bossLevel;
				switch(bossEnemy.cloneAttackAIType)
				{
					case Enemy.eCloneAIType.CloneAITypeA:
						_UpdateCloneEnemyGenerationA( bossLevel );
						break;
					case Enemy.eCloneAIType.CloneAITypeB:
						_UpdateCloneEnemyGenerationB( bossLevel );
						break;
				}
			}
		}
		
		// Markers tick down only while the battle runs. Afterwards, a one-shot cleanup flag stops
		// any still showing.
		if( player.isBossBattle )
		{//보스 시작!!
			CheckingDanagerEffect(false);
		}
		else if(player.isCleanupBossEffect)
		{
			player.isCleanupBossEffect = false;
			CheckingDanagerEffect(true);
		}
	}
	
	private void CheckingDanagerEffect(bool clean)
	{
		for(int i = 0 ; i < maxDanagercount ; i++)
		{
			if(dangerEffect[i].isPlay == true){
				dangerEffect[i].aliveTime -= Time.deltaTime;
				// With clean set, every playing marker stops regardless of the time it has left.
				if(dangerEffect[i].aliveTime <= 0 || clean){
					dangerEffect[i].Stop();
				}
			}
		}
	}
	
	private void HideAllClone()
	{
		// Walks every row the clone pool was sized for.
		int cloneMaxCount = BossDataBase.instance.cloneMaxCount;
		for(int i = 0 ; i < cloneMaxCount ; i++)
		{
			for(int j = 0 ; j < maxCloneCount ; j++)
			{
				NGUITools.SetActive( enemyCloneList[i, j].gameObject, false );
			}
		}
	}
	
	//보스적 생성(미사일형)
	private void _UpdateCloneEnemyGenerationD(int bossLevel )
	{
		// Shows the danger marker over the targeted lane, then drops a clone from 15 above and 22
		// behind the boss.
		int line = bossEnemy.curDangerLine + 2;
		
		dangerEffect[line].Play();

		Vector3 posOffset = new Vector3(0, 15.0f, -22.0f);

		MakeCloneEnemy(bossEnemy.makeCloneIndex, bossEnemy.curDangerLine, bossLevel,
			Enemy.eCloneType.CloneTypeA, posOffset);
		bossEnemy.isMakeSkillClone = false;
	}

	//보스적 생성(방화벽형)
	private void _UpdateCloneEnemyGenerationC( int bossLevel )
	{
		// Fire-wall clones always spawn in the centre lane, 6 units behind the boss.
		Vector3 posOffset = new Vector3(0, 0, -6.0f);

		MakeCloneEnemy(bossEnemy.makeCloneIndex, 0, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
		bossEnemy.isMakeSkillClone = false;

	}

	//보스적 생성(횡이동형)
	private void _UpdateCloneEnemyGenerationB( int bossLevel ) 
	{
		Vector3 posOffset = new Vector3(0, 1.7f, -6.0f);

		// Spawns in the boss's own lane, slightly raised and 6 units behind it.
		MakeCloneEnemy(bossEnemy.makeCloneIndex, bossEnemy.currentLine, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
		bossEnemy.isMakeAttackClone = false;
	}
	
	//보스적 생성(공격형)
	private void _UpdateCloneEnemyGenerationA( int bossLevel )
	{
		Vector3 posOffset = Vector3.zero;
		
		int idx = bossEnemy.makeCloneIndex;
		
		// attackLevel picks the pattern. Levels 3, 4, 5 and 7 spawn two clones in distinct random
		// lanes, typed A+A, A+B, A+C and B+B. Level 6 spawns A in both outer lanes and B in the
		// centre. Any other level spawns one clone whose type is attackLevel cast to eCloneType.
		switch (bossEnemy.attackLevel)
		{
		case 3:
			{
				int line1 = CustomRandom.Range(0,5) - 2;
				int line2 = GetOtherLine(line1);
				
				MakeCloneEnemy(idx, line1, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
				MakeCloneEnemy(idx, line2, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
				break;
			}
		case 4:
			{
				int line1 = CustomRandom.Range(0,5) - 2;
				int line2 = GetOtherLine(line1);
				
				MakeCloneEnemy(idx, line1, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
				MakeCloneEnemy(idx, line2, bossLevel, Enemy.eCloneType.CloneTypeB, posOffset);
				break;
			}
		case 5:
			{
				int line1 = CustomRandom.Range(0,5) - 2;
				int line2 = GetOtherLine(line1);
				
				MakeCloneEnemy(idx, line1, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
				MakeCloneEnemy(idx, line2, bossLevel, Enemy.eCloneType.CloneTypeC, posOffset);
				break;
			}
		case 6:
			{
				MakeCloneEnemy(idx, -2, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
				MakeCloneEnemy(idx, 2, bossLevel, Enemy.eCloneType.CloneTypeA, posOffset);
				MakeCloneEnemy(idx, 0, bossLevel, Enemy.eCloneType.CloneTypeB, posOffset);
				break;
			}
		case 7:
			{
				int line1 = CustomRandom.Range(0,5) - 2;
				int line2 = GetOtherLine(line1);
				
				MakeCloneEnemy(idx, line1, bossLevel, Enemy.eCloneType.CloneTypeB, posOffset);
				MakeCloneEnemy(idx, line2, bossLevel, Enemy.eCloneType.CloneTypeB, posOffset);
				break;
			}
		default:
			{
				int line = CustomRandom.Range(0,5) - 2;
				MakeCloneEnemy(idx, line, bossLevel, (Enemy.eCloneType)bossEnemy.attackLevel, posOffset);
				
				break;
			}
		}
		
		bossEnemy.isMakeAttackClone = false;
	}
	
	private int GetOtherLine(int line)
	{
		// Rerolls until the lane differs from line.
		int l;
		while(true)
		{
			l = CustomRandom.Range(0,5) -2;
			if(l != line){
				break;
			}
		}
		return l;
	}
	
	/// <summary>
	/// 일반적인 적 생성
	/// </summary>
	/// <param name="stagePhase">이동한 도로 비율</param>
	private void _UpdateEnemyGeneration(int stagePhase ) 
	{
		Player player = Player.instance;
		
		// Nothing spawns until the player passes the scheduled point, and one wave is made per
		// crossing.
		if( player.playerPos >= nextGenerationPoint )
		{
			bool visited = false;
			
			//---------------------------------
			// 가속도가 특정 이상이면 생성.	
			if( player.IsNitroState() )
			{
				float nitroMinusAccel = 5.5f;
				if (player.IsHyperBooster())
				{
					nitroMinusAccel = 6.5f;
				}

				// During nitro, a burst spawns when acceleration beats a threshold that falls with
				// speed. The threshold is 5.5 (6.5 with the hyper booster) minus 1% of speed, so
				// at speed 200 it is 3.5.
				if(player.speedForAccel > nitroMinusAccel - player.speed * 0.01f) {
					int createCount = 0;
					int line = CustomRandom.Range( 0, 5 );
					// Up to six tries, each passing on a roll under 35 of 50, stop after three
					// cars. The tries use consecutive lanes from a random start, wrapping across
					// the five lanes.
					for(int i = 0; i < 6 && createCount < 3; ++i)
	                {
	                	if(CustomRandom.Range(0, 50) < 35) {
							MakeEnemy(CustomRandom.Range( 0, 8 ) , ( i + line ) % 5 - 2 );
	                		++createCount;
	                	}
	                }
					// This adds to the old point rather than to the player's position, so after a
					// lag the next wave can come sooner.
					nextGenerationPoint += 10.0f + createCount;
					visited = true;
				}
			}
			//------------------------------------
			// 3- 5선 랜덤하게 생성
			if( !visited )
			{
				int line = CustomRandom.Range( 0, 5 ) - 2;
				// The type is drawn from a window starting at min(stagePhase, 2), so later phases
				// shift to higher types.
				int idx = Mathf.Min( stagePhase, 2 );
				MakeEnemy( CustomRandom.Range( idx, idx+3 ), line );
				
				if( CRSystem.sRoot.gameLevel == CRSystem.ePlayLevel.Arcade )
				{// 한줄 더 체크해서 추가생성 (특수)
					int nextLine;
					// Moves two lanes to the right with wraparound: lane -2 gives 0, and lane 1
					// gives -2.
					nextLine = ( line + 4 ) % 5 - 2;
					MakeSpecialEnemy( nextLine );
				}
				
				// 차기 생성시점...
				if( CRSystem.sRoot.gameLevel == CRSystem.ePlayLevel.Arcade )
				{
					// The gap shrinks with phase, by at most 10. In Arcade it is 38 - (int)(0.8 *
					// phase), e.g. 34 at phase 5; otherwise it is 45 - (int)(0.3 * phase), e.g. 44
					// at phase 5.
					nextGenerationPoint = player.playerPos + 
						( 38f - Mathf.Clamp( (int) (stagePhase * 0.8f) , 0 , 10 ) ) ;
				}
				else
				{
					nextGenerationPoint = player.playerPos + 
						( 45f - Mathf.Clamp( (int) (stagePhase * 0.3f) , 0 , 10 ) ) ;			
				}
			}
		}
	}
	
	private bool _UpdateBossEnemyGeneration() 
	{
		Player player = Player.instance;
		// Returns true to let ordinary traffic run, and false only on the frame a boss is started.
		if ( !player.isGameStart || player.isAfterBoss )
		{
			return true;
		}
		
		if(player.StagePhaseIndex < StartBossStagePhase )
		{
			return true;
		}
		
		// The next boss threshold moves up before the boss starts, so one crossing triggers only
		// one boss. With startStage 3 and nextStage 3, bosses come at phases 3, 6 and 9.
		StartBossStagePhase += nextBossStage;

		StartCoroutine(_MakeBossEnemy(  ));
		
		return false;
	}

	
	private void _UpdateRivalEnemyGeneration() 
	{
		Player player = Player.instance;
		if ( !player.isGameStart
			 || ( player.StagePhaseIndex < startRivalStagePhase ) 
		   )
			return;
			
		// 체크 ( 적생성 없는 상태 )
		if ( !player.isAfterBoss )
			curRivalIdleTime += Time.deltaTime;
		
		if( curRivalIdleTime >= cycleRivalCreateTime )
		{
			StartCoroutine(_MakeRivalEnemy());
			// Reset right after the request, so the next rival comes one full cycle later.
			curRivalIdleTime = 0.0f;			
		}		
	}

	
	private void OnDestroy()
	{
		// Turns off the rail charge sound when the manager goes away.
		Player.instance.PlayWeaponSound( BossWeaponRail.eRailType.isChargeSound , false );
	}

}
