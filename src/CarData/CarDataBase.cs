/*
 * Parses the CarDataBase JSON, fetched through AssetBundleManager, into four tables held by a
 * lazily created singleton that survives scene loads. LoadDataBae fills them in a fixed order:
 * global turning status, per-class upgrade costs and trophies, per-class and per-type turning
 * costs, then per-car info with nested per-class stats. Each Build method reads one JSON section
 * and returns false on an unrecognised class or turning type name. Results are stored by enum
 * value in fixed arrays or by name in Hashtables. Several getters return 0 or null for missing
 * entries rather than throwing.
 */
using System.Collections;
using UnityEngine;


namespace CarData
{
    class CarDataBase : MonoBehaviour
    {
        public string m_EditModePath = string.Empty;
        public string m_Filename     = string.Empty;

        /// <summary>
        /// These tables are created eagerly, so the properties below never return null, even before
        /// loading. LoadDataBae fills these same instances in place.
        /// </summary>
        public TurningStatusDB m_TurningStatusDB = new TurningStatusDB();
        public UpgradeCostDB m_UpgradeCostDB = new UpgradeCostDB();
        public TurningCostDB m_TurningCostDB = new TurningCostDB();
        public InfoDB m_InfoDB = new InfoDB();


        // 싱글톤 처리
        private static CarDataBase ms_Instance = null;
        public static CarDataBase instance
        {
          get
          {
            // The first access instantiates the prefab, keeps it across scenes and loads all
            // tables once. The prefab must carry a CarDataBase component.
            if (ms_Instance == null)
            {
              GameObject GO = Instantiate(Resources.Load("DataBase/CarDataBase")) as GameObject;

              DontDestroyOnLoad(GO);
              ms_Instance = GO.GetComponent<CarDataBase>();
                    ms_Instance.LoadDataBae();
                }
                return ms_Instance;
            }
        }


        public TurningStatusDB turningStatusDB  { get { return m_TurningStatusDB; } }
        public UpgradeCostDB upgradeCostDB      { get { return m_UpgradeCostDB; } }
        public TurningCostDB turningCostDB      { get { return m_TurningCostDB; } }
        public InfoDB infoDB                    { get { return m_InfoDB; } }

        /// <summary>
        /// Each section name must exist under the CarDataBase root. The Build results are not
        /// inspected here, so a table whose Build stops early keeps whatever entries it had already
        /// filled.
        /// </summary>
        public void LoadDataBae()
        {
            string jsContents = AssetBundleManager.instance.GetResourceDBFile("CarDataBase");
            JSONObject jsObj = new JSONObject(jsContents);

            JSONObject jsData_P = jsObj.GetJSONObject("CarDataBase");

            // 1. 가속력 DB
            JSONObject jsData = jsData_P.GetJSONObject("TurningStatusDB");
            m_TurningStatusDB.Build(jsData);

            // 2. 차량 업그레이드 금액
            jsData = jsData_P.GetJSONObject("UpgradeCostDB");
            m_UpgradeCostDB.Build(jsData);
                // [2015/12/30] newversion-car/newcar-upgrade
                jsData = jsData_P.GetJSONObject("UpgradeTrophyDB");
                // Runs on the same UpgradeCostDB right after Build, so both of its arrays are
                // filled before GetUpgradeCost is used.
                m_UpgradeCostDB.BuildTrophy(jsData);

            // 3. 부스터 설치 금액
            jsData = jsData_P.GetJSONObject("TurningCostDB");
            m_TurningCostDB.Build(jsData);

            // 4. 차량 정보
            jsData = jsData_P.GetJSONObject("CarInfoDB");
            m_InfoDB.Build(jsData);
        }
    }

    /// <summary>
    /// Holds one CarData per car name, built from CarDataArray.
    /// </summary>
    public class InfoDB
    {
        System.Collections.Hashtable m_CarDataContainer = new System.Collections.Hashtable();


        public InfoDB()
        {
        }

