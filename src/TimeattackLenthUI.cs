using UnityEngine;

/// <summary>
/// タイムアタック時の左右二匹の装飾
/// </summary>
public class TimeattackLenthUI : MonoBehaviour {
	/// <summary>
	/// Empty Unity callbacks.
	/// </summary>
	void Start () {
	}
	
	void Update () {
	}
}
