/*
 * Award-results popup kept as a single instance. It is spawned through SetPopup, and closing it
 * reports Done to the handler before destroying the object.
 */
using UnityEngine;

public class ChaChaAwardsResultPop : PopupBase
{
	#region PopupStd	
	static private ChaChaAwardsResultPop	ms_Instance = null;	
	static public ChaChaAwardsResultPop		Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		
		// The instance created with new only serves to call SetPopup. It is then replaced by the
		// component on the spawned prefab.
		ms_Instance = new ChaChaAwardsResultPop();
		
		GameObject popupObject = ms_Instance.SetPopup("UI/Prefabs/ChaChaAwardsResultPopup");
		
		ms_Instance	= popupObject.GetComponent<ChaChaAwardsResultPop>() as ChaChaAwardsResultPop;
		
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
