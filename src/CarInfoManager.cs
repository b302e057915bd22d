/*
 * Holds one runtime CarDynamicData per car in CarData.CarDataBase, both in a Hashtable keyed by
 * car index and in an ArrayList sorted by that index, behind a lazily built static instance. Build
 * fills both containers and copies tuning values into static fields; Reset clears and rebuilds
 * them. Server replies arrive through UpdateServerData. The instance overload marks owned cars
 * from the full car list. The static overloads update one car after a purchase, upgrade or reward
 * and forward its completed missions to CRSystem.instance.UpdateMission. UpdateMission marks
 * buy-car and class-unlock missions done on the matching cars.
 */
using System.Collections;
using System.Collections.Generic;

public class CarInfoManager
{
    /// <summary>
    /// Returns the internal table itself, keyed by car index, so changes made through it affect
    /// this manager.
    /// </summary>
    public Hashtable carInfoContainer
    {
        get { return m_CarDynamicDataContainer; }
    }

    /// <summary>
    /// Holds the same objects as carInfoContainer, ordered by ascending car index; each car's
    /// arrayIndex is its position in this list.
    /// </summary>
    public ArrayList carInfoArrayContainer
    {
        get { return m_IndexBaseCarDataList; }
    }

    /// <summary>
    /// Each id is looked up and unknown ids are skipped. A BUY_CAR mission sets the car's
    /// IsComplateMission; any other type sets isCompletedUnlockMission on the car's class data for
    /// the mission's carClass. A flag that is already set records nothing. With isFirst false, a
    /// newly set flag also raises the matching MissionDataBase flag and appends the id to
    /// completedMissionList. When isMsg is true, NoticeCompletedMission is called once after the
    /// whole loop.
    /// </summary>
    public void UpdateMission(int[] completeMissions, bool isFirst, bool isMsg)
    {
        for(int i =0; i < completeMissions.Length; ++i)
        {
            MissionData a_MissionData = MissionDataBase.instance.GetMissionInfo(completeMissions[i]);

            if(a_MissionData == null)
            {
                continue;
            }

            // The Hashtable indexer yields null for a missing key, and 'as' yields null for a
            // value of another type.
            CarDynamicData l_CarDynamicData = m_CarDynamicDataContainer[a_MissionData.carIndex] as CarDynamicData;

            if(a_MissionData.type == MissionData.eMissionType.BUY_CAR)
            {
                if (l_CarDynamicData.IsComplateMission == false)
                {
                    l_CarDynamicData.IsComplateMission = true;

                    if (isFirst == false)
                    {
                        MissionDataBase.instance.isCompletedBuyCarMission = true;
                        MissionDataBase.instance.completedMissionList.Add(completeMissions[i]);
                    }
                }
            }
            else
            {
                if (l_CarDynamicData.staticData.GetCarClassData(a_MissionData.carClass).isCompletedUnlockMission == false)
                {
                    l_CarDynamicData.staticData.GetCarClassData(a_MissionData.carClass).isCompletedUnlockMission = true;

                    if (isFirst == false)
                    {
                        MissionDataBase.instance.isCompletedClassUpCarMission = true;
                        MissionDataBase.instance.completedMissionList.Add(completeMissions[i]);
                    }
                }
            }
        }

        if(isMsg)
        {
            MissionDataBase.instance.NoticeCompletedMission();
        }
    }

    /// <summary>
    /// Looks the car up directly by index and returns null when no car has that index.
    /// </summary>
    public CarDynamicData GetCarDataByIndex(int Index)
    {
        CarDynamicData FindData = m_CarDynamicDataContainer[Index] as CarDynamicData;
        return FindData;
    }

    public CarDynamicData GetCarDataByName(string CarName)
    {
        CarDynamicData FindData = _FindByName(CarName);
        return FindData;
    }

