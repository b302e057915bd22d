/*
 * On the OnExit message, shows changeRank and destroys boastContents; clearing the reference makes
 * repeat calls do nothing.
 */
using UnityEngine;

public class ExitBoast : MonoBehaviour {
	public GameObject boastContents;
	public GameObject	changeRank;

	void OnExit()
	{
		if(boastContents != null && changeRank != null)
		{
			NGUITools.SetActive(changeRank,true);
			DestroyImmediate(boastContents);
			boastContents = null;
		}
	}
}