        /// <summary>
        /// Stops at the first car whose Build fails and returns false, with earlier cars already
        /// stored. A repeated car name overwrites the earlier entry, because indexer assignment
        /// replaces instead of adding.
        /// </summary>
        public bool Build(JSONObject jsObject)
        {
            JSONObject[] jsCarArray = jsObject.GetJSONArray("CarDataArray");
            foreach (JSONObject jsCar in jsCarArray)
            {
                CarData pCarData = new CarData();

                if (!pCarData.Build(jsCar))
                    return false;

                m_CarDataContainer[pCarData.carName] = pCarData;
            }

            return true;
        }

        public CarData GetCarData(string CarName)
        {
            // Hashtable returns null for an unknown name and the cast keeps it null, so callers
            // get null rather than an exception.
            return m_CarDataContainer[CarName] as CarData;
        }

        public System.Collections.Hashtable GetCarContainer()
        {
            // Returns the live table, so changes made by callers affect every later lookup.
            return m_CarDataContainer;
        }


        /// <summary>
        /// One car's catalogue row, plus its per-class stats keyed by class type.
        /// </summary>
        public class CarData
        {
            // member var 
            protected int m_CarIndex;
            protected int m_CostGold;
            protected int m_UnlockTrophy;           // 이 카를 사용하기 위해 필요한 트로피 개수. 
            protected int m_OriginalSkillIndex;     // 기본 장착돼 있는 스킬
            protected int m_BossConnectIndex;       // 보스 연동 스테이지 번호
            protected long m_synergyDriver;         // 시르딱 시너지 특성 정보
            protected CRSystem.eCarClassType m_eStartClassType;     // 최초 의 클레스 
            protected CRSystem.eCarClassType m_eTrialDBStartClassType;     // 최초 의 클레스 
            protected int m_MissionIndex;
            protected string m_CarName;
            protected string m_CarIconAtlasName;
            protected bool m_IsPremium;
            protected bool m_IsNewCar;     // 해당 차량이 NewCar DB에 들어 있을 경우 True    ( Is Entrance~ ) 
            protected bool m_IsEventCar;
            protected bool m_IsRivalCar;
            protected bool m_IsRobot;      // 해당 차량이 Robot으로 사용할 수 있음을 정의함 
            protected bool m_IsMission;      // 해당 차량이 Mission에 포함돼 있는가? 
            protected bool m_IsGotyaEvent;      // 해당 차량이 Gotya에 포함돼 있는가? 
            protected bool m_IsViewStore;        //  해당 차량이 상점에 노출돼 있는가? 
            protected bool m_IsPossibleTradeCar;        // 해당 차량이 거래 가능한 차량인가? 
            protected bool m_IsEffectByClass;         // 비공식 버프 효과 적용 차량인가? 
            protected bool m_IsAnotherNitro;
            /// <summary>
            /// These defaults are replaced in Build by whatever GetInt returns for GotyaCost and
            /// GotyaRetryCost.
            /// </summary>
            protected int m_GotyaCost = 15;
            protected int m_GotyaRetryCost = 10;
            protected System.Collections.Hashtable m_ClassDatContainer = new System.Collections.Hashtable();

