using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Race jobs driven from the start as a new guest: the normal race, in-race items, pause and quit, the results.
public class RaceTests
{
	// From the lobby's car house: the start button and the normal mode, to the Game scene.
	internal static void ToRace(GameRun run)
	{
		run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
		run.Frames(30);
		run.Send("LobbyMyCarHousePage(Clone)", "OnGameStart");
		run.Frames(10);
		if (GameObject.Find("DriveModeInfo(Clone)") != null)
			run.Send("DriveModeInfo(Clone)", "OnDriveMode");
		Assert.True(run.Until(() => Application.loadedLevelName == "Game", 1200), Errors());
		run.Frames(30);
	}

	// From the start to the race, then the in-game tutorial skipped; the countdown starts the race.
	internal static Player StartRace(GameRun run, Action inLobby = null)
	{
		run.ToLobby();
		run.Frames(60);
		inLobby?.Invoke();
		ToRace(run);
		run.Send("Tutorial_InGame", "OnSkipButton");
		run.Frames(5);
		run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
		Assert.True(run.Until(() => Player.instance.isGameStart, 600), Errors());
		return Player.instance;
	}

	// Pause, then quit to the lobby from the return menu.
	internal static void QuitToLobby(GameRun run)
	{
		run.Send("PauseMenu", "OnPressedPauseButton", GameObject.Find("PauseMenu"));
		run.Send("ReturnMenu", "OnReturnMyCarRoom", GameObject.Find("ReturnMenu"));
		Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 600), Errors());
	}

	// The mode result's OK and the total result's car-house button return to the lobby, with no exception thrown
	// since the start.
	internal static void BackToLobby(GameRun run, Action atTotalResult = null)
	{
		run.Frames(60);
		run.Send("ModeResult", "OnOk");
		run.Frames(30);
		atTotalResult?.Invoke();
		Program.Command("send TotalResult OnReturnMyCarHouse TotalResult");
		Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 600), Errors());
		run.Frames(60);
		Assert.True(Engine.Exceptions.Count == 0, Errors());
	}

	// With no input the car drives among the traffic and takes items until the oil runs out; the
	// score and the gold taken reach the finish report on the server and the mode result opens.
	[Fact]
	public void NormalRaceRunsUntilTheOilRunsOutAndReportsTheFinish()
	{
		using (var run = new GameRun())
		{
			Player player = StartRace(run);
			long gold = run.Player.Gold;
			run.Frames(300);
			Assert.True(player.distance > 0 && player.m_Score > 0, "distance " + player.distance + " score " + player.m_Score);
			Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(Enemy)));
			Assert.True(run.Until(() => player.resultReady, 20000), "race end: " + Errors());
			Assert.Equal(0f, player.oil);
			GameServer.Account account = run.Player;
			Assert.True(run.Until(() => account.LastFinish != null, 300), Errors());
			Assert.Equal(1, account.PlayCount);
			Assert.Equal(player.m_Score, (long)account.LastFinish["lo"]);
			Assert.Equal(player.m_TotalScore, (long)account.LastFinish["os"]);
			Assert.True(player.m_Coin > 0);
			Assert.Equal(player.m_Coin, (long)account.LastFinish["yy"]);
			Assert.Equal(gold + player.m_Coin, account.Gold);
			Assert.True(run.Until(() => GameObject.Find("ModeResult") != null, 300), Errors());
		}
	}

	// At the race's end the mode result lists the race score (less the combo points), its OK the
	// total result with the gold after the race, the server's, whose shop button returns to the lobby on the shop tab.
	[Fact]
	public void ModeResultShowsTheScoreAndReturnsToTheLobby()
	{
		using (var run = new GameRun())
		{
			Player player = StartRace(run);
			Assert.True(run.Until(() => player.resultReady && GameObject.Find("ModeResult") != null, 20000), "race end: " + Errors());
			run.Frames(60);
			ScoreUnit[] units = GameObject.Find("ModeResult").GetComponentsInChildren<ScoreUnit>();
			Assert.Equal(3, units.Length);
			UILabel score = units[2].transform.Find("ScoreRightValue").GetComponent<UILabel>();
			Assert.Equal((player.m_Score - player.m_ComboScore).ToString(), score.text);
			run.Send("ModeResult", "OnOk");
			run.Frames(30);
			TotalResult total = GameObject.Find("TotalResult").GetComponent<TotalResult>();
			Assert.Equal(3, total.GetComponentsInChildren<ScoreUnit>().Length);
			Assert.Equal(run.Player.Gold.ToString(), total.m_HaveGold.text);
			Program.Command("send TotalResult OnReturnShop TotalResult");
			Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 600), Errors());
			run.Frames(60);
			Assert.Equal(CRSystem.eLobbyTabPage.ShopPage, ((LobbyMain)UnityEngine.Object.FindObjectOfType(typeof(LobbyMain))).currentMenu);
		}
	}

	static bool Enabled(string itemButton) { return GameObject.Find(itemButton + "/Button0").GetComponent<UIButton>().isEnabled; }

	// The item buttons work only with the item in stock (a nitro and a booster bought in the shop
	// before): each press uses one, on the server too; the camera button switches the camera; pause
	// stops the car and continue drives on; quitting returns to the lobby with no finish reported.
	[Fact]
	public void ItemsPauseCameraAndQuit()
	{
		using (var run = new GameRun())
		{
			Player player = StartRace(run, () =>
			{
				run.Send("LobbyTabButtonContents", "OnShopTab");
				run.Frames(60);
				foreach (string item in new[] { "OnNos", "OnTurbo" })
				{
					run.Send("LobbyShopPage(Clone)", item);
					run.Send("LobbyShopPage(Clone)", "OnBuyItem");
					run.Frames(60);
				}
			});
			GameServer.Account account = run.Player;
			Assert.Equal(1, account.Items[(int)CRSystem.eItemCode.Nos]);
			Assert.Equal(1, player.carBooster);
			run.Frames(2);
			Assert.True(Enabled("CenterItemButton") && Enabled("BoosterItemButton"), Errors());
			run.Send("CenterItemButton", "OnPressed", GameObject.Find("CenterItemButton/Button0"));
			run.Send("BoosterItemButton", "OnPressed", GameObject.Find("BoosterItemButton/Button0"));
			run.Frames(30);
			Assert.True(player.IsNitroState());
			Assert.Equal(0, player.carBooster);
			Assert.False(Enabled("CenterItemButton") || Enabled("BoosterItemButton"));
			Assert.Equal(0, account.Items[(int)CRSystem.eItemCode.Nos]);
			Assert.Equal(0, account.Items[(int)CRSystem.eItemCode.Turbo]);

			int camera = PlayerPrefs.GetInt("CameraType", 0);
			run.Send("ChangeCamera", "OnPressCamera");
			Assert.Equal(camera + 1, PlayerPrefs.GetInt("CameraType"));

			run.Send("PauseMenu", "OnPressedPauseButton", GameObject.Find("PauseMenu"));
			float distance = player.distance;
			run.Frames(30);
			Assert.Equal(distance, player.distance);
			run.Send("PauseMenu", "OnPressedContinuePlayButton", GameObject.Find("PauseMenu"));
			run.Frames(30);
			Assert.True(player.distance > distance);

			QuitToLobby(run);
			run.Frames(60);
			Assert.Equal(CRSystem.eLobbyTabPage.MyCarHousePage, ((LobbyMain)UnityEngine.Object.FindObjectOfType(typeof(LobbyMain))).currentMenu);
			Assert.Equal(0, account.PlayCount);
			Assert.False(player.isGameStart);
		}
	}
}
