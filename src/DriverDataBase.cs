/*
 * Holds the table of driver records as a Unity object that persists across scenes. The first read
 * of inst instantiates the DriverDataBase prefab from Resources, marks it DontDestroyOnLoad and
 * calls LoadDataBase. LoadDataBase parses the driver JSON text from AssetBundleManager into
 * DriverData entries appended to m_DriverList. Lookups then scan that list linearly by server or
 * client index. Build and its two helpers fill the same list from fixed index pairs instead of
 * JSON, and both loaders set the first-buy gold value.
 */
using System.Collections.Generic;
using static CRSystem;
using UnityEngine;

public class DriverDataBase : MonoBehaviour
{
	#region ProtectedField
	/// <summary>
	/// Set to 3000 by both LoadDataBase and Build, and exposed read-only through
	/// randomFirstBuyGold.
	/// </summary>
	protected int m_RandomFirstBuyGold = 0;

	protected List<DriverData> m_DriverList = new List<DriverData>();
	/// <summary>
	/// Exposed read-only through randomDriverdata, so every caller shares this one instance.
	/// </summary>
	protected RandomDriverData m_RandomDriverData = new RandomDriverData();
	#endregion ProtectedField

	#region EditArillField
	public	string	m_EditModePath	= string.Empty;
	public	string	m_Filename		= string.Empty;
	#endregion EditArilField

	#region DataBaseLoader
	protected static DriverDataBase ms_Instance = null;
	/// <summary>
	/// Lazy creation happens on the first access: the prefab is instantiated and kept across scene
	/// loads, so the component and its loaded list survive scene changes, and LoadDataBase runs
	/// only on that first access.
	/// </summary>
	public static DriverDataBase inst
	{
		get
        {
			if(ms_Instance == null)
            {
				GameObject DataBase
				= Instantiate(Resources.Load("DataBase/DriverDataBase")) as GameObject;
				DontDestroyOnLoad(DataBase);
				ms_Instance = DataBase.GetComponent<DriverDataBase>();
				ms_Instance.LoadDataBase();
            }
			
			return ms_Instance;
        }
	}
	#endregion DataBaseLoader

	/// <summary>
	/// Returns the live list, not a copy, so any change a caller makes affects every later lookup.
	/// </summary>
	public List<DriverData> GetDriverList()
    {
		return m_DriverList;
    }

	private void LoadDataBase()
    {
		// The text must hold a DriverDataBase object that contains a DriverDataArray array; each
		// element supplies the keys read below.
		string dataString = AssetBundleManager.instance.GetResourceDBFile("DriverDataBase");
		JSONObject _jsonData = new JSONObject(dataString);
		JSONObject driverDataBase
			= _jsonData.GetJSONObject("DriverDataBase");
		JSONObject[] driverDataArray
			= driverDataBase.GetJSONArray("DriverDataArray");
		string serverIndex = "ServerIndex";
		string	driverIndex = "DriverIndex";
		string driverCost = "DriverCost";
		string hidden = "hidden";
		string random = "random";
		string isVisibleStore = "isVisibleStore";
		string driverName = "DriverName";

		// Each array element becomes one DriverData appended in array order, so the file order
		// decides which entry the first-match lookups return for a repeated index.
		for (int i = 0; i < driverDataArray.Length; ++i)
		{
			DriverData container = new DriverData();
			container.serverIndex = driverDataArray[i].GetInt(serverIndex);
			container.clientIndex = driverDataArray[i].GetInt(driverIndex);
			container.cost = driverDataArray[i].GetInt(driverCost);
			container.isHidden = driverDataArray[i].GetBoolean(hidden);
			container.isRandom = driverDataArray[i].GetBoolean(random);
			container.isVisibleStore = driverDataArray[i].GetBoolean(isVisibleStore);
			container.driverName = driverDataArray[i].GetString(driverName);
			container.driverAbility.magnetLength = driverDataArray[i].GetFloat("MagnetLength");
			container.driverAbility.crashPenaltyFactor = driverDataArray[i].GetFloat("CrashPenaltyFactor");
			container.driverAbility.subOilCount = driverDataArray[i].GetInt("SubOilCount");
			container.driverAbility.subOilType = driverDataArray[i].GetInt("SubOilType");
			container.driverAbility.limitBumperCount
				= driverDataArray[i].GetInt("LimitBumperCount");
			container.driverAbility.bumperCount
				= driverDataArray[i].GetInt("BumperCount");
			container.driverAbility.addTotalScoreMin
				= driverDataArray[i].GetInt("AddTotalScoreMin");
			container.driverAbility.addTotalScoreMax
				= driverDataArray[i].GetInt("AddTotalScoreMax");
			container.driverAbility.goldGainFactor
				= driverDataArray[i].GetFloat("GoldGainFactor");
			container.driverAbility.addSkillLevel
				= driverDataArray[i].GetInt("AddSkillLevel");
			// Only random drivers carry a randomIndex, equal to their serverIndex, and others get
			// 0; for example, serverIndex 9 with random set to true gives randomIndex 9.
			if(container.isRandom) container.randomIndex = container.serverIndex;
			else container.randomIndex = 0;
			container.isTrade = driverDataArray[i].GetBoolean("isTrade");
			container.tradeCost = driverDataArray[i].GetInt("tradeCost");
			container.synergyCar = driverDataArray[i].GetInt("synergyCarIndex");
			container.synergyType = driverDataArray[i].GetInt("synergyType");
			container.synergyValue = driverDataArray[i].GetFloat("synergyValue");

			m_DriverList.Add(container);
		}

		m_RandomFirstBuyGold = 3000;
	}