            /// <summary>
            /// Returns false on an invalid start class or on any invalid per-class entry. The start
            /// class is checked first, so none of the later fields are read for such a car.
            /// </summary>
            public bool Build(JSONObject jsObject)
            {
                m_CarName = jsObject.GetString("CarName");
                m_CarIndex = jsObject.GetInt("CarIndex");

                string strStartClassType = jsObject.GetString("StartCarClassType");
                m_eStartClassType = CRSystem.ToCarClassType(strStartClassType);
                if (m_eStartClassType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
                {
                    Debug.LogError("Invalid CarClassType :" + strStartClassType);
                    return false;
                }
                                
                m_CostGold = jsObject.GetInt("CostGold");
                m_UnlockTrophy = jsObject.GetInt("UnlockTrophy");
                m_IsPremium = jsObject.GetBoolean("Preminum");                       
                m_IsNewCar = jsObject.GetBoolean("NewCar");                         
                m_IsEventCar = jsObject.GetBoolean("EventCar");                        
                m_IsRivalCar = jsObject.GetBoolean("RivalCar");                        
                m_IsRobot = jsObject.GetBoolean("IsRobot");                          
                m_IsMission = jsObject.GetBoolean("HasMission");      
                m_IsViewStore = jsObject.GetBoolean("IsViewStore");
                m_IsPossibleTradeCar = jsObject.GetBoolean("IsPossibleTradeCar");      

                // MissionType is read only when HasMission is true; otherwise missionType stays 0.
                if (m_IsMission)
                {
                    m_MissionIndex = jsObject.GetInt("MissionType");
                }

                m_IsGotyaEvent  = jsObject.GetBoolean("IsGotyaEvent");
                m_GotyaCost     = jsObject.GetInt("GotyaCost");
                m_GotyaRetryCost= jsObject.GetInt("GotyaRetryCost");

                m_CarIconAtlasName = jsObject.GetString("CarIconAtlas");
                m_OriginalSkillIndex = jsObject.GetInt("OriginalSkill");
                m_synergyDriver = jsObject.GetLong("SynergyDriver");
                m_IsEffectByClass = jsObject.GetBoolean("IsEffectByClass");
                m_IsAnotherNitro = jsObject.GetBoolean("IsAnotherNitro");
                m_BossConnectIndex = jsObject.GetInt("BossConnectIndex");
                
                JSONObject[] jsClassDataArray = jsObject.GetJSONArray("CarClassDataArray");
                foreach (JSONObject jsClassData in jsClassDataArray)
                {
                    CarClassData pCarClassData = new CarClassData();
                    if (!pCarClassData.Build(jsClassData))
                        return false;

                    // Hashtable.Add throws on a duplicate key, so each class type may appear only
                    // once per car.
                    m_ClassDatContainer.Add(pCarClassData.carClassType, pCarClassData);
                }

                return true;
            }
            
            /// <summary>
            /// Returns null for a class type this car has no entry for.
            /// </summary>
            public CarClassData GetCarClassData(CRSystem.eCarClassType CarClassType)
            {
                return m_ClassDatContainer[CarClassType] as CarClassData;
            }

            public System.Collections.Hashtable GetCarClassDataContainer()
            {
                return m_ClassDatContainer;
            }



            #region Get Method
            public string carName { get { return m_CarName; } }
            public int carIndex { get { return m_CarIndex; } }
            public CRSystem.eCarClassType eStartClassType { get { return m_eStartClassType; } }
            public CRSystem.eCarClassType eTrialDBStartClassType { get { return m_eTrialDBStartClassType; } }
            public int costGold { get { return m_CostGold; } }
            public int unlockTrophy { get { return m_UnlockTrophy; } }
            public bool isPremium { get { return m_IsPremium; } }        
            public bool isNewCar { get { return m_IsNewCar; } }         
            public bool isEventCar { get { return m_IsEventCar; } }         
            public bool isRivalCar { get { return m_IsRivalCar; } }           
            public bool isRobot { get { return m_IsRobot; } }  
            public bool isMission { get { return m_IsMission; } }        
            public int missionType { get { return m_MissionIndex; } }   
            public bool isGotyaEvent { get { return m_IsGotyaEvent; } }  
            public int gotyaCost { get { return m_GotyaCost; } }
            public int gotyaRetryCost { get { return m_GotyaRetryCost; } }
            public string carIconAtlasName { get { return m_CarIconAtlasName; } }
            public int originalSkillIndex { get { return m_OriginalSkillIndex; } }
            public bool isViewStore { get { return m_IsViewStore; } }
            public bool isPossibleTradeCar { get { return m_IsPossibleTradeCar; } }
            public long synergyDriver { get { return m_synergyDriver; } }
            public bool isEffectByClass{ get { return m_IsEffectByClass; } }
            public bool IsAnotherNitro { get { return m_IsAnotherNitro; } }
            public int BossConnectIndex { get { return m_BossConnectIndex; } }
            #endregion
            
            //< !------------------------------------->  Public Method
            public bool SetTrialCarData(int CarIndex, string strStartClassType)
            {
                // Scans the trial list and acts on the first entry whose carNo equals CarIndex +
                // 1. For example, CarIndex 2 matches carNo 3. The CarIndex argument is compared as
                // given, not this car's own m_CarIndex.
                foreach(CRSystem.TrialData trialData in CRSystem.instance.trialData)
                {
                    // Remaining rides. For example, maxRideCnt 3 with currentRideCnt 1 leaves 2.
                    int nRide = trialData.maxRideCnt - trialData.currentRideCnt;
                    if(trialData.carNo == CarIndex + 1)
                    {
                        string strClassType = trialData.carClass;
                        // The passed class is always stored as the trial-database start class,
                        // whatever the ride count.
                        m_eTrialDBStartClassType = CRSystem.ToCarClassType(strStartClassType);

                        // With rides left, the trial entry's class becomes the start class. With
                        // zero or fewer, the passed class is used instead.
                        if (nRide > 0)
                            m_eStartClassType = CRSystem.ToCarClassType(strClassType);
                        else
                            m_eStartClassType = CRSystem.ToCarClassType(strStartClassType);
                        return true;
                    }
                }
                // When no entry matches, both class fields keep their previous values.
                return false;
            }

            /// <summary>
            /// Stats for one class of one car, read from a CarClassDataArray entry.
            /// </summary>
            public class CarClassData
            {
                // member var 
                protected CRSystem.eCarClassType m_eCarClassType;
                protected int m_CarWeight;
                protected int m_ClassUpMissionType;
                protected float m_MaxSpeed;
                protected float m_SpeedPerSecond;
                protected float m_NextStepSpeed;
                protected float m_NextSpeedPerSecond;
                protected float m_OilMileage;          // 한번 획득 시 이동 거리
                /// <summary>
                /// Reset to false on every Build, so reloading the database clears any progress
                /// recorded here.
                /// </summary>
                public  bool isCompletedUnlockMission; // 해제 미션 완료 체크(카운트 증가 판정하는 메소드에서  값 체크)

                /// <summary>
                /// Returns false only for an unrecognised CarClassType name. The numeric fields are
                /// taken as GetInt and GetFloat return them.
                /// </summary>
                public bool Build(JSONObject jsObject)
                {
                    string strCarClassType = jsObject.GetString("CarClassType");
                    m_eCarClassType = CRSystem.ToCarClassType(strCarClassType);
                    if (m_eCarClassType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
                    {
                        Debug.LogError("Invalid CarClassType :" + strCarClassType);
                        return false;
                    }

                    m_CarWeight = jsObject.GetInt("CarWeight");
                    m_ClassUpMissionType = jsObject.GetInt("ClassUpMissionType");
                    m_MaxSpeed = jsObject.GetFloat("MaxSpeed");
                    m_SpeedPerSecond = jsObject.GetFloat("SpeedPerSecond");
                    m_NextStepSpeed = jsObject.GetFloat("NextStepSpeed");
                    m_NextSpeedPerSecond = jsObject.GetFloat("NextSpeedPerSecond");
                    m_OilMileage = jsObject.GetFloat("OilMileage");
                    isCompletedUnlockMission = false;

                    return true;
                }

                #region Get Method
                public CRSystem.eCarClassType carClassType { get { return m_eCarClassType; } }
                public int carWeight { get { return m_CarWeight; } }
                public int carClassUpMission { get { return m_ClassUpMissionType; } }
                public float maxSpeed { get { return m_MaxSpeed; } }
                public float speedPerSecond { get { return m_SpeedPerSecond; } }
                public float nextStepSpeed { get { return m_NextStepSpeed; } }
                public float nextSpeedPerSecond { get { return m_NextSpeedPerSecond; } }
                public float oilMileage { get { return m_OilMileage; } }
                #endregion
            };


        }
    }

