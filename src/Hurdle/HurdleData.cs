/*
 * Loads the hurdle course layout from the HurdleDB resource file into a prefab object that
 * survives scene loads. The instance getter spawns the prefab, keeps its HurdleDataBase component
 * and calls LoadDataBae. LoadDataBae builds CommonData first and then each section, and each
 * section builds its hurdles. Every hurdle checks its position through HurdleDataBase.instance, so
 * that check depends on the instance being assigned and the common distance being loaded before
 * any section. A failing section or hurdle stops the load and keeps only the sections that
 * succeeded before it.
 */
using UnityEngine;
using System.Collections;

namespace Hurdle
{
	public class HurdleDataBase : MonoBehaviour
	{
		////////////////////////////////////////////////////////////
		public string m_EditModePath = string.Empty;
		public string m_Filename = string.Empty;
		public CommonData m_CommonData = new CommonData();
		public ArrayList m_HurdleSectionGroup = new ArrayList();

		private static HurdleDataBase ms_Instance = null;
		////////////////////////////////////////////////////////////
		public static HurdleDataBase instance
		{
			get
			{
				// ms_Instance is assigned before LoadDataBae, so HurdleData.Build, which reads
				// instance during loading, gets this object instead of spawning another prefab.
				if(ms_Instance == null)
				{
					GameObject inst;

					inst = Instantiate(Resources.Load("DataBase/HurdleDataBase")) as GameObject;
					DontDestroyOnLoad(inst);
					ms_Instance = inst.GetComponent<HurdleDataBase>();
					ms_Instance.LoadDataBae();
				}

				return ms_Instance;
			}
		}

		////////////////////////////////////////////////////////////
		public void LoadDataBae()
		{
			string loadData = AssetBundleManager.instance.GetResourceDBFile("HurdleDB");
			JSONObject jsObject = new JSONObject(loadData);

			JSONObject jsHurdleDB = jsObject.GetJSONObject("HurdleDB");
			JSONObject jsCommonData = jsHurdleDB.GetJSONObject("CommonData");
            // This must run before the section loop because every hurdle compares its position
            // with the distance read here.
            m_CommonData.Build(jsCommonData);

            JSONObject[] jsSectionGroup = jsHurdleDB.GetJSONArray("HurdleSectionGroup");
			for (int i = 0; i < jsSectionGroup.GetLength(0); i++)
			{
				HurdleSectionData SectionData = new HurdleSectionData();
				JSONObject jsSectionData = jsSectionGroup[i];
				// On failure the method returns without adding this section, so later sections are
				// skipped and earlier ones remain in the group.
				if(SectionData.Build(jsSectionData) == false)
				{
					Debug.LogError("HurdleSectionData Build Failed");
					return ;
				}
				m_HurdleSectionGroup.Add(SectionData);
			}
		}

		////////////////////////////////////////////////////////////
		public CommonData GetCommonData()
		{
			return m_CommonData;
		}

		////////////////////////////////////////////////////////////
		public int GetSectionGroupCount()
		{
			return m_HurdleSectionGroup.Count;
		}

		/// <summary>
		/// The group is an untyped ArrayList, so the cast relies on LoadDataBae adding only
		/// HurdleSectionData; an index outside 0 to count-1 throws.
		/// </summary>
		public HurdleSectionData GetSectionGroupAt(int Index)
		{
			return (HurdleSectionData) m_HurdleSectionGroup[Index];
		}

		////////////////////////////////////////////////////////////
	}

	public class HurdleSectionData
	{
		////////////////////////////////////////////////////////////
		public int m_SectionID;
		public ArrayList m_HurdleDataGroup = new ArrayList();

		////////////////////////////////////////////////////////////
		public bool Build(JSONObject jsObject)
		{
			m_SectionID = jsObject.GetInt("SectionID");

			JSONObject[] jsHurdleDataGroup = jsObject.GetJSONArray("HurdleDataGroup");
			for (int i = 0; i < jsHurdleDataGroup.GetLength(0); i++)
			{
				HurdleData hurdledata = new HurdleData();
				JSONObject jsData = jsHurdleDataGroup[i];
				if(hurdledata.Build(jsData) == false)
				{
					Debug.LogError("HurdleData Build Failed");
					return false;
				}
				m_HurdleDataGroup.Add(hurdledata);
			}

			return true;
		}

		////////////////////////////////////////////////////////////
		public int GetSectionID()
		{
			return m_SectionID;
		}

		////////////////////////////////////////////////////////////
		public int GetHurdleDataCount()
		{
			return m_HurdleDataGroup.Count;
		}

		public HurdleData GetHurdleDataAt(int Index)
		{
			return (HurdleData) m_HurdleDataGroup[Index];
		}

		////////////////////////////////////////////////////////////
	}

	public class HurdleData
	{
		////////////////////////////////////////////////////////////
		public string m_TypeName;
		public int m_Position;
		public int m_RotationY;
		public int m_Layer;
        public int[] m_LaneArray;
		////////////////////////////////////////////////////////////
		public bool Build(JSONObject jsObject)
		{
			m_TypeName = jsObject.GetString("Type");
			m_Position = jsObject.GetInt("Position");
			m_RotationY = jsObject.GetInt("RotateY");
			m_Layer = jsObject.GetInt("Layer");

            m_LaneArray = jsObject.GetIntArray("LaneArray");

			if(m_Position >= HurdleDataBase.instance.GetCommonData().GetDistance() )
			{
				Debug.LogError("Invalid HurdleDB HurdleData Position");
				return false;
			}

			return true;
		}

		////////////////////////////////////////////////////////////
		public int GetPosition()
		{
			return m_Position;
		}

		public int GetRotateY()
		{
			return m_RotationY;
		}

		public int GetLayer()
		{
			return m_Layer;
		}

		public string GetTypeName()
		{
			return m_TypeName;
		}

        public int[] GetLaneArray()
        {
            return m_LaneArray;
        }
		////////////////////////////////////////////////////////////
	}

	public class CommonData
	{
		////////////////////////////////////////////////////////////
		public int m_Distance;
		public int m_LoopCount;
		public int m_RewindSectionID;

		////////////////////////////////////////////////////////////
		public bool Build(JSONObject jsObject)
		{
			m_Distance = jsObject.GetInt("Distance");
			m_LoopCount = jsObject.GetInt("LoopCount");
			m_RewindSectionID = jsObject.GetInt("RewindSectionID");

			return true;
		}

		////////////////////////////////////////////////////////////
		public int GetDistance()
		{
			return m_Distance;
		}

		public int GetLoopCount()
		{
			return m_LoopCount;
		}

		public int GetRewindSectionID()
		{
			return m_RewindSectionID;
		}

		////////////////////////////////////////////////////////////
	}
}
