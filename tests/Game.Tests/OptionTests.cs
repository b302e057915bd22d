using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Tutorial, options and offline mode, driven from the start as a new guest.
public class OptionTests
{
	const string Option = "OptionMain(Clone)";

	// The options' switches show the server's settings (boasts refused and the profile shown, set in earlier play);
	// the server-backed ones flip only after the server's success and are refused offline.
	[Fact]
	public void OptionsSwitchAndDeleteTheAccount()
	{
		using (var run = new GameRun())
		{
			// The lambda sets the server account before login, so the switches must show these
			// values as loaded.
			run.ToLobby(a => { a.BoastReject = true; a.Privacy = true; });
			run.Frames(60);
			GameServer.Account account = run.Player;
			run.Send("LobbyMain", "OnClickOption");
			run.Frames(5);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			OptionMain options = GameObject.Find(Option).GetComponent<OptionMain>();
			Assert.Equal("ON", options.tireLabel.text);
			Assert.Equal("OFF", options.faceBookLabel.text);
			// Read before the press: a flag of 0 turns the volume up to 1, any other value turns
			// it down to 0.
			int bgm = CRSystem.instance.bgmFlag;
			run.Send(Option, "OnSoundFlag");
			Assert.Equal(bgm == 0 ? 1f : 0f, AudioListener.volume);
			bool low = CRSystem.instance.IsQuality(PlayOption.eQuality.Low);
			run.Send(Option, "OnQualityFlag");
			Assert.Equal(!low, CRSystem.instance.IsQuality(PlayOption.eQuality.Low));

			// Read before the three flips; 60 frames give the server time to answer before the
			// checks.
			bool present = PlayerDataBase.instance.IsReceiveBoast, refuse = CRSystem.instance.RefuseBoastMessageFlag, privacy = account.Privacy;
			run.Send(Option, "OnTireFlag");
			run.Send(Option, "OnFacebookFlag");
			run.Send(Option, "OnPrivacy");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.Equal(!present, PlayerDataBase.instance.IsReceiveBoast);
			Assert.Equal(!present, account.CanPresent);
			Assert.Equal(!refuse, CRSystem.instance.RefuseBoastMessageFlag);
			Assert.Equal(!refuse, account.BoastReject);
			Assert.Equal(!privacy, account.Privacy);
			// Privacy is flipped back, so both directions reach the server.
			run.Send(Option, "OnPrivacy");
			run.Frames(60);
			Assert.Equal(privacy, account.Privacy);

			// Offline, the switch is refused and keeps its value. The popup is released so the
			// next GetCurrentPopUp check sees only the next popup.
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send(Option, "OnTireFlag");
			run.Frames(5);
			Assert.Equal("disconnectNetwork", PopUp.GetCurrentPopUp().key);
			Assert.Equal(!present, PlayerDataBase.instance.IsReceiveBoast);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PopUp.ReleaseObject();

			run.Send(Option, "OnService");
			// Engine records the last URL opened, so no browser is needed.
			Assert.Equal(Glocalization.instance.address.gamePolicy, Engine.LastOpenedURL);
			run.Send(Option, "OnCustomer");
			run.Send("CustomerOptionPopup(Clone)", "OnFAQ");
			// The FAQ opens as "webview:" followed by the enum's integer value.
			Assert.Equal("webview:" + (int)CRSystem.eWebViewType.FAQ, Engine.LastOpenedURL);
			run.Send("CustomerOptionPopup(Clone)", "OnExit");

			run.Send(Option, "OnLanguageOption");
			run.Frames(2);
			// Lang_2 goes with fr, stored as 2 under "GSPLanguageType".
			GameObject french = GameObject.Find("LanguageOption/Lang_2");
			Application.internetReachability = NetworkReachability.NotReachable;
			// The clicked language object is passed along with the message.
			run.Send("LanguageOption", "OnCheck", french);
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(5);
			Assert.Equal("OfflineCoutionPopup", PopUp.GetCurrentPopUp().key);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PopUp.ReleaseObject();
			run.Send("LanguageOption", "OnCheck", french);
			run.Send("popup(Clone)", "OnOkClick");
			// Changing the language reloads the title, so the guest login is repeated before the
			// account is deleted.
			Assert.True(run.Until(() => Application.loadedLevelName == "Title", 600), Errors());
			Assert.Equal(CRSystem.eLanguageType.fr, CRSystem.instance.langTyp);
			Assert.Equal(2, PlayerPrefs.GetInt("GSPLanguageType", -1));
			run.Frames(300);
			run.Send("Title", "OnClickGuestPlay");
			run.Frames(5);
			run.Send("Title", "OnSkipIntro");
			Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 6000), Errors());
			run.Frames(60);
			run.Send("LobbyMain", "OnClickOption");
			run.Frames(5);
			// Deleting the account takes two confirm popups; the server marks it withdrawn, then
			// the game returns to the title.
			run.Send(Option, "OnWithOut");
			run.Frames(5);
			Assert.Equal("WithOutNotice", PopUp.GetCurrentPopUp().key);
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(5);
			Assert.Equal("WithOutMsg", PopUp.GetCurrentPopUp().key);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => account.Withdrawn, 600), Errors());
			Assert.True(run.Until(() => Application.loadedLevelName == "Title", 600), Errors());
		}
	}

	// Log out: refused offline; confirmed, the game reboots to the title, which offers the login again.
	[Fact]
	public void LogOutRebootsToTheLogin()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			run.Send("LobbyMain", "OnClickOption");
			run.Frames(5);
			// Logging out offline is refused before the confirm popup.
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send(Option, "OnLogOut");
			Assert.Equal("disconnectNetwork", PopUp.GetCurrentPopUp().key);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PopUp.ReleaseObject();
			run.Send(Option, "OnLogOut");
			Assert.Equal("Social_ConfirmLogout", PopUp.GetCurrentPopUp().key);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => Application.loadedLevelName == "Title", 600), Errors());
			Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
			// The login shows only once the guest button is active again.
			Assert.True(run.Until(() => title.m_GuestPlayButton.gameObject.activeInHierarchy, 600), Errors());
		}
	}
}