    // [2015/12/10] newversion
    public class TurningCostDB
    {
        // member var	──────────────────────────────────────
        public CarClassData[] m_ClassDataArray = new CarClassData[5];


        // [2014.12.11] 클래스별 터닝 DB 설정 
        public bool Build(JSONObject jsObject)
        {
            // Each class entry goes into the slot numbered by its enum value, so file order does
            // not matter, and a repeated class overwrites the earlier slot.
            JSONObject[] jsCarClassDataArray = jsObject.GetJSONArray("CarClassDataArray");
            foreach (JSONObject jsCarClassData in jsCarClassDataArray)
            {
                CarClassData pCarClassData = new CarClassData();
                if (!pCarClassData.Build(jsCarClassData))
                    return false;
                m_ClassDataArray[(int)pCarClassData.m_ClassType] = pCarClassData;
            }
            return true;
        }

        // [2014.12.11] 클래스와 타입 레벨에 해당하는 가격을 얻음 
        public int GetTurningCost(CRSystem.eCarClassType eClssType, CRSystem.eTurningType eTurningType, int Level)
        {
            int nClassIndex = (int)eClssType;
            // Only the upper bound is checked: an enum value of 5 or more returns 0.
            if (m_ClassDataArray.Length <= nClassIndex)
                return 0;

            CarClassData pCarClassData = m_ClassDataArray[nClassIndex];
            return pCarClassData.GetTurningCost(eTurningType, Level);
        }
        /// <summary>
        /// Turning prices for one class, one TurningTypeData per turning type.
        /// </summary>
        public class CarClassData
        {
            // member var	──────────────────────────────────────
            public CRSystem.eCarClassType m_ClassType;
            /// <summary>
            /// Three slots indexed by eTurningType value.
            /// </summary>
            public TurningTypeData[] m_TurningTypeDataArray = new TurningTypeData[3];



