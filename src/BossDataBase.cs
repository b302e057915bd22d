/*
 * Loads boss, weapon and clone tuning data from the BossDataBase JSON file fetched through
 * AssetBundleManager, and serves it by list position. A lazily created singleton instantiates a
 * prefab from Resources on first access, keeps it across scene loads, and parses the file once
 * into lists and public fields. Lookups return null, -1f or 0 for out-of-range positions instead
 * of throwing. Server data then seeds each boss's stored unlock points. Points earned during a run
 * build up separately in gainUnlockPoint until cleared, and reads cap the combined total at
 * Obf_BossData.BOSS_UNLOCK_POINT_MAX.
 */
using UnityEngine;
using System.Collections.Generic;


public class BossDataBase : MonoBehaviour
{
    /// <summary>
    /// These public values are filled from BossAccountInfo, BossCommonInfo and CloneDB in
    /// LoadDataBase. They hold their defaults until the singleton has been created.
    /// </summary>
    public int bossStartIndex;
    public int curBossCount;
    public int cloneMaxCount;
    public int startStage;
    public int nextStage;
    public int unlockBonusMin;
    public int unlockBonusMax;
    public float fireWallSpeed;
    public float laserMaintainTime;

    /// <summary>
    /// Holds integers read from CloneDB, which GetCloneDistance hands out widened to float.
    /// </summary>
    private int[] cloneDistance;
    private List<WeaponData> weaponDataList;
    private List<CloneInfo> cloneInfoList;
    private List<CloneDisposition> cloneDisposList;
    private List<BossData> bossDataList;


