using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The letter event in the race, driven from the start as a new guest.
public class LetterTests
{
	public LetterTests() { CarInfoManager.instance = null; NotifyPopupManager.instance = null; }

	static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	static void ToRace(GameRun run)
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

	// J42 in the race: with the letter event on, once the tutorial is done (skipped in the first race, read
	// back from the server's user info in the lobby), the next race drops letters on the road; one taken
	// fills its slot of the word on the letter display.
	[Fact]
	public void RaceDropsLettersShownOnTheLetterDisplay()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			ToRace(run);
			run.Send("Tutorial_InGame", "OnSkipButton");
			run.Frames(5);
			run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
			Assert.True(run.Until(() => Player.instance.isGameStart, 600), Errors());
			Assert.True(run.Player.TutorialDone);
			run.Send("PauseMenu", "OnPressedPauseButton", GameObject.Find("PauseMenu"));
			run.Send("ReturnMenu", "OnReturnMyCarRoom", GameObject.Find("ReturnMenu"));
			Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 600), Errors());
			run.Frames(90);
			Assert.True(CRSystem.eej.ࢡ);

			ToRace(run);
			Player player = Player.instance;
			Assert.True(run.Until(() => player.isGameStart, 600), Errors());
			Assert.True(CRSystem.instance.isPlayRaceEvent);
			Assert.True(run.Until(() => player.alphabetObtained.Values.Any(v => v) || player.resultReady, 20000), Errors());
			DropAlphabetShow show = GameObject.Find("DropAlphabetUI(Clone)").GetComponent<DropAlphabetShow>();
			int[] slots = Enumerable.Range(0, 5).Where(i => player.alphabetObtained[i]).ToArray();
			Assert.Single(slots);
			Assert.True(show.gatheringAlphabetUI[slots[0]].activeSelf);
			Assert.Equal(1, show.gatheringAlphabetUI.Count(g => g.activeSelf));
			Assert.Equal(0, CRSystem.instance.gatherCompleteCount);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
