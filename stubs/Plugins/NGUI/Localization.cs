// Stands in for NGUI's Localization and UILocalize: texts by key from Resources/Localization/<language>.txt, lines of "key = value".
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string currentLanguage = "en";
	Dictionary<string, string> mTexts;

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (Localization)FindObjectOfType(typeof(Localization));
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	// Loads the file of currentLanguage; "\n" in a value is a line break, lines starting with "//" are comments.
	public void SetLanguage()
	{
		mTexts = new Dictionary<string, string>();
		TextAsset asset = Resources.Load("Localization/" + currentLanguage, typeof(TextAsset)) as TextAsset;
		if (asset == null || asset.text == null) return;
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq <= 0 || line.StartsWith("//")) continue;
			mTexts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	// The key itself where the language file has no text for it.
	public string Get(string key)
	{
		if (mTexts == null) SetLanguage();
		string text;
		return key != null && mTexts.TryGetValue(key, out text) ? text : key;
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;
	bool mLocalized;

	void Start()
	{
		if (!mLocalized) Localize();
	}

	// Puts the text for key (or for the label's own text where key is empty) on the label.
	public void Localize()
	{
		mLocalized = true;
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		label.text = Localization.instance.Get(string.IsNullOrEmpty(key) ? label.text : key);
	}
}
