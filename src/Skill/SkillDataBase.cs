/*
 * Keeps every SkillData from the SkillDB resource file in a dictionary keyed by skill index,
 * behind a lazily created singleton that survives scene loads. The first access to instance
 * instantiates the prefab, takes its component and loads the data, so lookups need no separate
 * setup.
 */
using UnityEngine;
using System.Collections;

namespace Skill
{
	public class SkillDataBase : MonoBehaviour 
	{
		public string 					m_EditModePath 		= string.Empty;		
		public string 					m_Filename			= string.Empty;
		
		//----------------------------------------------------------
		private const int							_MaxSkillLevel = 3;
		private System.Collections.Generic.Dictionary<int, SkillData> 		m_SkillContainer = new System.Collections.Generic.Dictionary<int, SkillData>();
		
		//----------------------------------------------------------
		private static SkillDataBase 					ms_Instance	= null;
		
		/// <summary>
		/// A property over a constant so that ActionResultData can clamp levels against it.
		/// </summary>
		public int 			m_MaxSkillLevel				{	get {return _MaxSkillLevel;}	}
		
		public static 		SkillDataBase 					instance	
		{ 
			get
			{ 
				if(ms_Instance == null)
				{
					GameObject gameObject = Instantiate(Resources.Load("DataBase/SkillDataBase")) as GameObject;
					DontDestroyOnLoad(gameObject);

					ms_Instance = gameObject.GetComponent<SkillDataBase>();
					ms_Instance.LoadDataBae();
				}
				
				return ms_Instance;
			}
		}
		
		//-----------------------------------------------------------	
		public void LoadDataBae()
		{
			string dataFile = AssetBundleManager.instance.GetResourceDBFile("SkillDB");
				
			JSONObject jsObject = new JSONObject(dataFile);
			JSONObject[] arrayJson = jsObject.GetJSONArray("SkillDataArray");
			
			foreach(JSONObject jsRow in arrayJson)
			{
				SkillData skillData = new SkillData();
				
				if(false == skillData.Build(jsRow))
					continue;
				
				// Assigned through the indexer rather than Add, so a repeated Index replaces the
				// earlier row instead of throwing.
				m_SkillContainer[skillData.index] = skillData;
			}
		}

		public SkillData GetSkillDataByIndex(int SkillIndex)
		{
			if(false == m_SkillContainer.ContainsKey( SkillIndex ))
			{
				// A missing index logs a warning and returns null, so callers must check the
				// result.
				Debug.LogWarning("not find data");
				return null;
			}
			
			return m_SkillContainer[ SkillIndex];
		}
		
		public int GetSkillDataCount() { return m_SkillContainer.Count; }
		
		public System.Collections.IDictionaryEnumerator GetContainerEnumerator()			{		return m_SkillContainer.GetEnumerator();		}
	}
}
