/*
 * Sets up the mail page in the lobby. Start builds the popup result handle, then OnInitialize
 * spawns the scroll-list prefab under this page. It links the page's accept-all button to the
 * spawned list in both directions. OnActive sets the page title and hides the loading indicator,
 * which other code can toggle through SetVisibleLoading.
 */
using UnityEngine;

public class LobbyMailBoxAndInvite_MailBoxPage : MonoBehaviour 
{
	public GameObject mailBoxScrollList_Obj;
	public MailBoxScrollList mailBoxList;
	
	public UIButton allOkButton;

	public GameObject Loading;

	protected PopupStd.ResultHandle m_PopupResultHandle;
	protected void Start()
	{
		m_PopupResultHandle = new PopupStd.ResultHandle( ResultHandle );
		OnInitialize();
		OnActive();
	}

	void ResultHandle(PopupResult Result)
	{
	}


	//////////////////////
	// 튜토리얼
	//////////////////////
	private void OnTutorial()
	{
		Tutorial_Page_Mail.Create(m_PopupResultHandle);
	}

	//////////////////////////////
	/// Scroll List Create Code
	//////////////////////////////


	public void OnInitialize()
	{
		GameObject obj = Instantiate( mailBoxScrollList_Obj ) as GameObject;
		obj.transform.parent = this.transform;
		// Fixed local offset and unit scale place the list inside this page.
		obj.transform.localPosition = new Vector3(-282f,136f,-30f);
		obj.transform.localScale = Vector3.one;

		mailBoxList = obj.GetComponentInChildren<MailBoxScrollList>();
		mailBoxList.allOkButton = allOkButton;

		// Pointing the button message at the list sends accept-all clicks straight to the list,
		// not to this page.
		allOkButton.GetComponent<UIButtonMessage>().target = mailBoxList.gameObject;

	}
	public void OnActive()
	{
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Recive");
		// The loading indicator starts hidden each time the page becomes active.
		SetVisibleLoading( false );
	}


	
	///////////////////////////////
	/// 로딩 관련 콜백
	///////////////////////////////
	public void SetVisibleLoading( bool flag )
	{
		NGUITools.SetActive(Loading, flag );
		
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("SetVisibleLoading : " + flag.ToString());
		}
	}
}
