/*
 * Fills four debug labels with the app version, build date and server addresses, but only after
 * repeated admin-mode clicks; once they are filled, further clicks are ignored.
 */
using UnityEngine;

public class AdminModule : MonoBehaviour
{
	public UILabel bundleVersionLabel;
	public UILabel cdnServerLabel;
	public UILabel connectServerLabel;
	public UILabel sdkServerLabel;
	
	private bool isInit = false;	
	private int count = 0;
	
	void InitAdminModule()
	{
		bundleVersionLabel.text = "Bundle Version : " + OSPlatform.instance.GetAppVersion() + "(" + AssetBundleManager.instance.buildDate + ")";
		cdnServerLabel.text = "CDN Server : " + AssetBundleManager.instance.CDNServer.ToString();
		connectServerLabel.text = "Connect Server : " + AssetBundleManager.instance.connectServer;
		sdkServerLabel.text = "SDK Server : " + AssetBundleManager.instance.sdkServer;
		
		isInit = true;
	}
	
	void OnClickAdminMode()
	{
		if (isInit) {
			return ;
		}
		
		// The post-increment compares the old count, so old values 0 through 8 fail and the tenth
		// click (count 9 > 8) runs InitAdminModule.
		if (count++ > 8) {
			InitAdminModule();
		}
	}
}