public class OfflineTests
{
	// The phone's app closed and opened again: the engine starts over, the saved PlayerPrefs and the server stay.
	internal static void Relaunch(GameRun run)
	{
		// Resets the engine and all singletons, then points the server and asset addresses at the
		// test server before the title loads, so its first requests reach it.
		Engine.Reset();
		GameRun.DropSingletons();
		NotifyPopupManager.instance = null;
		string address = "http://127.0.0.1:" + run.server.Port;
		Glocalization.instance.server.m_HttpServerIP = address;
		Glocalization.instance.address.m_AssetCatalogueURL = address + "/cdn/catalogue";
		Glocalization.instance.address.m_AssetPatchURL = address + "/cdn/";
		Scenes.Register();
		Application.LoadLevel("Title");
	}

	// Offline, an item bought and a race started are kept encrypted and synced once reachable again,
	// the purchase in the lobby and the race start at the title; what needs the server is refused.
	[Fact]
	public void OfflineRecordsSyncInTheLobbyAndAtTheTitle()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			GameServer.Account account = run.Player;
			long gold = account.Gold, tires = account.Tires;
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("LobbyMain", "OnClickInbox");
			Assert.Equal("OfflineCoutionPopup", PopUp.GetCurrentPopUp().key);
			PopUp.ReleaseObject();

			run.Send("LobbyTabButtonContents", "OnShopTab");
			run.Frames(30);
			run.Send("LobbyShopPage(Clone)", "OnNos");
			run.Send("LobbyShopPage(Clone)", "OnBuyItem");
			run.Frames(30);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			// Offline, the purchase is applied locally only: one Nos and 800 gold less, while the
			// server's gold stays the same.
			Assert.Equal(1, CRSystem.UserItemData.itemInfo.GetItemCount(CRSystem.eItemCode.Nos));
			Assert.Equal(gold - 800, PlayerDataBase.instance.gold_f);
			Assert.Equal(1, PlayerPrefs.GetInt("OfflineSaveCount"));
			// The saved query must not hold "item" as plain text.
			Assert.DoesNotContain("item", PlayerPrefs.GetString("OfflineQueryData_0"));
			Assert.Equal(gold, account.Gold);

