using UnityEngine;

public class RankBackgound : MonoBehaviour {

	/// <summary>
	/// publisherMessage don't have Common.object and functionName.
	/// </summary>
	public GameObject eventObject = null;
	public string functionName = null;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnExit()
	{
		// The callback is sent only when both a target and a method name are set. The object is
		// destroyed either way.
		if( eventObject != null && string.IsNullOrEmpty(functionName) == false ) {
			eventObject.SendMessage(functionName);
		}
		
		DestroyImmediate(this.gameObject);
	}
}
