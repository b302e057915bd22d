/// <summary>
/// Declares commands for a service plugin: banners, exit popup, notices, web views, review,
/// security checks, Game Center login, scores and achievements, local push, game logs and
/// GrowMobile events. SecurityInit is the only one that returns a value.
/// </summary>
public interface IDraveLioervicePluginSender
{
	void StartUp();
	void InitDraveLioDK();
	void ShowBanner();
	void HideBanner();
	void ShowExitPopup();
	void ShowNotice();
	void Webview(int WebviewType);
	void Review();
	string SecurityInit(string token);
	void SendSecurityResult();
	void SystemInfo();
	void FaceBookInviteMessage();
	void ConnectGameCenter();
	void LogOutGameCenter();
	void SendScoreToGameCenter(string id, long score, string msg, string msg1);
	void SendAchievementToGameCenter(string id, int achievement, string msg);
	void SetLocalPush(int pushType, long time, string pushMsg);
	void ShowLoaderBoard();
	void ShowArchBoard();
	void SendGameLog(int logId, int logDetailId, long accountSeq, string str, string str1);
	void GrowMobile_Action(string placement, string quantity);
	void GrowMobile_Purchase(string currency, string amount);	
}