			// The queue is synced once the network is back and the lobby changes tab; the server
			// then shows the item and the gold.
			run.Send("LobbyTabButtonContents", "OnRankTab");
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.True(run.Until(() => account.Items.GetValueOrDefault((int)CRSystem.eItemCode.Nos) == 1, 900), Errors());
			Assert.Equal(gold - 800, account.Gold);
			run.Frames(30);
			Assert.Equal(0, PlayerPrefs.GetInt("OfflineSaveCount"));

			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
			run.Frames(30);
			run.Send("LobbyMyCarHousePage(Clone)", "OnGameStart");
			run.Frames(5);
			run.Send("DriveModeInfo(Clone)", "OnDriveMode");
			Assert.True(run.Until(() => Application.loadedLevelName == "Game", 900), Errors());
			// An offline race start uses one tire and queues one record.
			Assert.Equal(tires - 1, PlayerDataBase.instance.tireCount);
			Assert.Equal(1, PlayerPrefs.GetInt("OfflineSaveCount"));

			Relaunch(run);
			Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
			// After the relaunch, the sync may finish at the title before the guest button shows;
			// the login is pressed only if it is needed.
			Assert.True(run.Until(() => title.m_GuestPlayButton.gameObject.activeInHierarchy || account.Tires == tires - 1, 3000), Errors());
			if (title.m_GuestPlayButton.gameObject.activeInHierarchy) run.Send("Title", "OnClickGuestPlay");
			Assert.True(run.Until(() => account.Tires == tires - 1, 3000), Errors());
			// The queue is empty once the start has been synced.
			Assert.True(run.Until(() => PlayerPrefs.GetInt("OfflineSaveCount") == 0, 300));
		}
	}
}

public class TutorialTests
{
	// A new user's lobby: past the attendance popup, the tutorial's start popup with the server's reward.
	static GameServer.Account ToTutorial(GameRun run)
	{
		run.ToLobby();
		return ToTutorialPopup(run);
	}

	static GameServer.Account ToTutorialPopup(GameRun run)
	{
		// The attendance popup may come first; it is closed only when the tutorial reward is not
		// already up.
		Assert.True(run.Until(() => GameObject.Find("SevenDayAttendEventPop(Clone)") != null || Tutorial_Reward.ms_Instance != null, 600), Errors());
		if (Tutorial_Reward.ms_Instance == null) run.Send("SevenDayAttendEventPop(Clone)", "OnExit");
		Assert.True(run.Until(() => Tutorial_Reward.ms_Instance != null, 600), Errors());
		run.Frames(30);
		// The reward label shows the server's TutorialGold.
		Assert.Equal(GameServer.Server.TutorialGold.ToString(), Tutorial_Reward.ms_Instance.m_ItemCountLabels[0].text);
		run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
		run.Frames(30);
		return run.Player;
	}

