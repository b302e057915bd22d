/*
 * Opens the same OptionMain prefab directly under the object tagged Popup, at local z -5 with
 * identity rotation and unit scale, and returns its OptionMain component. The static reference
 * lets the next Create release the previous popup first.
 */
using UnityEngine;



public class SystemOptionPop : PopupBase
{
	/////////////////////////////////////////////////
	/// SINGLETON START
	/////////////////////////////////////////////////
	protected static OptionMain ms_OptionMain = null;

	public static OptionMain Create( PopupStd.ResultHandle resultHandle )
	{
		ReleaseObject();

		GameObject obj = Instantiate( Resources.Load( "UI/Prefabs/OptionMain" ) ) as GameObject;
		
		GameObject node = GameObject.FindGameObjectWithTag( "Popup" );
		if( node == null ) Debug.LogError( "SystemOptionPop Create" );
		
		obj.transform.parent = node.transform;
		
		obj.transform.localPosition = new Vector3(0, 0, -5);
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		
		ms_OptionMain = obj.GetComponent< OptionMain >();
		return ms_OptionMain;
	}

	public static void ReleaseObject()
	{
		if( ms_OptionMain != null ) CRSystem.instance.ReleaseObject( ms_OptionMain.gameObject );
	}
	/////////////////////////////////////////////////
	/// SINGLETON END
	/////////////////////////////////////////////////


	private void OnExit()
	{
		// Releases the tracked OptionMain popup through CRSystem.
		ReleaseObject();
	}
}
