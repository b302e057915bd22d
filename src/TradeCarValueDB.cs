/*
 * Keeps the trade value table received from the server and sums how many trophies a given car is
 * worth from it. The singleton is created on first access from a Resources prefab that survives
 * scene loads; Create replaces the table and then sets m_IsLoadComplete. GetDiscountTrophy matches
 * rows by the string form of the car's class and adds per-row trophies for its accel, speed, fuel
 * and skill levels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetData;
using LitJson;
using Skill;

public class TradeCarValueDB : MonoBehaviour 
{
    public bool m_IsLoadComplete = false;

	private List<Data> m_DataList = new List<Data>();
    private static TradeCarValueDB ms_Instance = null;

    public static TradeCarValueDB instance
    {
        get
        {
            if (ms_Instance == null)
            {
                // Instantiated from the prefab at DataBase/TradeCarValueDB and kept across scene
                // loads with DontDestroyOnLoad; the component is then looked up on that object.
                GameObject DBObj = Instantiate(Resources.Load("DataBase/TradeCarValueDB")) as GameObject;
                DontDestroyOnLoad(DBObj);
                ms_Instance = DBObj.GetComponent<TradeCarValueDB>();
            }
            return ms_Instance;
        }
    }
   
	void Start () 
	{

	}

	/// <summary>
	/// Clears the previous rows before building, so a second packet replaces rather than extends
	/// the table.
	/// </summary>
	public void Create(NetRecive.TradeCar packet)
	{
		_Release ();
		_BuildDB(packet);
	}

	public int GetDiscountTrophy(CarDynamicData carInfo)
	{
		int resultTrophy = 0;

        // Only the first row of the matching class contributes its class trophy, because of the
        // break.
        foreach (Data item in m_DataList)
        {
            if (item.carClass.Equals(carInfo.userCarClassType.ToString()))
			{
                resultTrophy += item.carClassTrophy;
				break;
			}				
        }

        // Table levels are compared to the car's level plus one, so accelLevel 2 matches a row
        // whose carAccel is 3; every matching row adds, so a class trophy of 100 plus an accel
        // trophy of 20 gives 120.
        foreach (Data item in m_DataList)
        {
            if (item.carClass.Equals(carInfo.userCarClassType.ToString()) && carInfo.accelLevel + 1 == item.carAccel)
                resultTrophy += item.carAccelTrophy;

            if (item.carClass.Equals(carInfo.userCarClassType.ToString()) && carInfo.speedLevel + 1 == item.carSpeed)
                resultTrophy += item.carSpeedTrophy;

            if (item.carClass.Equals(carInfo.userCarClassType.ToString()) && carInfo.oilLevel + 1 == item.carFuleCost)
                resultTrophy += item.carFuleCostTrophy;
        }

        List<int> carSkillLevel;
        _GetCarSkillLevelList(carInfo, out carSkillLevel);
        
        // Each skill level is checked against every row of the class, so two skills at the same
        // level each add that row's skill trophy.
        foreach (Data item in m_DataList)
        {
            foreach (int skillLevel in carSkillLevel)
            {
                if (item.carClass.Equals(carInfo.userCarClassType.ToString()) && skillLevel == item.carSkill)
                    resultTrophy += item.carSkillTrophy;
            }
        }
        
        return resultTrophy;
	}

    private class Data
    {
        public string carClass;
        public int carClassTrophy;
        public int carAccel;
        public int carAccelTrophy;
        public int carSpeed;
        public int carSpeedTrophy;
        public int carSkill;
        public int carSkillTrophy;
        public int carFuleCost;
        public int carFuleCostTrophy;

        public Data(string _carClass, int _carClassTrophy, 
            int _carAccel, int _carAccelTrophy, int _carSpeed, int _carSpeedTrophy, 
            int _carSkill, int _carSkillTrophy, int _carFuleCost, int _carFuleCostTrophy)
        {
            carClass = _carClass;
            carClassTrophy = _carClassTrophy;
            carAccel = _carAccel;
            carAccelTrophy = _carAccelTrophy;
            carSpeed = _carSpeed;
            carSpeedTrophy = _carSpeedTrophy;
            carSkill = _carSkill;
            carSkillTrophy = _carSkillTrophy;
            carFuleCost = _carFuleCost;
            carFuleCostTrophy = _carFuleCostTrophy;
        }
    }

    /// <summary>
    /// Collects the level of the car's original skill and of each inventory skill listed in
    /// SkillDataBase, skipping missing skills and level 0.
    /// </summary>
    private void _GetCarSkillLevelList(CarDynamicData carInfo, out List<int> outList)
    {
        outList = new List<int>();

        SkillDynamicData originalSkill = carInfo.skillData.GetOriginalSkillData();
        if (originalSkill != null && originalSkill.level != 0)
            outList.Add(originalSkill.level);

        System.Collections.IDictionaryEnumerator enumerator = SkillDataBase.instance.GetContainerEnumerator();
        while (enumerator.MoveNext())
        {
            Skill.SkillData skillData = enumerator.Value as Skill.SkillData;

            SkillDynamicData inventorySkill = carInfo.skillData.GetInventorySkillData(skillData.index);
            if (inventorySkill != null && inventorySkill.level != 0)
                outList.Add(inventorySkill.level);
        }
    }

	private void _BuildDB(NetRecive.TradeCar packet)
	{
        for (int i = 0; i < packet.count; i++)
        {
            Data newItemData = new Data(
                packet.GetCarClass(i), packet.GetCarClassTrophy(i), 
                packet.GetCarAccel(i), packet.GetCarAccelTrophy(i), packet.GetCarSpeed(i), packet.GetCarSpeedTrophy(i),
                packet.GetCarSkill(i), packet.GetCarSkillTrophy(i), packet.GetCarFuleCost(i), packet.GetCarFuleCostTrophy(i));

            m_DataList.Add(newItemData);
        }

        m_IsLoadComplete = true;
	}
	
	void _Release()
	{
		m_DataList.Clear();
	}
}
