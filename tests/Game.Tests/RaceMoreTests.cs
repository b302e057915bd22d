using System;
using System.Linq;
using UnityEngine;
using Xunit;

// More race jobs driven from the start as a new guest: the rival car, the letters dropped in a race, the boast after it.
public class RaceMoreTests
{
	public RaceMoreTests() { CarInfoManager.instance = null; }

	static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	// From the lobby's car house: the start button, then the in-game tutorial skipped; the countdown starts the race.
	static Player StartRace(GameRun run, Action inLobby = null)
	{
		run.ToLobby();
		run.Frames(60);
		inLobby?.Invoke();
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

	// J45 rival: the rival car joins the race from its first stage, made from the data's rival (Pony) at the
	// class its table gives for the first stage (C: top speed 170), races the player until one passes,
	// and the whole race runs to its end with no exception in the game's code.
	[Fact]
	public void RivalJoinsTheRaceWithNoException()
	{
		using (var run = new GameRun())
		{
			Player player = StartRace(run);
			Assert.True(run.Until(() => player.isRivalCreated, 20000), "rival: " + Errors());
			EnemyRival rival = (EnemyRival)UnityEngine.Object.FindObjectOfType(typeof(EnemyRival));
			Assert.Equal(170, rival.baseData.maxSpeed);
			Assert.True(run.Until(() => !player.isRivalCreated, 20000), "rival result: " + Errors());
			Assert.True(run.Until(() => player.resultReady, 20000), "race end: " + Errors());
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
