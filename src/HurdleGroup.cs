using UnityEngine;
using System.Collections;

/// <summary>
/// Places hurdles and pickups ahead of the player from section data. Each section repeats its
/// hurdle list a fixed number of times, each repeat a fixed distance apart, then the next section
/// follows.
/// </summary>
public class HurdleGroup : MonoBehaviour
{
	protected const int ms_InitPoolingCount = 10;		//초기 만들 장애물 Pool 갯수
	/// <summary>
	/// Everything is spawned this far ahead of the player's travelled distance, so objects appear
	/// before they come into view.
	/// </summary>
	protected const float ms_PreCreateDistance = 80.0f;

    public enum eHurdleType
    {
        Cone = 0,
        OilSpot,
        SmallWall,
        ParkingCar,
        TroubleCar,
        DangerMark,
		Jewel,
		JewelSmall,
        /// <summary>
        /// Must stay in the same order as eResourceHurdleType. The index found from a data name is
        /// used directly as an eHurdleType.
        /// </summary>
        MaxCount
    }
    //리소스에 이름과 다르다
    public enum eResourceHurdleType
    {
        /// <summary>
        /// These names are the type strings in the data table. Their order fixes the index each
        /// name maps to, so it must match eHurdleType.
        /// </summary>
        cone = 0,
        oil,
        wall01,
        parking,
        damage,
        dangermark,
		jewel,
		jewelsmall,
		
		MaxCount
    }
	
	protected GameObject[]				m_HurdlePrefabArray			= new GameObject[(int)eHurdleType.MaxCount];
	protected HurdleObjectPool[]		m_HurdleObjectPoolArray		= new HurdleObjectPool[(int)eHurdleType.MaxCount];
    protected Hurdle.HurdleDataBase		m_HurdleDB;
	
	//DB에 있는 이름을 Index로 변환하기 위해 사용하는 HashTable 변수
	System.Collections.Hashtable 		m_DBNameToIndex				= new System.Collections.Hashtable();
	int									m_ConstHurdleLoopCount;		//섹션별 반복 횟수(섹션에서 반복하여 나오는 횟수)
	int									m_ConstHurdleDistance;		//섹션이 반복되는 거리(섹션에서 반복하여 나오는 거리)
	/// <summary>
	/// A value of -1 means there is nothing left to trigger, and _IsUpdateDistance ignores it.
	/// </summary>
	float								m_UpdateSectionLoopDistance	= -1.0f;	//섹션 Loop 갱신 거리
	float								m_UpdateHurdleDistance		= -1.0f;	//장애물 갱신 거리
	float								m_UpdateSectionDistance		= -1.0f;	//섹션 갱신 거리
	int									m_CurSectionIndex;				//현재 섹션 인덱스
	int 								m_CurHurdleIndex;				//현재 장애물 인덱스
	int									m_CurSectionLoopCount;			//섹션 반복 횟수
	bool								m_IsNextRewindSection;			//섹션 DB를 한바퀴돌아 되감기를 할것인가
	float								m_HurdleSectionStartWorldDistance;//섹션에 시작하는 월드 상 위치 셋팅