    /// <summary>
    /// Always hands back a new list, empty if nothing matches. A car qualifies when it is a rival
    /// car and its starting class is greater than or equal to ClassType by enum value. The list
    /// follows Hashtable enumeration order, which is not sorted.
    /// </summary>
    public void GetRivalCarDataByClass(CRSystem.eCarClassType ClassType, out List<CarDynamicData> outList)
    {
        outList = new List<CarDynamicData>();

        IDictionaryEnumerator enumerator = m_CarDynamicDataContainer.GetEnumerator();

        while (enumerator.MoveNext())
        {
            CarDynamicData p_CarDynamicData = enumerator.Value as CarDynamicData;

            if(p_CarDynamicData.staticData.isRivalCar == true &&
                p_CarDynamicData.staticData.eStartClassType >= ClassType)
            {
                outList.Add(p_CarDynamicData);
            }
        }
    }

    /// <summary>
    /// Set by Build when any database entry has isNewCar, and cleared by Reset before it rebuilds.
    /// </summary>
    protected bool m_IsNewCarInDataBase = false;

    /// <summary>
    /// Applies the server's owned-car list: each listed car gets its class, sequence number, accel,
    /// speed and oil levels, and is flagged as owned. A null list only logs a warning. Cars missing
    /// from the list keep their current values. An entry marked default sets both the current and
    /// best car name options; if several are marked, the last one wins.
    /// </summary>
    public void UpdateServerData(NetRecive.CarList ServerCarList)
    {
        if (ServerCarList == null)
        {
            UnityEngine.Debug.LogWarning("Not ready HTTP_GetCarList");
            return;
        }

        for (int i = 0; i < ServerCarList.carCount; ++i)
        {
            // Goes through the static instance rather than this object, so the updates land on
            // whichever manager is currently installed.
            CarDynamicData FindCarData = instance.GetCarDataByIndex(ServerCarList.GetCarIndex(i));

            if (FindCarData == null)
            {
                UnityEngine.Debug.LogError("[MyCarHouseMain::CarListCompleteServer] Not Find CarInfo index : " + ServerCarList.GetCarIndex(i));
                // Debug.Break pauses the player in the editor; the loop then skips this entry and
                // carries on.
                UnityEngine.Debug.Break();
                continue;
            }

            CRSystem.eCarClassType carClsType = CRSystem.convert(ServerCarList.GetCarClass(i));

            FindCarData.userCarClassType = carClsType;
            FindCarData.carSeq = ServerCarList.GetCarSeq(i);
            FindCarData.accelLevel = ServerCarList.GetAccelLevel(i);
            FindCarData.speedLevel = ServerCarList.GetSpeedLevel(i);
            FindCarData.oilLevel = ServerCarList.GetOilLevel(i);
            FindCarData.isHaveCar = true;

            bool IsDefault = ServerCarList.GetIsDefault(i);
            if (IsDefault)
            {
                CRSystem.instance.myOption.g_UserCarName = FindCarData.carName;
                CRSystem.instance.myOption.g_HaveBestCarName = FindCarData.carName;
            }
        }
    }

    /// <summary>
    /// Marks the bought car as owned under the server's sequence number. The origin skill is
    /// attached only when originSkillIndex is 0 or more. Completed missions are forwarded with
    /// isFirst false and isMsg true; the later overloads forward them the same way.
    /// </summary>
    public static void UpdateServerData(NetRecive.BuyCar BuyCar, CarDynamicData SrcData)
    {
        SrcData.carSeq = BuyCar.carSeq;
        SrcData.isHaveCar = true;

        // 기본 장착 스킬 추가
        if (BuyCar.originSkillIndex > -1)
        {
            SrcData.skillData.AddOriginEquipSkill(BuyCar.originSkill);
        }

        if(BuyCar.completeMissionCount > 0)
        {
            CRSystem.instance.UpdateMission(BuyCar.completeMissions, false, true);
        }
    }

    /// <summary>
    /// A bossIndex of 0 or more attaches the origin skill, opens that boss at the reply's practice
    /// level and marks the car's buy mission complete; a negative bossIndex skips all three.
    /// </summary>
    public static void UpdateServerData(NetRecive.UnlockBuyCar BuyCar, CarDynamicData SrcData)
    {
        SrcData.carSeq = BuyCar.carSeq;
        SrcData.isHaveCar = true;

        // 기본 장착 스킬 추가
        if (BuyCar.bossIndex > -1)
        {
            SrcData.skillData.AddOriginEquipSkill(BuyCar.originSkill);

            BossData p_Boss = BossDataBase.instance.GetBossData(BuyCar.bossIndex);
            p_Boss.practiceLevel = BuyCar.practiceLevel;
            p_Boss.isOpen= true;
            SrcData.IsComplateMission = true;
        }

        if(BuyCar.completeMissionCount > 0)
        {
            CRSystem.instance.UpdateMission(BuyCar.completeMissions, false, true);
        }
    }