	// Offline the tutorial's start meets the code's "disconnectNetwork"; on the next start, skipped, the server records it without the reward
	// and its popups close.
	[Fact]
	public void TutorialOfferedAndSkipped()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			Assert.True(run.Until(() => GameObject.Find("SevenDayAttendEventPop(Clone)") != null, 600), Errors());
			// Going offline before the attendance popup closes makes the tutorial's start fail
			// with "disconnectNetwork".
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("SevenDayAttendEventPop(Clone)", "OnExit");
			Assert.True(run.Until(() => PopUp.GetCurrentPopUp()?.key == "disconnectNetwork", 900), Errors());
			Assert.Null(Tutorial_Reward.ms_Instance);
			OfflineTests.Relaunch(run);
			Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
			Assert.True(run.Until(() => title.m_GuestPlayButton.gameObject.activeInHierarchy, 3000), Errors());
			run.Send("Title", "OnClickGuestPlay");
			run.Frames(5);
			run.Send("Title", "OnSkipIntro");
			Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 6000), Errors());

			GameServer.Account account = ToTutorialPopup(run);
			long gold = account.Gold;
			// Skipping sets SkipPop; its OK confirms the skip, and the server records the tutorial
			// as done with the gold unchanged.
			run.Send("Tutorial_Intro_Lobby(Clone)", "OnSkipButton");
			run.Frames(5);
			Assert.Equal(CRSystem.eTutorialState.SkipPop, CRSystem.instance.m_TutorialState);
			run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
			Assert.True(run.Until(() => account.TutorialDone, 300), Errors());
			run.Frames(5);
			Assert.Null(GameObject.Find("Tutorial_Reward(Clone)"));
			Assert.Null(GameObject.Find("Tutorial_Intro_Lobby(Clone)"));
			Assert.Equal(gold, account.Gold);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Page guides: the shop's guide shows its tips one at a time and its ready button leads to the car house.
	[Fact]
	public void PageGuideLeadsToTheCarHouse()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			run.Send("LobbyTabButtonContents", "OnShopTab");
			run.Frames(30);
			run.Send("LobbyShopPage(Clone)", "OnShopTutorial");
			Tutorial_Page_Shop guide = GameObject.Find("Tutorial_Page_Shop(Clone)").GetComponent<Tutorial_Page_Shop>();
			Assert.Equal(1, guide.m_TutorialToolTip.Count(t => t.activeSelf));
			for (int i = 0; i < 4; i++) run.Send("Tutorial_Page_Shop(Clone)", "OnNextObj");
			Assert.Equal(4, guide.m_TutorialToolTip.Count(t => t.activeSelf));
			run.Send("Tutorial_Page_Shop(Clone)", "OnReadyButton");
			run.Frames(10);
			Assert.Equal(CRSystem.eLobbyTabPage.MyCarHousePage, ((LobbyMain)UnityEngine.Object.FindObjectOfType(typeof(LobbyMain))).currentMenu);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// In game and end: from the intro, the car house's tutorial starts the race, whose tutorial runs its chapters to the end;
	// the race ends with the game-end tutorial on the mode result; back in the lobby the lobby tutorial follows the intro, and
	// its end gives the completion reward, on the server too.
	[Fact]
	public void TutorialRaceEndsWithTheCompletionReward()
	{
		using (var run = new GameRun())
		{
			ToTutorial(run);
			run.Send("Tutorial_Intro_Lobby(Clone)", "OnReadyButton");
			Assert.True(run.Until(() => GameObject.Find("Tutorial_Intro_MyCarHouse(Clone)") != null, 300), Errors());
			run.Send("Tutorial_Intro_MyCarHouse(Clone)", "OnGameStartButton");
			run.Frames(5);
			run.Send("DriveModeInfo(Clone)", "OnDriveMode");
			Assert.True(run.Until(() => Application.loadedLevelName == "Game", 900), Errors());
			Tutorial_InGame tutorial = (Tutorial_InGame)UnityEngine.Object.FindObjectOfType(typeof(Tutorial_InGame));
			Assert.True(run.Until(() => tutorial.m_Chapters[0].activeSelf, 900), Errors());
			run.Frames(240);
			// At most 8 presses, stopping once the tutorial hides itself, one frame apart.
			for (int i = 0; i < 8 && tutorial.gameObject.activeSelf; i++) { run.Send("Tutorial_InGame", "OnNextChapter"); run.Frames(1); }
			Assert.True(CRSystem.instance.isInGameTutorialDone, Errors());
			Assert.False(tutorial.gameObject.activeSelf);
			Player player = Player.instance;
			// A full race is allowed up to 20000 frames.
			Assert.True(run.Until(() => player.resultReady && GameObject.Find("ModeResult") != null, 20000), "race end: " + Errors());
			run.Frames(30);
			Assert.True(GameObject.Find("ModeResult").GetComponent<ModeResult>().m_GameEndTutorial.gameObject.activeInHierarchy);
			GameServer.Account account = run.Player;
			long gold = account.Gold;
			Assert.False(account.TutorialDone);

			run.Send("ModeResult", "OnOk");
			run.Frames(30);
			// The result screen is passed itself with the message.
			run.Send("TotalResult", "OnReturnRanking", GameObject.Find("TotalResult"));
			Assert.True(run.Until(() => GameObject.Find("Tutorial_Lobby(Clone)") != null, 1200), Errors());
			// Five guide presses bring the reward to Complete.
			for (int i = 0; i < 5; i++) run.Send("Tutorial_Lobby(Clone)", "OnNextGuide");
			Assert.Equal(Tutorial_Reward.eTutorialState.Complete, Tutorial_Reward.ms_Instance.m_TutorialState);
			run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
			Assert.True(run.Until(() => account.TutorialDone, 300), Errors());
			// Only the completion pays TutorialGold; a skipped tutorial leaves the gold as it was.
			Assert.Equal(gold + GameServer.Server.TutorialGold, account.Gold);
		}
	}
}
