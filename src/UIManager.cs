/*
 * Turns every GameObject in anchorList on or off together, so whole UI groups show or hide at
 * once.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public GameObject[]	anchorList;

	// Use this for initialization
	void Start ()
	{
		enabled = false;
	}

	public void Show()
	{
		foreach(GameObject anchor in anchorList)
		{
			NGUITools.SetActive(anchor, true);
		}
	}

	public void Hide()
	{
		foreach(GameObject anchor in anchorList)
		{
			NGUITools.SetActive(anchor, false);
		}
	}
}