	/// <summary>
	/// Linear scan that returns the first entry whose serverIndex equals the argument, or null when
	/// none matches.
	/// </summary>
	public DriverData GetDriverDataFromServerIndex(long serverIndex)
    {
		foreach(DriverData data in m_DriverList)
        {
			if (data.serverIndex == serverIndex)
				return data;
        }

		return null;
    }

	/// <summary>
	/// Same first-match scan on clientIndex. Client indices can repeat: Build gives client 1 to
	/// both server 1 and server 8, so the earlier plain entry wins.
	/// </summary>
	public DriverData GetDriverDataFromClientIndex(long clientIndex)
	{
		foreach(DriverData data in m_DriverList)
		{
			if (data.clientIndex == clientIndex)
				return data;
		}

		return null;
	}

	public int GetDriverListCount()
    {
		return m_DriverList.Count;
    }

	/// <summary>
	/// Fixed table: servers 0 to 7 are plain drivers with clients 0 to 7, servers 8 to 14 are
	/// random variants of clients 1 to 7, servers 15 to 18 add clients 8 and 9 in plain and random
	/// form, and servers 19 and 20 are hidden.
	/// </summary>
	protected void Build()
	{
		_AddDriverData(0, 0, false);	
		_AddDriverData(1, 1, false);	
		_AddDriverData(2, 2, false);	
		_AddDriverData(3, 3, false);	
		_AddDriverData(4, 4, false);	
		_AddDriverData(5, 5, false);	
		_AddDriverData(6, 6, false);	
		_AddDriverData(7, 7, false);	

		_AddDriverRandomData(1, 8);	
		_AddDriverRandomData(2, 9);	
		_AddDriverRandomData(3, 10);	
		_AddDriverRandomData(4, 11);	
		_AddDriverRandomData(5, 12);	
		_AddDriverRandomData(6, 13);	
		_AddDriverRandomData(7, 14);	

		_AddDriverData(8, 15, false);	
		_AddDriverData(9, 16, false);	
		_AddDriverRandomData(8, 17);	
		_AddDriverRandomData(9, 18);	

		_AddDriverData(10, 19, true);
		_AddDriverData(11, 20, true);

		m_RandomFirstBuyGold = 3000;
	}

	/// <summary>
	/// Adds a non-random entry, so its randomIndex stays 0.
	/// </summary>
	protected void _AddDriverData(long driverIndex, long serverIndex, bool isHidden)
    {
		DriverData data = new DriverData();
		data.clientIndex = driverIndex;
		data.serverIndex = serverIndex;
		data.randomIndex = 0;
		data.isRandom = false;
		data.isHidden = isHidden;
		m_DriverList.Add(data);
	}

	/// <summary>
	/// Adds a visible random entry whose randomIndex equals its serverIndex, matching what
	/// LoadDataBase derives for JSON rows with random set.
	/// </summary>
	protected void _AddDriverRandomData(long driverIndex, long serverIndex)
    {
		DriverData data = new DriverData();
		data.clientIndex = driverIndex;
		data.serverIndex = serverIndex;
		data.randomIndex = serverIndex;
		data.isRandom = true;
		data.isHidden = false;
		m_DriverList.Add(data);
	}

	#region PublicProperty
	public RandomDriverData randomDriverdata
	{
		get
		{
		return m_RandomDriverData;
		}
	}
	public int randomFirstBuyGold
	{
		get
        {
		return m_RandomFirstBuyGold;
		}
	}
	#endregion PublicProperty

}
