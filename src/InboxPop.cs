/*
 * Shows the inbox popup as one instance at a time. Create destroys any earlier popup, spawns the
 * prefab, stores its InboxPop component, hands over the result callback and starts the mail list.
 * OnQuitPop tears it down through ReleaseObject.
 */
using UnityEngine;
using SocialPlatformData;

public class InboxPop : PopupBase {

	protected static InboxPop ms_Instance = null;

	public MailBoxScrollList mailBoxScrollList;

	public static InboxPop Create( PopupStd.ResultHandle resultHandle )
	{
		ReleaseObject();
		// This instance is only used to call SetPopup. The next line replaces it with the
		// component on the spawned object, which is the one kept and returned.
		ms_Instance = new InboxPop( );
		GameObject obj = ms_Instance.SetPopup("UI/Prefabs/LobbyPage/InboxPop");
		ms_Instance = obj.GetComponent<InboxPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init();
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if( ms_Instance == null )
		{
			return;
		}
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		// Clearing the static reference lets a later Create or OnQuitPop skip destroying the
		// object a second time.
		ms_Instance = null;
	}
	
	void Init()
	{
		if( mailBoxScrollList != null )
		{
			mailBoxScrollList.Init();
		}
	}
	
	
	void OnQuitPop()
	{
		if(ms_Instance != null)
		{
			ReleaseObject();
		}
	}
	
}
