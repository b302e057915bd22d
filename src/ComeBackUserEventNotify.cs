/*
 * Notice popup for the returning-user event, kept as a single instance under the Popup-tagged
 * root. It only displays the car icons and closes with Done when OK is pressed.
 */
using UnityEngine;

public class ComeBackUserEventNotify : PopupBase
{
	public UISprite[]	spriteImg;
	
	/// <summary>
	/// The enum names drive the sprite names in Init, so they must stay in step with the atlas
	/// entries.
	/// </summary>
	public enum eGift
	{
		GTR = 0,
		hummer = 1,
		choper = 2,
		gold = 3,
		
		MaxCount,
	}
	
	#region PopupStd
	static private ComeBackUserEventNotify ms_Instance = null;
	
	static public ComeBackUserEventNotify Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject popupObject = Instantiate(Resources.Load("UI/Prefabs/ComeBackUserEventNotifyPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		
		if ( popupRoot != null )
		{
			popupObject.transform.parent = popupRoot.transform;
			popupObject.transform.localPosition = new Vector3( 0, 0, -5.0f );
			popupObject.transform.localRotation = Quaternion.identity;
			popupObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		ms_Instance = popupObject.GetComponent<ComeBackUserEventNotify>() as ComeBackUserEventNotify;
		ms_Instance.m_ResultHandle	= resultHandle;
		// Init runs right after the result handler is set, so the icons are filled as soon as the
		// popup is created.
		ms_Instance.Init();
		
		return ms_Instance;
	}
	
	private void Init()
	{
		// Only the first three entries, the cars, get icons: index 0 yields "GTR_A" and index 2
		// yields "choper_A". The atlas is fetched again for each sprite.
		for(int i=0; i<3; i++)
		{
			spriteImg[i].atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_CarIcon", "Atlas_CarIcon");
			spriteImg[i].spriteName = string.Format("{0}_A", (eGift)i);
		}
		
	}
	
	static public void ReleaseObject()
	{
		if ( ms_Instance == null )
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	#endregion
	
	private void OnOK()
	{
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
