/*
 * Single-instance yes/no popup spawned under the Popup-tagged root. BuyOk reports Ok and OnExit
 * reports Cancel to the caller's result handler, and both then destroy the popup. It performs no
 * purchase itself; the caller acts on the result.
 */
using UnityEngine;

public class GotyaNoneBuyUser : PopupBase
{
	#region PopupStd
	static private GotyaNoneBuyUser ms_Instance = null;
	static public GotyaNoneBuyUser Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		GameObject popupObject = Instantiate(Resources.Load("UI/Prefabs/GotyaNoneBuyUser")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		// Without a Popup-tagged root, the prefab stays unparented with its default transform.
		if ( popupRoot != null )
		{
			popupObject.transform.parent = popupRoot.transform;
			popupObject.transform.localPosition = new Vector3( 0, 0, -5.0f );
			popupObject.transform.localRotation = Quaternion.identity;
			popupObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		ms_Instance = popupObject.GetComponent<GotyaNoneBuyUser>() as GotyaNoneBuyUser;
		ms_Instance.m_ResultHandle	= resultHandle;
		return ms_Instance;
	}
	static public void ReleaseObject()
	{
		if ( ms_Instance == null )
			return;
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	#endregion
	void		OnExit()
	{
		SendResult(PopupResult.eResultType.Cancel);
		ReleaseObject();
	}
	void BuyOk()
	{
		SendResult(PopupResult.eResultType.Ok);
		ReleaseObject();
	}
}
