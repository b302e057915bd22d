using UnityEngine;

/// <summary>
/// Keeps a list of buttons set in the inspector. Start does nothing with it.
/// </summary>
public class IphoneHideButton : MonoBehaviour
{
	public GameObject[] hiddenButton ;
	// Use this for initialization
	void Start () 
	{
	}
}
