/*
 * Shows a single-button popup and reboots the application when the button is pressed. Create first
 * destroys any popup already shown, so at most one exists. OnDone, the callback named to PopUp,
 * releases it before calling OSPlatform.
 */
using UnityEngine;


public class RebootApplicationPopup : PopupBase
{
	private static RebootApplicationPopup ms_Instance = null;

	public static RebootApplicationPopup Create()
	{
		ReleaseObject();

		if( ms_Instance == null ) {
			GameObject go = new GameObject( "RebootApplicationPopup" );
			ms_Instance = go.AddComponent< RebootApplicationPopup >();
			ms_Instance.OpenPopup();
		}

		return ms_Instance;
	}

	protected void OpenPopup() {
		PopUp.Create( PopUp.eStyle.Done, gameObject, "OnDone", string.Empty, "Reboot" );
	}

	protected void OnDone() {
		ReleaseObject();

		OSPlatform.instance.RebootApplication();
	}

	protected static void ReleaseObject() {
		if( ms_Instance == null ) {
			return;
		}

		ms_Instance.DestroyObj( ms_Instance.gameObject );
		ms_Instance = null;
	}

}
