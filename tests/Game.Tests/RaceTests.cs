using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Race jobs driven from the start as a new guest: the normal race, in-race items, pause and quit, the results.
public class RaceTests
{
	public RaceTests() { CarInfoManager.instance = null; }

	static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	// From the lobby's car house: the start button, then the in-game tutorial skipped; the countdown starts the race.
	static Player StartRace(GameRun run)
	{
		run.ToLobby();
		run.Frames(60);
		run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
		run.Frames(30);
		run.Send("LobbyMyCarHousePage(Clone)", "OnGameStart");
		run.Frames(10);
		if (GameObject.Find("DriveModeInfo(Clone)") != null)
			run.Send("DriveModeInfo(Clone)", "OnDriveMode");
		Assert.True(run.Until(() => Application.loadedLevelName == "Game", 1200), Errors());
		run.Frames(30);
		run.Send("Tutorial_InGame", "OnSkipButton");
		run.Frames(5);
		run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
		Assert.True(run.Until(() => Player.instance.isGameStart, 600), Errors());
		return Player.instance;
	}

	// J45: with no input the car drives, passes cars and takes items until the oil runs out; the score
	// reaches the finish report on the server and the mode result opens.
	[Fact]
	public void NormalRaceRunsUntilTheOilRunsOutAndReportsTheFinish()
	{
		using (var run = new GameRun())
		{
			Player player = StartRace(run);
			run.Frames(300);
			Assert.True(player.distance > 0 && player.m_Score > 0, "distance " + player.distance + " score " + player.m_Score);
			Assert.True(run.Until(() => player.resultReady, 20000), "race end: " + Errors());
			Assert.Equal(0f, player.oil);
			GameServer.Account account = run.server.Accounts.Values.Single();
			Assert.True(run.Until(() => account.LastFinish != null, 300), Errors());
			Assert.Equal(1, account.PlayCount);
			Assert.Equal(player.m_Score, (long)account.LastFinish["lo"]);
			Assert.Equal(player.m_TotalScore, (long)account.LastFinish["os"]);
			Assert.True(run.Until(() => GameObject.Find("ModeResult") != null, 300), Errors());
		}
	}

	// J50: at the race's end the mode result lists the race score (less the combo points), its OK the
	// total result with the gold held, whose car-house button returns to the lobby on the car-house tab.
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
			Assert.Equal(PlayerDataBase.instance.Gold.ToString(), total.m_HaveGold.text);
			run.Send("TotalResult", "OnReturnMyCarHouse", total.gameObject);
			Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 600), Errors());
			run.Frames(60);
			Assert.Equal(CRSystem.eLobbyTabPage.MyCarHousePage, ((LobbyMain)UnityEngine.Object.FindObjectOfType(typeof(LobbyMain))).currentMenu);
		}
	}
}
