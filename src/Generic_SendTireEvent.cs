using UnityEngine;

/// <summary>
/// Only declares the type on PopupBase; it holds no behaviour.
/// </summary>
public class Generic_SendTireEvent : PopupBase {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
