/*
 * Creates a popup from its prefab at a fixed offset position and keeps it in a static so that
 * ReleaseObject can destroy it. On exit it sends an Ok result to the stored handler.
 */
using UnityEngine;

public class GetEventCarSuccessPopup : PopupBase {
	public static GetEventCarSuccessPopup ms_Instance = null;
	
	public static GetEventCarSuccessPopup Create( PopupStd.ResultHandle resultHandle )
	{
		GetEventCarSuccessPopup.ms_Instance  = new GetEventCarSuccessPopup();
		
		GameObject temObject = ms_Instance.SetPopupWithPosition("UI/Prefabs/GetEventCarSuccessPopup", new Vector3(-50f, 0.0f, -150.0f) );
		// The first instance only calls SetPopupWithPosition; the static then holds the component
		// on the created object.
		GetEventCarSuccessPopup.ms_Instance = temObject.GetComponent<GetEventCarSuccessPopup>();
		GetEventCarSuccessPopup.ms_Instance.m_ResultHandle = resultHandle;
		
		return GetEventCarSuccessPopup.ms_Instance;
	}
	
	public static void ReleaseObject()
	{
		if ( ms_Instance == null) return;
		ms_Instance.DestroyObj( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	public void OnExit()
	{
		// Ok is reported before the object is destroyed.
		SendResult( PopupResult.eResultType.Ok, null );
		ReleaseObject();
	}	
}
