// Stands in for NGUI's NGUITools: activation on the object tree; sounds are not played.
using UnityEngine;

public static class NGUITools
{
	// Activating an object whose children are all inactive activates them too, down the tree.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
		if (!state) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i)
			SetActive(t.GetChild(i).gameObject, true);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
			SetActive(t.GetChild(i).gameObject, state);
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static void PlaySound(AudioClip clip) { }

	public static void StopSound(AudioClip clip) { }
}
