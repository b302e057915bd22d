/*
 * A lazily created singleton that instantiates the Resources prefab "System/ChaConfiguration" on
 * first access and keeps it across scene loads.
 */
using UnityEngine;

public class ChaConfiguration : MonoBehaviour
{
	private static ChaConfiguration ms_Instance = null;

	public string[] m_EditModeLoginIDArray;
	public string[] m_EditModeLoginReqstr;
	public string[] m_EditModeLoginName;
	public int m_EditModeLoginIndex;

	public static ChaConfiguration instance
	{
		get
		{
			if (ms_Instance == null)
			{
				GameObject go = Instantiate(Resources.Load("System/ChaConfiguration")) as GameObject;
				DontDestroyOnLoad(go);
				ms_Instance = go.GetComponent<ChaConfiguration>();
			}
			return ms_Instance;
		}
	}

	public string editModeLoginID
	{
		get
		{
			// An index outside the array's bounds throws here.
			return m_EditModeLoginIDArray[m_EditModeLoginIndex];
		}
	}
}
