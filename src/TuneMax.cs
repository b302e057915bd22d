/*
 * Shows this object and hides the listed objects, or the reverse, in one call.
 */
using UnityEngine;

public class TuneMax : MonoBehaviour {

	//UnVisible오브젝트.
	public GameObject[] unVisibleObject;
	
	// Use this for initialization
	void Start () {
	}
	
	public void Visible( bool flag ){

		for( int i = 0; i < unVisibleObject.Length; i++ ){
			NGUITools.SetActive(unVisibleObject[i], !flag);
		}

		NGUITools.SetActive( gameObject, flag );
	}
}
