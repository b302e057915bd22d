/// 각 플랫폼에 맞는 OSPlatform 에게 적당한 명령을 전달하기위한 인터페이스.
public interface IOSPlatformPluginSender
{
	/// <summary>
	/// Commands passed to the native OS layer for version, key, dialogs and web views.
	/// </summary>
	void StartUp();

	string GetAppVersion();
	byte[] GetSystemSecretKey();
	string CheckHack();

	void SystemAlertDialog(OSPlatformData.SystemAlertDialogData param);
	void CreateWebView(OSPlatformData.CreateWebViewData param);
	void DestroyWebView(OSPlatformData.DestroyWebViewData param);

}