            // [2014.12.11] 터닝 타입 DB 설정 
            public bool Build(JSONObject jsObject)
            {
                string strCarClassType = jsObject.GetString("CarClassType");
                m_ClassType = CRSystem.ToCarClassType(strCarClassType);
                if (m_ClassType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
                {
                    Debug.LogError("Invalid CarClassType :" + strCarClassType);
                    return false;
                }

                JSONObject[] jsTurningTypeDataArray = jsObject.GetJSONArray("TurningTypeDataArray");
                foreach (JSONObject jsTurningTypeData in jsTurningTypeDataArray)
                {
                    TurningTypeData pTurningTypeData = new TurningTypeData();
                    if (!pTurningTypeData.Build(jsTurningTypeData))
                        return false;
                    // Placed by enum value, like the class slots; a repeated turning type
                    // overwrites the earlier one.
                    m_TurningTypeDataArray[(int)pTurningTypeData.m_eTurningType] = pTurningTypeData;
                }

                return true;
            }
            // [2015.1.16] 터닝 타입와 레벨에 해당하는 가격을 얻음 
            public int GetTurningCost(CRSystem.eTurningType eTurningType, int Level)
            {
                // MaxCount marks no valid type, as in TurningTypeData.Build, so it yields 0 with a
                // warning instead of being used as an index.
                if (eTurningType == CRSystem.eTurningType.MaxCount)
                {
                    Debug.LogWarning("Invalid Data");
                    return 0;
                }

                int nTurningTypeIndex = (int)eTurningType;
                TurningTypeData pTurningTypeData = m_TurningTypeDataArray[nTurningTypeIndex];
                return pTurningTypeData.GetCostByLevel(Level);
            }

            /// <summary>
            /// One turning type's price list, where the array position is the level.
            /// </summary>
            public class TurningTypeData
            {
                // member var	──────────────────────────────────────
                public CRSystem.eTurningType m_eTurningType;
                public int[] m_CostArray;

                public bool Build(JSONObject jsObject)
                {
                    string strTurningType = jsObject.GetString("TurningType");
                    m_eTurningType = CRSystem.ToTurningType(strTurningType);

                    // MaxCount is what the name lookup is checked against for a name it does not
                    // recognise, so such an entry fails the whole class Build.
                    if (m_eTurningType == CRSystem.eTurningType.MaxCount)
                    {
                        Debug.LogError("Invalid eTurningType :" + strTurningType);
                        return false;
                    }

                    // The position in CostArray is the level: with [100, 200, 300], level 0 costs
                    // 100 and level 2 costs 300.
                    m_CostArray = jsObject.GetIntArray("CostArray");

                    return true;
                }

                // [2015.1.16] 레벨에 해당 비용을 얻음
                public int GetCostByLevel(int Level)
                {
                    // A level at or past the array end returns 0 with a warning. With three costs,
                    // level 3 returns 0.
                    if (m_CostArray.Length <= Level)
                    {
                        Debug.LogWarning("Invalid Index");
                        return 0;
                    }

                    return m_CostArray[Level];
                }
            };

        }
    }



