using UnityEngine;

/// <summary>
/// The waiting overlay shown while a request or a load runs; one at a time, kept across scene loads
/// until ReleaseObject.
/// </summary>
public class Loading : MonoBehaviour
{
	static Loading ms_Instance = null;
	public static Loading currentLoading
	{
		get { return ms_Instance; }
	}

	public UILabel m_Label;

	public string CurrentLabelText
	{
		get { return m_Label.text; }
	}

	/// <summary>
	/// Replaces the overlay that is up; the text is the localized key, formatted with args.
	/// </summary>
	public static Loading Create(string labelKey, params object[] args)
	{
		ReleaseObject();

		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/Loading")) as GameObject;
		DontDestroyOnLoad(obj);
		ms_Instance = obj.GetComponent<Loading>();

		string text = Localization.instance.Get(labelKey);
		if (args.Length > 0)
		{
			text = string.Format(text, args);
		}
		ms_Instance.m_Label.text = text;
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}

		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}
}
