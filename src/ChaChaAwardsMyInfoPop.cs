/*
 * Popup showing the player's own award standing. Create replaces any open instance and spawns the
 * prefab under the object tagged Popup at z -50. It then passes rank, value and award type
 * straight to the prefab's ChaChaAwardsMyInfo child.
 */
using UnityEngine;

public class ChaChaAwardsMyInfoPop : PopupBase
{
	public ChaChaAwardsMyInfo		m_MyInfo;
	
	#region PopupStd	
	static private ChaChaAwardsMyInfoPop	ms_Instance = null;	
	static public ChaChaAwardsMyInfoPop		Create(int rankNum, int iValue, ChaChaAwards.eAwards awardsType)
	{
		ReleaseObject();		
		GameObject newObject = Instantiate(Resources.Load("UI/Prefabs/ChaChaAwardsMyInfoPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		
		// Without a Popup-tagged root, the object stays where instantiation left it, with its
		// default transform.
		if ( popupRoot != null )
		{
			newObject.transform.parent = popupRoot.transform;
			newObject.transform.localPosition = new Vector3( 0, 0, -50.0f );
			newObject.transform.localRotation = Quaternion.identity;
			newObject.transform.localScale = Vector3.one;
		}
		
		ms_Instance	= newObject.GetComponent<ChaChaAwardsMyInfoPop>() as ChaChaAwardsMyInfoPop;
		
		// m_MyInfo must be wired in the prefab, since Create uses it immediately after spawning.
		ms_Instance.m_MyInfo.initMyInfo(rankNum, iValue, awardsType);		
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
	
	/// <summary>
	/// Reports Done, then destroys itself.
	/// </summary>
	void	OnExit()
	{	
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