    /// <summary>
    /// Global speed and oil values read straight from the TurningStatusDB section. Build has no
    /// failing case and always returns true.
    /// </summary>
    class TurningStatusDB
    {
        // member var
        public float m_MaxSpeed;
        public float m_SpeedPerSecond;
        public float m_NextStepSpeed;
        public float m_NextSpeedPerSecond;
        public float m_OilMileage;          // 한번 획득 시 이동 거리



        public bool Build(JSONObject jsObject)
        {
            m_MaxSpeed = jsObject.GetFloat("MaxSpeed");
            m_SpeedPerSecond = jsObject.GetFloat("SpeedPerSecond");
            m_NextStepSpeed = jsObject.GetFloat("NextStepSpeed");
            m_NextSpeedPerSecond = jsObject.GetFloat("NextSpeedPerSecond");
            m_OilMileage = jsObject.GetFloat("OilMileage");

            return true;
        }
    }

    /// <summary>
    /// Per-class upgrade costs and trophy requirements in two five-slot arrays, indexed by
    /// eCarClassType value.
    /// </summary>
    class UpgradeCostDB
    {
        // member var	──────────────────────────────────────
        public int[] m_UPgradeCost = new int[5];
        public int[] m_UpgradeTrophy = new int[5];


        // [2014.12.11] 차량 클래스 별 업그레이드 비용 설정 
        public bool Build(JSONObject jsObject)
        {
            // Each JSON key is the enum name from ToString, so the keys must spell the class names
            // exactly. The C slot is skipped and stays 0.
            for (int nClassType = 0; nClassType < 5; ++nClassType)
            {
                CRSystem.eCarClassType eType = (CRSystem.eCarClassType)nClassType;
                if (eType == CRSystem.eCarClassType.C)
                    continue;   // [2014.12.11] C 클래스는 업그레이드 하지 않는다



                string strType = eType.ToString();
                m_UPgradeCost[nClassType] = jsObject.GetInt(strType);
            }

            return true;
        }
        // [2015/12/30] newversion-car/newcar-upgrade
        public bool BuildTrophy(JSONObject jsObject)
        {
            // Uses the same key scheme as Build but writes into the trophy array. The C slot again
            // stays 0.
            for (int nClassType = 0; nClassType < 5; ++nClassType)
            {
                CRSystem.eCarClassType eType = (CRSystem.eCarClassType)nClassType;
                if (eType == CRSystem.eCarClassType.C)
                    continue;   // [2014.12.11] C 클래스는 업그레이드 하지 않는다



                string strType = eType.ToString();
                m_UpgradeTrophy[nClassType] = jsObject.GetInt(strType);
            }

            return true;
        }
        // [2015.1.16] 차량 클래스 별 업그레이드 비용 얻기 
        public int GetUpgradeCost(CRSystem.eCarClassType eClassType, bool isCompletedMission)
        {
            // Only values of 5 or more are rejected, returning 0. Class C returns 0 from either
            // array, because both Build and BuildTrophy skip it.
            if (m_UPgradeCost.Length <= (int)eClassType)
                return 0;

            // A completed mission selects the upgrade cost array, otherwise the trophy array. Both
            // arrays are read at the same class index.
            if (isCompletedMission)
            {
                return m_UPgradeCost[(int)eClassType];
            }
            else
            {
                return m_UpgradeTrophy[(int)eClassType];
            }
        }
    }
}