    public static void UpdateServerData(NetRecive.BuyCarGotya BuyCar, CarDynamicData SrcData)
    {
        SrcData.carSeq = BuyCar.carSeq;
        SrcData.isHaveCar = true;
        // Takes the car class from the reply, converted with CRSystem.convert.
        SrcData.userCarClassType = CRSystem.convert(BuyCar.carClass);

        if (BuyCar.completeMissionCount > 0)
        {
            CRSystem.instance.UpdateMission(BuyCar.completeMissions, false, true);
        }
    }

    public static void UpdateServerData(NetRecive.EventBuyClass BuyCar, CarDynamicData SrcData)
    {
        SrcData.carSeq = BuyCar.carSeq;
        SrcData.isHaveCar = true;
        // Event purchases always set the car to class S, whatever the reply holds.
        SrcData.userCarClassType = CRSystem.eCarClassType.S;

        if (BuyCar.completeMissionCount > 0)
        {
            CRSystem.instance.UpdateMission(BuyCar.completeMissions, false, true);
        }
    }

    /// <summary>
    /// Only marks ownership; no missions are forwarded.
    /// </summary>
    public static void UpdateServerData(NetRecive.DormancyReward packet, CarDynamicData SrcData)
    {
        SrcData.carSeq = packet.carSeq;
        SrcData.isHaveCar = true;
    }

    /// <summary>
    /// The bought car becomes owned at the class the caller passes, and SellCar.Reset runs on the
    /// car given up.
    /// </summary>
    public static void UpdateServerData(NetRecive.TradeBuyCar packet, CarDynamicData BuyCar, CarDynamicData SellCar,
        CRSystem.eCarClassType BuyCarClassType)
    {
        BuyCar.carSeq = packet.carSeq;
        BuyCar.isHaveCar = true;
        BuyCar.userCarClassType = BuyCarClassType;
        SellCar.Reset();

        if (packet.completeMissionCount > 0)
        {
            CRSystem.instance.UpdateMission(packet.completeMissions, false, true);
        }
    }

    /// <summary>
    /// Only forwards completed missions; SrcData is not read.
    /// </summary>
    public static void UpdateServerData(NetRecive.CarTuneUp ServerData, CarDynamicData SrcData)
    {
        if (ServerData.completeMissionCount > 0)
        {
            CRSystem.instance.UpdateMission(ServerData.completeMissions, false, true);
        }
    }

    public static void UpdateServerData(int eventCarNo, CarDynamicData SrcData)
    {
        SrcData.isHaveCar = true;
        SrcData.carSeq = eventCarNo;
    }

    /// <summary>
    /// ClassUp runs before the R check, so the check sees the class just reached; only a car that
    /// has just become R gets the reply's origin skill here.
    /// </summary>
    public static void UpdateServerData(NetRecive.CarUpgrade serverData, CarDynamicData SrcData)
    {
        // 캐릭터 승급
        SrcData.ClassUp();

        // 처음 기본 승급은 여기를 경유해서 진행
        if(SrcData.userCarClassType == CRSystem.eCarClassType.R)
        {
            SrcData.skillData.AddOriginEquipSkill(serverData.originSkill);
        }

        if (serverData.completeMissionCount > 0)
        {
            CRSystem.instance.UpdateMission(serverData.completeMissions, false, true);
        }
    }