    // 싱글톤 처리
    private static BossDataBase m_Instance = null;
    public static BossDataBase instance
    {
        get
        {
            // The first access builds and loads the instance, so every later read sees data that
            // was parsed once. The prefab at this Resources path must carry a BossDataBase
            // component for GetComponent to return it.
            if (m_Instance == null)
            {
                GameObject GO = Instantiate(Resources.Load("DataBase/BossDataBase")) as GameObject;

                // Keeps the loaded tables alive across scene changes, so the static reference
                // stays valid.
                DontDestroyOnLoad(GO);
                m_Instance = GO.GetComponent<BossDataBase>();
                m_Instance.LoadDataBase();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Parses three sections in order: weapons, clones, then bosses. Each list is recreated, so a
    /// second call replaces the old entries, including any unlock points set on earlier BossData
    /// objects.
    /// </summary>
    public void LoadDataBase()
    {
        string jsContents = AssetBundleManager.instance.GetResourceDBFile("BossDataBase");
        JSONObject jsObj = new JSONObject(jsContents);

        JSONObject jsData_P = jsObj.GetJSONObject("BossDataBase");

        // 1. 무기 정보
        JSONObject jsWeaponDB = jsData_P.GetJSONObject("WeaponDB");
        JSONObject[] jsWeaponArray = jsWeaponDB.GetJSONArray("WeaponInfo");
        weaponDataList = new List<WeaponData>();
        for (int i = 0; i < jsWeaponArray.Length; ++i)
        {
            WeaponData weaponData = new WeaponData();
            weaponData.name     = jsWeaponArray[i].GetString("Name");
            weaponData.index    = jsWeaponArray[i].GetInt("Index");
            weaponData.damage   = jsWeaponArray[i].GetInt("Damage");
            weaponDataList.Add(weaponData);
        }

        // 2. 클론 정보
        JSONObject jsCloneDB = jsData_P.GetJSONObject("CloneDB");
        cloneMaxCount = jsCloneDB.GetInt("MaxCloneCount");

        JSONObject[] jsCloneInfoArray = jsCloneDB.GetJSONArray("CloneInfo");
        cloneInfoList = new List<CloneInfo>();
        for (int i = 0; i < jsCloneInfoArray.Length; ++i)
        {
            CloneInfo cloneInfo = new CloneInfo();
            cloneInfo.level     = jsCloneInfoArray[i].GetInt("Level");
            cloneInfo.speedMin  = jsCloneInfoArray[i].GetInt("SpeedMin");
            cloneInfo.speedMax  = jsCloneInfoArray[i].GetInt("SpeedMax");
            cloneInfoList.Add(cloneInfo);
        }

        JSONObject[] jsCloneDisposArray = jsCloneDB.GetJSONArray("CloneDisposition");
        cloneDisposList = new List<CloneDisposition>();
        for (int i = 0; i < jsCloneDisposArray.Length; ++i)
        {
            CloneDisposition cloneDispos = new CloneDisposition();
            cloneDispos.startIndex  = jsCloneDisposArray[i].GetInt("StartType");
            cloneDispos.endIndex    = jsCloneDisposArray[i].GetInt("EndType");
            cloneDisposList.Add(cloneDispos);
        }

        cloneDistance = jsCloneDB.GetIntArray("CloneDistance");

        // 3. 보스 정보
        JSONObject jsBossDB = jsData_P.GetJSONObject("BossDB");

        JSONObject jsAccountInfo = jsBossDB.GetJSONObject("BossAccountInfo");
        bossStartIndex  = jsAccountInfo.GetInt("BossStartIndex");
        curBossCount    = jsAccountInfo.GetInt("BossCount");
        startStage      = jsAccountInfo.GetInt("StartStage");
        nextStage       = jsAccountInfo.GetInt("NextStage");

        JSONObject jsCommonInfo = jsBossDB.GetJSONObject("BossCommonInfo");
        unlockBonusMin      = jsCommonInfo.GetInt("UnlockBonusMin");
        unlockBonusMax      = jsCommonInfo.GetInt("UnlockBonusMax");
        fireWallSpeed       = jsCommonInfo.GetFloat("FireWallSpeed");
        laserMaintainTime   = jsCommonInfo.GetFloat("LaserMaintainTime");

        JSONObject[] jsBossArray = jsBossDB.GetJSONArray("BossInfo");
        bossDataList = new List<BossData>();
        for (int i = 0; i < jsBossArray.Length; ++i)
        {
            JSONObject jsBoss = jsBossArray[i];
            BossData bossData = new BossData();
            bossData.name               = jsBoss.GetString("BossName");
            bossData.index              = jsBoss.GetInt("BossIndex");
            // The enum values are cast straight from integers, so the JSON numbers must follow the
            // ordering of the BossData enums.
            bossData.appearType         = (BossData.eAppearType)jsBoss.GetInt("AppearType");
            bossData.attackType         = (BossData.eAttackType)jsBoss.GetInt("AttackType");
            bossData.skillType          = (BossData.eSKillType)jsBoss.GetInt("SkillType");
            // Per-level stats are stored as the arrays given in the file, one array per stat.
            bossData.HP                 = jsBoss.GetIntArray("BossHP");
            bossData.attackCooltime     = jsBoss.GetIntArray("AttackCooltime");
            bossData.attackDamage       = jsBoss.GetIntArray("AttackDamage");
            bossData.skillCooltime      = jsBoss.GetIntArray("SkillCooltime");
            bossData.skillDamage        = jsBoss.GetIntArray("SkillDamage");
            bossData.shield             = jsBoss.GetInt("Shield");
            bossData.isMoveBoss         = jsBoss.GetBoolean("IsMoveBoss");
            bossData.isAttackMotion     = jsBoss.GetBoolean("IsAttackMotion");
            bossData.shieldCooltime     = jsBoss.GetFloat("ShieldCooltime");
            bossData.unlockRewardCar    = jsBoss.GetInt("UnlockRewardCar");
            bossDataList.Add(bossData);
        }
    }

    public int GetWeaponCount()
    {
        return weaponDataList.Count;
    }

    /// <summary>
    /// The index is the position in file order, not the Index value read from the JSON.
    /// </summary>
    public WeaponData GetWeaponInfo(int index)
    {
        if (index > -1 && index < weaponDataList.Count)
            return weaponDataList[index];

        return null;
    }

    /// <summary>
    /// The level is used as a list position. It is not matched against the Level field stored in
    /// each CloneInfo.
    /// </summary>
    public CloneInfo GetCloneInfo(int level)
    {
        if (level > -1 && level < cloneInfoList.Count)
            return cloneInfoList[level];

        return null;
    }

    public CloneDisposition GetCloneDisposition(int level)
    {
        if (level > -1 && level < cloneDisposList.Count)
            return cloneDisposList[level];

        return null;
    }

    /// <summary>
    /// Looks up by list position, not by the BossIndex value read from the file.
    /// </summary>
    public BossData GetBossData(int index)
    {
        if (index > -1 && index < bossDataList.Count)
            return bossDataList[index];

        return null;
    }

    /// <summary>
    /// Returns the stored integer as a float. An out-of-range position gives -1f.
    /// </summary>
    public float GetCloneDistance(int index)
    {
        if (index > -1 && index < cloneDistance.Length)
            return cloneDistance[index];

        return -1f;
    }

    // 서버에서 받은 보스 정보 설정
    public void SetServerInfo(NetRecive.BossInfo info)
    {
        // Both levels get the same server value, so they compare equal right after this call.
        Player.instance.bossLevel = info.bossLevel;
        Player.instance.prevBossLevel = info.bossLevel;

        // Only the first info.bossCount entries are updated, in list order. A boss reaching 300
        // points or more is marked as a pure boss, and this loop never clears that flag.
        for (int count = info.bossCount, i = 0; i < count; ++i)
        {
            bossDataList[i].unlockPoint = info.GetUnlockPoint(i);
            if (info.GetUnlockPoint(i) >= Obf_BossData.BOSS_UNLOCK_POINT_MAX)
            {
                bossDataList[i].isPureBoss = true;
            }
        }
    }

    // 보스 돌파 포인트 얻기 (inGame 이면 주행 중 획득한 포인트 합산)
    public int GetBossUnlockPoint(int index, bool inGame)
    {
        if (index > -1 && index < bossDataList.Count)
        {
            int point = 0;
            // With unlockPoint 280 and gainUnlockPoint 40, inGame gives min(320, 300) = 300, while
            // outside the game it gives 280.
            if (inGame)
                point = System.Math.Min(bossDataList[index].unlockPoint + bossDataList[index].gainUnlockPoint, Obf_BossData.BOSS_UNLOCK_POINT_MAX);
            else
                point = System.Math.Min(bossDataList[index].unlockPoint, Obf_BossData.BOSS_UNLOCK_POINT_MAX);

            return point;
        }
        return 0;
    }

    public void SetBossUnlockPoint(int index, int bossLevel)
    {
        if (index > -1 && index < bossDataList.Count)
        {
            // Replaces the run total with whatever CarCalculation.GetBossUnlockPoint returns for
            // the current gain and boss level. Out-of-range indexes change nothing.
            bossDataList[index].gainUnlockPoint = CarCalculation.GetBossUnlockPoint(bossDataList[index].gainUnlockPoint, bossLevel);
        }
    }

    /// <summary>
    /// Resets run-earned points for every boss. Afterwards the inGame result of GetBossUnlockPoint
    /// equals the stored value, capped.
    /// </summary>
    public void ClearGainUnlockPoint()
    {
        for (int i = 0; i < bossDataList.Count; ++i)
        {
            bossDataList[i].gainUnlockPoint = 0;
        }
    }
}

/// <summary>
/// Clone speed row read from CloneInfo. Rows are fetched by list position, independent of the level
/// field.
/// </summary>
public class CloneInfo
{
    public int level;
    public int speedMin;
    public int speedMax;
}

/// <summary>
/// Filled from the StartType and EndType keys of each CloneDisposition entry.
/// </summary>
public class CloneDisposition
{
    public int startIndex;
    public int endIndex;
}
