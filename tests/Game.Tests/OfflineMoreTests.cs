using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Offline mode to a race's end, and the tutorial's end, driven from the start as a new guest.
public class OfflineMoreTests
{
	const string Page = "LobbyMyCarHousePage(Clone)";

	// Moves the car house's list (0 the shop, 1 the cars owned) right until it shows the named car.
	static void ShowCar(GameRun run, int list, string carName)
	{
		LobbyMyCarHouseMainPage page = GameObject.Find(Page).GetComponent<LobbyMyCarHouseMainPage>();
		for (int i = 0; i < 16 && page.m_TabSelectedCarData[list].carName != carName; i++)
		{
			run.Send(Page, "OnRightArrow");
			run.Frames(60);
		}
		Assert.Equal(carName, page.m_TabSelectedCarData[list].carName);
	}

	// A race run offline to its end saves its finish (after its start) encrypted; back in the lobby, still
	// offline, a driver's purchase is refused and the car and driver chosen are kept; once reachable the lobby syncs the start and the finish (its score into the best), then the choice.
	[Fact]
	public void OfflineRaceFinishAndChoicesSyncInTheLobby()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			GameServer.Account account = run.Player;
			long tires = account.Tires;
			run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
			run.Frames(30);
			run.Send(Page, "OnDontHaveCarList");
			run.Frames(30);
			ShowCar(run, 0, "Pony");
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => CarInfoManager.instance.GetCarDataByName("Pony").isHaveCar, 600), Errors());
			run.Frames(60);
			ShowCar(run, 1, "Pony");
			run.Send("LobbyTabButtonContents", "OnDriverTab");
			run.Frames(30);
			run.Send("ChoiceDriver_1", "OnClick");
			run.Frames(5);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => account.SelectedDriver == 1 && CRSystem.instance.selectedDriver == 1, 600), Errors());
			run.Frames(60);

			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
			run.Frames(30);
			run.Send(Page, "OnGameStart");
			run.Frames(5);
			run.Send("DriveModeInfo(Clone)", "OnDriveMode");
			Assert.True(run.Until(() => Application.loadedLevelName == "Game", 900), Errors());
			run.Frames(30);
			run.Send("Tutorial_InGame", "OnSkipButton");
			run.Frames(5);
			Assert.Equal("disconnectNetwork", PopUp.GetCurrentPopUp().key);
			PopUp.ReleaseObject();
			run.Frames(240);
			Tutorial_InGame tutorial = (Tutorial_InGame)UnityEngine.Object.FindObjectOfType(typeof(Tutorial_InGame));
			for (int i = 0; i < 8 && tutorial.gameObject.activeSelf; i++) { run.Send("Tutorial_InGame", "OnNextChapter"); run.Frames(1); }
			Player player = Player.instance;
			Assert.True(run.Until(() => player.resultReady && GameObject.Find("ModeResult") != null, 20000), "race end: " + Errors());
			Assert.Equal(2, PlayerPrefs.GetInt("OfflineSaveCount"));
			Assert.DoesNotContain("ogr", PlayerPrefs.GetString("OfflineQueryData_1"));
			Assert.Equal(0, account.PlayCount);

			run.Send("ModeResult", "OnOk");
			run.Frames(30);
			run.Send("TotalResult", "OnReturnMyCarHouse", GameObject.Find("TotalResult"));
			Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 600), Errors());
			run.Frames(60);
			ShowCar(run, 1, "AVEO");
			run.Send("LobbyTabButtonContents", "OnDriverTab");
			run.Frames(30);
			run.Send("ChoiceDriver_2", "OnClick");
			Assert.Equal("OfflineCoutionPopup", PopUp.GetCurrentPopUp().key);
			PopUp.ReleaseObject();
			run.Send("ChoiceDriver_0", "OnClick");
			run.Frames(30);
			Assert.Equal(0, PlayerPrefs.GetInt("GSPSelectDriver", -1));
			Assert.Equal(CarInfoManager.instance.GetCarDataByName("AVEO").index, PlayerPrefs.GetInt("GSPSelectCar", -1));
			Assert.Equal(1, account.SelectedDriver);
			Assert.Equal(CarInfoManager.instance.GetCarDataByName("Pony").carSeq, account.SelectedCarSeq);

			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.True(run.Until(() => PlayerPrefs.GetInt("OfflineSaveCount") == 0, 1800), Errors());
			Assert.Equal(0, account.SelectedDriver);
			Assert.Equal(1, account.PlayCount);
			Assert.Equal(tires - 1, account.Tires);
			Assert.Equal(player.m_Coin, (long)account.LastFinish["dd"]);
			Assert.Equal(player.m_Score, (long)account.LastFinish["pp"]);
			Assert.Equal(player.m_TotalScore, (long)account.LastFinish["hh"]);
			Assert.Equal(player.m_TotalScore, account.BestScore);
			Assert.Equal(CarInfoManager.instance.GetCarDataByName("AVEO").carSeq, account.SelectedCarSeq);
		}
	}
}