	//=============================================
	void			Start					()									
	{
		// In other play modes the whole group is switched off, so Update never runs without the
		// data loaded.
		if( CRSystem.instance.playLevel != CRSystem.ePlayLevel.Huddle)				//장애물 모드가 아닐때는 사용하지 않는다.
		{
			NGUITools.SetActive(gameObject, false);	
			return;
		}
		
        m_HurdleDB					= Hurdle.HurdleDataBase.instance;
		m_ConstHurdleLoopCount		= m_HurdleDB.GetCommonData().GetLoopCount();
		m_ConstHurdleDistance		= m_HurdleDB.GetCommonData().GetDistance();
		// The prefabs and name lookup must exist before the pools are built, and the pools before
		// the first placement.
		BuildDBNameToIndex();
        BuildPrefabArray();
        CachingHurdleObject();
		InitHurdleState();
    }	
	//=============================================
	protected void	InitHurdleState					()						
	{
		//섹션 갯수가 있는가?
		if(m_HurdleDB.GetSectionGroupCount() == 0)
		{
			Debug.LogError("not have section group at DB");
			Debug.Break();
			return;
		}
		
		// Starting at -1 lets the first placement come out as index 0, since _UpdateHurdle
		// increments before reading.
		m_CurHurdleIndex = -1;
		m_CurSectionIndex = 0;				//섹션 Index 값을 0으로 시작한다.
		m_CurSectionLoopCount = 0;		
			
		// The section start distance is still 0 here, so the first section ends at distance times
		// loop count from the start.
		_UpdateNextSectionState		(m_CurSectionIndex + 1);
		_UpdateNextSectionLoopState	(m_CurSectionLoopCount + 1);		//섹션을 돌았을 상태를 초기화 0->1+
		_UpdateNextHurdleState		(m_CurHurdleIndex + 1);		//장애물 배치를 하는 시점을 결정하는 거리값과 섹션 Index 값을 초기화한다.
	}
	//=============================================
	protected void	CachingHurdleObject				()							
	{
		for(int iter = 0 ; iter < m_HurdleObjectPoolArray.Length;++iter)
		{
			eHurdleType HurdleType			= (eHurdleType)iter;
			GameObject	Prefabobj			= m_HurdlePrefabArray[iter];
			m_HurdleObjectPoolArray[iter]	= new HurdleObjectPool();
			m_HurdleObjectPoolArray[iter].Build(Prefabobj,gameObject,HurdleType);
		}
		// Runs after every pool has made its copies, so the loaded prefabs are still referenced
		// while the pools are built.
		Resources.UnloadUnusedAssets();
	}
	//=============================================
	protected void BuildDBNameToIndex				()
	{
		//이 정보는 HurdleGlobal_data.xml 에 정의된 데이타와 일치시켜야한다.
		for(int iter = 0;iter < (int)eResourceHurdleType.MaxCount;++iter)		//장애물 종류만큼 돈다.
		{
			eResourceHurdleType eRHT = (eResourceHurdleType)iter;
			// Add throws on a duplicate key, so this must run only once per component.
			m_DBNameToIndex.Add(eRHT.ToString(),iter);
		}
	}
	//=============================================
	protected void BuildPrefabArray			()
	{	
		//이 정보는 HurdleGlobal_data.xml 에 정의된 데이타와 일치시켜야한다.
		m_HurdlePrefabArray[(int)eHurdleType.Cone]		= ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_Cone") as GameObject;
		m_HurdlePrefabArray[(int)eHurdleType.OilSpot]	= ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_OilSpot") as GameObject;
		m_HurdlePrefabArray[(int)eHurdleType.SmallWall]	= ResourceByOption.Load("Hurdle/Prefabs/Hurdle_wall01") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.ParkingCar] = ResourceByOption.Load("Hurdle/Prefabs/Hurdle_parking") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.TroubleCar] = ResourceByOption.Load("Hurdle/Prefabs/Hurdle_damage") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.DangerMark] = ResourceByOption.Load("Hurdle/Prefabs/Hurdle_dangermark") as GameObject;
		m_HurdlePrefabArray[(int)eHurdleType.Jewel]		= ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_Jewel") as GameObject;
		m_HurdlePrefabArray[(int)eHurdleType.JewelSmall]	= ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_JewelSmall") as GameObject;
		
	}
	//=============================================
	void			Update					()		
	{
		//player가 이동하는 짧은 틱당 이동한 거리.
		//한번에 Player는 이동에 거리가 맞지 않고, Lane 방향으로 LERP처리에 의해 거리가 누적됨.
        float CurDistance = Player.instance.moveSeq;	
		// The target distances are compared against the point ahead of the player, not the
		// player's own position.
		CurDistance			+= ms_PreCreateDistance;
        // Each check handles at most one event per frame. A hurdle later in the same sector is
        // picked up on a following frame.
        if( _IsUpdateDistance(CurDistance,m_UpdateHurdleDistance) == true)	_UpdateHurdle(CurDistance);			//장애물 생성 시점 감지 및 처리
		// The hurdle check runs first, so a hurdle due at the same distance as a section change is
		// placed from the old section.
		if( _IsUpdateDistance(CurDistance,m_UpdateSectionDistance) == true )	_UpdateSection(CurDistance);		//섹션 생성 시점 감지 및 처리
		if( _IsUpdateDistance(CurDistance,m_UpdateSectionLoopDistance) == true )	_UpdateSectionLoop(CurDistance);	//장애물 아이템 반복 생성 시점 감지	 
	}	
	
	//#=================================================
	//#		섹션을 갱신할 것인가 판단하고 갱신한다.
	//#=================================================
	protected void	_UpdateSection			(float CurDistance)				
	{
		//섹션 DB의 순환이 끝나면 되감기시킨다.
		if(m_IsNextRewindSection == true)
		{
			// The rewind ID is used directly as a section index.
			m_CurSectionIndex = m_HurdleDB.GetCommonData().GetRewindSectionID();	//섹션 DB가 순환이 끝날때 되감기할 섹션 ID를 설정
			m_IsNextRewindSection = false;
		}
		else m_CurSectionIndex += 1;
		
		//장애품 섹션의 시작위치를 기록
		m_HurdleSectionStartWorldDistance	= m_UpdateSectionDistance;
		
		_UpdateNextSectionState(m_CurSectionIndex + 1);
		// The loop count must be reset before the hurdle schedule, which adds loop count times
		// distance.
		m_CurSectionLoopCount	= 0;
		
		//섹션을 돌았던 상태를 초기화 0->1+
		m_CurHurdleIndex	= -1;
		_UpdateNextSectionLoopState(m_CurSectionLoopCount + 1);
		_UpdateNextHurdleState(m_CurHurdleIndex + 1);		//장애물 배치를 하는 시점을 결정하는 거리값과 섹션 Index 값을 초기화한다.
		
	}
	//#=================================================
	//#		섹션 순환을 갱신할 것인가 판단하고 갱신한다.
	//#=================================================
	protected void _UpdateSectionLoop			(float CurDistance)			
	{
		// The last repeat of a section has no following repeat, so the loop trigger is disabled
		// until the next section resets it.
		if( m_CurSectionLoopCount+1 >= m_ConstHurdleLoopCount)	m_UpdateSectionLoopDistance	= -1.0f;
		else
		{
			++m_CurSectionLoopCount;
			_UpdateNextSectionLoopState(m_CurSectionLoopCount+1);

			// Each repeat replays the section's hurdle list from the start, offset by one more
			// loop distance.
			m_CurHurdleIndex		= -1;
			_UpdateNextHurdleState(m_CurHurdleIndex + 1);
		}
	}

	//#=================================================
	//#		Hurdle Object를 갱신할 것인가 판단하고 갱신한다.
	//#=================================================
	protected void	_UpdateHurdle				(float CurDistance)					
	{
		++m_CurHurdleIndex;
		float					PlayerMoveSeq	= Player.instance.moveSeq;
		Hurdle.HurdleSectionData  SectionGroup	= m_HurdleDB.GetSectionGroupAt(m_CurSectionIndex);	//섹션 DB에서 현재 진행중인 섹션
		Hurdle.HurdleData			UnitData	 = SectionGroup.GetHurdleDataAt(m_CurHurdleIndex);	//섹션에서 가지고 있는 장애물 정보
		string						TypeName	= UnitData.GetTypeName();							//장애물 종류 정보
		int							TypeIndex	= (int)m_DBNameToIndex[TypeName];					//장애물 Index로 변경
		HurdleObjectPool			Pool		= m_HurdleObjectPoolArray[TypeIndex];				//장애물 Index에 해당하는 Object Pool을 갖는다.
		int 						Layer		= UnitData.GetLayer();								//장애물 레이어를 갖는다.
		int[]						LaneArray	= UnitData.GetLaneArray();							//장애물에서 설정한 LaneArray를 가져옴
		
		//장애물에 Lane이 설정되어 있다면 Lane 갯수만큼 Loop
		for(int iter = 0;iter < LaneArray.Length;++iter)
		{
			// A pool never returns null, because it grows when no inactive copy is left.
			GameObject CurObject			= Pool.GetEmpityObject();
			if(CurObject == null)
			{
				break;
			}
			// The scheduled distance is used instead of the current one, so late frames do not
			// shift placement. For example, a target of 500 with moveSeq 430 and the player's z at
			// 0 places the object at z 70.
			float	 RealCurDistance		= m_UpdateHurdleDistance;
			RealCurDistance					-= PlayerMoveSeq;	//구간내에서 장애물 어느정도의 거리에 두는가
			RealCurDistance					+= Player.instance.transform.position.z;
			NGUITools.SetActive(CurObject,true);
			Enemy TEnemy					= CurObject.GetComponent<Enemy>();
			if(TEnemy != null)
			{
				TEnemy.Create();
				NGUITools.SetActive(TEnemy.gameObject,true);
				// The distance is truncated to int here, so fractional positions are dropped.
				TEnemy.Init(LaneArray[iter],(int)RealCurDistance);
				// Hurdle Rotate
				switch( TypeIndex )
				{
				// Bumper Item
				case (int)eHurdleType.DangerMark:	
					TEnemy.skipBumper = false;
					break;
				case (int)eHurdleType.ParkingCar:
				case (int)eHurdleType.TroubleCar:
					TEnemy.RoateHurdle( new Vector3(0, UnitData.GetRotateY(), 0) );
                    break;
				}
			}
			else
			{
				switch(TypeIndex)
				{
				case (int)eHurdleType.Cone:
				{
					HurdleHone C						= CurObject.GetComponent<HurdleHone>();
					C.Init(LaneArray[iter],(int)RealCurDistance,Layer);
					break;
				}
				case (int)eHurdleType.OilSpot:
				{
					HurdleOilSpot OS					= CurObject.GetComponent<HurdleOilSpot>();
					OS.Init(LaneArray[iter],(int)RealCurDistance,Layer);
					break;		
				}
				case (int)eHurdleType.Jewel:
				case (int)eHurdleType.JewelSmall:
				{
					HurdleJewel J						= CurObject.GetComponent<HurdleJewel>();
					// The key is built from section index and local position, such as "3#120". All
					// lanes of one data entry share it, so jewels placed side by side count as one
					// group.
					J.Init(LaneArray[iter],(int)RealCurDistance,Layer, m_CurSectionIndex.ToString() + "#" + UnitData.GetPosition().ToString());
					break;
				}
				default:
				{
					Item TItem				= CurObject.GetComponent<Item>();
					TItem.Init(LaneArray[iter],(int)RealCurDistance,Layer);
					break;
				}
				}// end of switch
			}
		}
		//장애물을 만들었으면 다음 생성할 장애물의 타이밍을 갱신한다.
		_UpdateNextHurdleState(m_CurHurdleIndex + 1);
	}
	//#=================================================
	//#		다음에 구역이 갱신될시점을 갱신한다.
	//#=================================================
	protected void _UpdateNextSectionState			(int Index)					
	{
		// Only sets a flag. The switch to the rewind section happens at the next section change.
		if( m_HurdleDB.GetSectionGroupCount() <= Index ) m_IsNextRewindSection = true;
		float CurSectionTotalDistance	= _GetOneSectionTotalDistance();			//특정 구간에서 반복하는 거리 총합
		float SectionStartWorldDistance	= m_HurdleSectionStartWorldDistance;	//구간 시작위치 월드 좌표
		float Result					= SectionStartWorldDistance + CurSectionTotalDistance;
		m_UpdateSectionDistance			= Result;
	}
	
	//=============================================
	void _UpdateNextSectionLoopState				(int Index)					
	{
		// The loop index counts from 1. Once it reaches the loop count, no later repeat of this
		// section is scheduled.
		if(m_ConstHurdleLoopCount <= Index) 
		{
			m_UpdateSectionLoopDistance	= -1.0f;
			return;
		}
		float SectionStartWorldDistance	= m_HurdleSectionStartWorldDistance; 	//섹션 월드 시작 좌표
		// For example, with a start of 1000, a distance of 200 and index 2, the next repeat begins
		// at 1400.
		SectionStartWorldDistance		+= m_ConstHurdleDistance * Index;			//시작 위치에 더해질 Loop 갯수 만큼 거리 대입
		m_UpdateSectionLoopDistance		= SectionStartWorldDistance;
	}
	//=============================================
	protected void _UpdateNextHurdleState			(int Index)					
	{
		Hurdle.HurdleSectionData  SectionGroup			= m_HurdleDB.GetSectionGroupAt(m_CurSectionIndex);	//현재 진행중인 섹션 DB
		// Past the last hurdle of the list, hurdle placement stops until the next repeat or
		// section resets the index.
		if( Index >= SectionGroup.GetHurdleDataCount() ) 
		{
			m_UpdateHurdleDistance	= -1.0f;
			return;
		}
		Hurdle.HurdleData			  UnitData			= SectionGroup.GetHurdleDataAt(Index);				//다음 장애물 Index를 갖는다.
		
		float SectionStartWorldDistance		= m_HurdleSectionStartWorldDistance;		//구간 시작 월드 좌표
		// For example, a start of 1000, loop count 1, distance 200 and local position 50 gives
		// 1250.
		float SectionCurLoopTotalDistance		= (float)(m_CurSectionLoopCount * m_ConstHurdleDistance);	//구간에서 반복되는 거리
		float ObjectLocalPosition				= UnitData.GetPosition();							//구간에서 장애물이 설정된 위치
		
		float Result							= SectionStartWorldDistance;
		Result									+= SectionCurLoopTotalDistance;
		Result									+= ObjectLocalPosition;
		m_UpdateHurdleDistance					= Result;
	}
	//=============================================
	protected bool	_IsUpdateDistance				(float CurDistance,float TargetDistance)		
	{
		// Exact compare with the sentinel, which is only ever assigned as the literal -1.0f.
		if(TargetDistance == -1.0f) return false;
		// A target at or behind the look-ahead point is due, including ones passed several frames
		// ago.
		if(TargetDistance > CurDistance) return false;	//갱신할 필요없음
		return true; //갱신 필요함
			
	}
	//=============================================
	protected float	_GetOneSectionTotalDistance		()								
	{
		return (float)(m_ConstHurdleDistance * m_ConstHurdleLoopCount);
	}
	//=============================================
	public class	HurdleObjectPool						
	{
		protected GameObject		m_PrefabObject;
		protected GameObject		m_Parents;
		eHurdleType					m_eHurdleType;
		System.Collections.Generic.List<GameObject> m_List = new System.Collections.Generic.List<GameObject>();
		
		//=============================================
		public HurdleObjectPool()			{}
		//=============================================
		public void			Build							(GameObject prefabObject,GameObject Parents,eHurdleType HurdleType)
		{
			m_PrefabObject			= prefabObject;
			m_Parents				= Parents;
			m_eHurdleType			= HurdleType;
			if(!m_PrefabObject)
			{
				Debug.LogError("[HurdleGroup::CreateHurdleObject]Not Find Object : ");
				Debug.Break();
				// Leaves the pool empty. A later GetEmpityObject would then instantiate a null
				// prefab.
				return;
			}
			for(int iter = 0 ; iter < ms_InitPoolingCount;++iter)
			{
				GameObject CreateObj	= MakeObject(iter);
				m_List.Add(CreateObj);
			}
		}
		//=============================================
		protected GameObject	MakeObject				(int ID)
		{
			GameObject Obj			= Instantiate(m_PrefabObject) as GameObject;
			GOStatic.SetParent(Obj,m_Parents);
			NGUITools.SetActive(Obj,false);
			// The index of the copy in the list and the type, for finding copies in the scene
			// hierarchy.
			Obj.name				= ID.ToString() + "_" + m_eHurdleType.ToString(); 
			return Obj;
		}
		//=============================================
		public GameObject		GetEmpityObject			()
		{
			foreach( GameObject V in m_List )
			{
				// Returns the first free copy. Objects give themselves back by deactivating once
				// they scroll past.
				if(NGUITools.GetActive(V) == false ) return V;
			}
			// When every copy is in use, the pool grows by one copy for good. Pools never shrink.
			GameObject A			= MakeObject(m_List.Count);
			m_List.Add(A);
			return A;
		}
	}//end of class HurdleObjectPool
}
