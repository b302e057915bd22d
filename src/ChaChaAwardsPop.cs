/*
 * Awards popup with no logic beyond opening and closing. Create keeps a single instance, parents
 * it under the Popup-tagged root at z -5 and stores the result handler. OnExit reports Done and
 * destroys the object.
 */
using UnityEngine;

public class ChaChaAwardsPop : PopupBase
{
	#region PopupStd	
	static private ChaChaAwardsPop	ms_Instance = null;	
	static public ChaChaAwardsPop		Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();		
		GameObject newObject = Instantiate(Resources.Load("UI/Prefabs/ChaChaAwardsPopup")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		
		// If no Popup-tagged root exists, the prefab is left unparented with its default
		// transform.
		if ( popupRoot != null )
		{
			newObject.transform.parent = popupRoot.transform;
			newObject.transform.localPosition = new Vector3( 0, 0, -5.0f );
			newObject.transform.localRotation = Quaternion.identity;
			newObject.transform.localScale = Vector3.one;
		}
		
		ms_Instance	= newObject.GetComponent<ChaChaAwardsPop>() as ChaChaAwardsPop;
		
		ms_Instance.m_ResultHandle	= resultHandle;
		
		return ms_Instance;
	}
	static public void	ReleaseObject()
	{
		if ( ms_Instance == null )
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	#endregion
	
	void	OnExit()
	{	
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