    /// <summary>
    /// Replaces every car's skills with the server list. All cars are reset first, so a car absent
    /// from the list ends up with no skills. Entries whose slot type is neither Origin nor Addtion,
    /// or whose car or skill index is unknown, are logged and skipped. A null carSkills array
    /// returns before the reset and leaves skills untouched.
    /// </summary>
    public static void UpdateServerData(NetRecive.CarSkillList serverData)
    {
        if (serverData.carSkills == null)
        {
            return;
        }

        //일단 가지고 있는 스킬들을 모두 RESET 시킨다.
        foreach (CarDynamicData p_CarData in instance.carInfoArrayContainer)
        {
            p_CarData.skillData.Reset();
        }

        int CarSkillCount = serverData.carSkills.Length;

        //총 보유한 스킬 정보를 갱신한다.
        for (int loopCount = 0; loopCount < CarSkillCount; ++loopCount)
        {
            int carIndex = serverData.GetCarIndex(loopCount);
            int skillIndex = serverData.GetSkillIndex(loopCount);
            int skillLevel = serverData.GetSkillLevel(loopCount);
            bool m_IsSlot = serverData.GetIsSlot(loopCount);
            SkillDefines.eSlotType slotType = serverData.GetSlotType(loopCount);

            if (slotType != SkillDefines.eSlotType.Origin && slotType != SkillDefines.eSlotType.Addtion)
            {
                UnityEngine.Debug.LogWarning("CarinfoManager.SkillList : invalid slot type(server skilltype");
                continue;
            }

            CarDynamicData p_CarDataClient = CarInfoManager.instance.GetCarDataByIndex(carIndex);

            if (p_CarDataClient == null)
            {
                UnityEngine.Debug.LogWarning("CarinfoManager.SkillList : not found cardata by index " + carIndex);
                continue;
            }

            Skill.SkillData p_SkillData = Skill.SkillDataBase.instance.GetSkillDataByIndex(skillIndex);

            if (p_SkillData == null)
            {
                UnityEngine.Debug.LogWarning("CarinfoManager.SkillList : not found skillData by index " + skillIndex);
                continue;
            }

            // Each entry gets its own SkillDynamicData, built from the static skill and then given
            // the server's level and slotted flag.
            SkillDynamicData p_SkillDynamic = new SkillDynamicData();
            p_SkillDynamic.Build(p_SkillData);
            p_SkillDynamic.level = skillLevel;
            p_SkillDynamic.isEquipSkill = m_IsSlot;

            if (slotType == SkillDefines.eSlotType.Origin)
            {
                // 고유스킬 장착
                p_CarDataClient.skillData.AddOriginEquipSkill(p_SkillDynamic);
            }
            else
            {
                // 인벤토리에 추가(장착한 스킬은 장착처리)
                p_CarDataClient.skillData.AddInventory(p_SkillDynamic);

                // Addtion skills always go to the inventory; slotted ones are also passed to
                // AttachEquipSkill.
                if (m_IsSlot)
                {
                    p_CarDataClient.skillData.AttachEquipSkill(p_SkillDynamic);
                }
            }
        }


    }
    /// <summary>
    /// Scans in Hashtable order and returns the first car whose name matches exactly, or null if
    /// none does.
    /// </summary>
    protected CarDynamicData _FindByName(string CarName)
    {
        IDictionaryEnumerator enumerator = m_CarDynamicDataContainer.GetEnumerator();

        while (enumerator.MoveNext())
        {
            CarDynamicData p_CarDynamicData = enumerator.Value as CarDynamicData;

            if (p_CarDynamicData.carName == CarName)
                return p_CarDynamicData;
        }

        return null;
    } // _FindByName

    private static CarInfoManager ms_Instance = null;

    /// <summary>
    /// Tells whether the singleton exists without creating it, unlike the instance getter.
    /// </summary>
    public static bool IsMakeInstance()
    {
        if (ms_Instance == null)
            return false;

        return true;
    } // IsMakeInstance

