/*
 * Loads per-background map data from the MapDB resource file into a prefab object that survives
 * scene loads. The instance getter spawns the prefab and calls LoadDataBase. LoadDataBase builds
 * one MapData for each MapType below MaxMapType from the JSON object named after that type,
 * holding its theme list and its tunnel names. GetMapInfo then looks up the entry for a given
 * type.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapData
{
	public List<ThemeInfo> themeList;
	public List<string> tunnelList;
}

public class MapDataBase : MonoBehaviour
{
	////////////////////////////////////////////////
	protected static MapDataBase ms_Instance = null;
	public static MapDataBase instance
	{
		get {
			if(ms_Instance == null)
			{
				GameObject inst;
				inst = Instantiate(Resources.Load("DataBase/MapDataBase")) as GameObject;
				DontDestroyOnLoad(inst);
				ms_Instance = inst.GetComponent<MapDataBase>();
				ms_Instance.LoadDataBase();
			}

			return ms_Instance;
		}
	}

	////////////////////////////////////////////////
	private Dictionary<MapType, MapData> m_MapdataList;
	public string m_EditModePath = string.Empty;
	public string m_Filename = string.Empty;
	public enum MapType {		
		BackgroundType1,
		BackgroundType2,
		BackgroundType3,
		BackgroundType4,
		MaxMapType,
	}
	
	////////////////////////////////////////////////
	private void LoadDataBase()
	{
		m_MapdataList = new Dictionary<MapType, MapData>();
		
		const string KEY_THEMELIST = "ThemeList";
		const string KEY_THEMENAME = "ThemeName";
		const string KEY_THEMEINTENSITIY = "LoopCount";
		const string KEY_TUNNELLIST = "TunnelList";
		
		string loadData = AssetBundleManager.instance.GetResourceDBFile("MapDB");
        
        JSONObject jsObject = new JSONObject(loadData);
		
		// The loop uses each member name, such as BackgroundType1, as a JSON key, so every type
		// must be present in the file. Only the four background types are added, so GetMapInfo
		// with MaxMapType finds no key and throws.
		for(MapType mapType = MapType.BackgroundType1; mapType < MapType.MaxMapType; ++mapType)
		{
			MapData mapdata = new MapData();
			mapdata.themeList = new List<ThemeInfo>();
			mapdata.tunnelList = new List<string>();
			
			JSONObject jsMapType = jsObject.GetJSONObject(mapType.ToString());
			
			//BackgroundList Load
			{
				JSONObject[] jsSentenceGroup = jsMapType.GetJSONArray(KEY_THEMELIST);
				for (int i = 0; i < jsSentenceGroup.Length; i++)
				{
					// ThemeInfo is used as a value type here, so each Add stores its own copy of
					// the name and loop count.
					ThemeInfo themeInfo;
					themeInfo.name = jsSentenceGroup[i].GetString(KEY_THEMENAME);
					themeInfo.loopCount = jsSentenceGroup[i].GetInt(KEY_THEMEINTENSITIY);
					mapdata.themeList.Add(themeInfo);
				}
			}
			
			//TunnelList Load
			{
				string[] jsItemGroup = jsMapType.GetStringArray(KEY_TUNNELLIST);
				for (int i = 0; i < jsItemGroup.Length; i++)
				{
					mapdata.tunnelList.Add(jsItemGroup[i]);
				}
			}
			
			// Add throws on a repeated key, so the loop relies on visiting each MapType exactly
			// once.
			m_MapdataList.Add(mapType, mapdata);
		}
	}
	
	////////////////////////////////////////////////
	public MapData GetMapInfo(MapType type)
	{
		// The dictionary indexer throws when the type has no entry, including when it is called
		// before loading has run.
		return (MapData) m_MapdataList[type];
	}
	
	////////////////////////////////////////////////
}
