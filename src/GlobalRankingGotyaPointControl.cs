using UnityEngine;

/// <summary>
/// Empty per-frame hook.
/// </summary>
public class GlobalRankingGotyaPointControl : MonoBehaviour
{
	// Update is called once per frame
	void Update () {
	}
}