    /// <summary>
    /// The first read creates the manager and builds it from the car database. The setter can
    /// install another object or null; after null, the next read builds a fresh one.
    /// </summary>
    public static CarInfoManager instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new CarInfoManager();
                ms_Instance.Build();
            }

            return ms_Instance;
        }

        set { ms_Instance = value; }
    } // instance

    public static float lvSpeed
    {
        get { return ms_lvSpeed; }
    } // lvSpeed

    /// <summary>
    /// The static tuning values are written by every Build from the turning status database and
    /// stay 0 until a Build has run.
    /// </summary>
    protected static float ms_lvSpeed;

    public static float lvEarlyAcceleration
    {
        get { return ms_lvEarlyAcceleration; }
    } // lvEarlyAcceleration

    protected static float ms_lvEarlyAcceleration;

    public static float lvLateAcceleration
    {
        get { return ms_lvLateAcceleration; }
    } // lvLateAcceleration

    protected static float ms_lvLateAcceleration;

    public static float lvNextStepSpeed
    {
        get { return ms_lvNextStepSpeed; }
    }

    protected static float ms_lvNextStepSpeed;

    public static float lvOilmileage
    {
        get { return ms_lvOilmileage; }
    }

    protected static float ms_lvOilmileage;

    public CarInfoManager() { } // CarInfoManager

    /// <summary>
    /// Creates one CarDynamicData per database entry and adds it under its index. A duplicate
    /// carIndex logs an error and stops the loop, so that entry and any not yet enumerated are left
    /// out.
    /// </summary>
    public void Build()
    {
        CarData.InfoDB p_CarInfoBase = CarData.CarDataBase.instance.infoDB;

        Hashtable CarInfoContainer = p_CarInfoBase.GetCarContainer();

        // 캐릭터 데이터 넣어주자.
        IDictionaryEnumerator enumerator = CarInfoContainer.GetEnumerator();

        ArrayList OrderArray = new ArrayList();

        while (enumerator.MoveNext())
        {
            CarData.InfoDB.CarData CarInfoData = enumerator.Value as CarData.InfoDB.CarData;

            if (m_CarDynamicDataContainer.ContainsKey(CarInfoData.carIndex))
            {
                UnityEngine.Debug.LogError("CarIndex has been duplicated : " + CarInfoData.carName);
                break;
            } // if

            CarDynamicData p_CarDynamicData = new CarDynamicData();
            p_CarDynamicData.Build(CarInfoData);

            m_CarDynamicDataContainer.Add(p_CarDynamicData.index, p_CarDynamicData);

            OrderArray.Add(p_CarDynamicData.index);

            if (CarInfoData.isNewCar)
                m_IsNewCarInDataBase = true;
        } // while

        // Sorting the indexes makes the list independent of Hashtable order: indexes 7, 3, 5 give
        // list entries 3, 5, 7 with arrayIndex 0, 1, 2.
        OrderArray.Sort();

        for (int idx = 0; idx < OrderArray.Count; ++idx)
        {
            CarDynamicData p_CarDynamicData = GetCarDataByIndex((int)OrderArray[idx]);
            m_IndexBaseCarDataList.Add(p_CarDynamicData);
            p_CarDynamicData.arrayIndex = idx;
        }

        // These fields are static and shared by every instance, so the most recent Build sets
        // them.
        CarData.TurningStatusDB p_TurningStatusDB = CarData.CarDataBase.instance.turningStatusDB;

        ms_lvSpeed = p_TurningStatusDB.m_MaxSpeed;
        ms_lvEarlyAcceleration = p_TurningStatusDB.m_SpeedPerSecond;
        ms_lvLateAcceleration = p_TurningStatusDB.m_NextSpeedPerSecond;

        ms_lvNextStepSpeed = p_TurningStatusDB.m_NextStepSpeed;

        ms_lvOilmileage = p_TurningStatusDB.m_OilMileage;
    }

    /// <summary>
    /// The containers must be emptied first: Build only adds, and an index already present would
    /// trip the duplicate check and stop the load.
    /// </summary>
    public void Reset()
    {
        m_CarDynamicDataContainer.Clear();
        m_IndexBaseCarDataList.Clear();
        m_IsNewCarInDataBase = false;
        Build();
    } // Reset

    private Hashtable m_CarDynamicDataContainer = new Hashtable();          // Index
    private ArrayList m_IndexBaseCarDataList = new ArrayList();

    public bool isNewCarInDataBase
    {
        get { return m_IsNewCarInDataBase; }
    } // isNewCarInDataBase
} // class CarInfoManager
