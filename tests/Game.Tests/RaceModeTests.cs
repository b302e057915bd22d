using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Race modes picked in the car house's mode picker (DriveModeInfo): boss race, time attack, hurdle race.
public class RaceModeTests
{
	public RaceModeTests() { CarInfoManager.instance = null; }

	static string Errors(string filter) { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Where(e => e.Contains(filter)).Distinct().Take(3)); }

	// From the lobby's car house: the game start button, the mode picker's button, the Game scene;
	// a new guest's first race opens the in-game tutorial, which the guest skips.
	static void StartMode(GameRun run, string mode, bool timeAttackRanking = false)
	{
		run.ToLobby();
		run.Frames(60);
		if (timeAttackRanking)
		{
			run.Send("LobbyTabButtonContents", "OnRankTab");
			run.Frames(60);
			run.Send("LobbyRankPage(Clone)", "SetActiveTab", 2);
			run.Frames(120);
		}
		run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
		run.Frames(30);
		run.Send("LobbyMyCarHousePage(Clone)", "OnGameStart");
		run.Frames(5);
		run.Send("DriveModeInfo(Clone)", mode);
		Assert.True(run.Until(() => Application.loadedLevelName == "Game", 600), "game scene: " + Errors(""));
		run.Frames(30);
		run.Send("Tutorial_InGame", "OnSkipButton");
		run.Frames(5);
		run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
	}

	static ResultManager Result() { return (ResultManager)UnityEngine.Object.FindObjectOfType(typeof(ResultManager)); }

	// J47: with no input the car drives to the goal line; the time on the timer is the record
	// sent in TimeAttackFinish and shown on the result screen.
	[Fact]
	public void TimeAttackRunsToTheGoal()
	{
		using (var run = new GameRun())
		{
			StartMode(run, "OnTimeAttackMode");
			Assert.True(run.Until(() => Result().m_IsStartResult, 20000), "result: " + Errors("TimeAttack"));
			GameServer.Account account = run.Player;
			int record = Player.instance.m_TotalScore;
			Assert.True(record > 0);
			Assert.Equal("T", (string)account.LastFinish["gameMode"]);
			Assert.Equal(record, (int)account.LastFinish["score"]);
			Assert.Equal(record, account.TimeAttackScore);
			TimeAttackScore score = ((ModeResult)UnityEngine.Object.FindObjectOfType(typeof(ModeResult))).m_TimeAttackScore;
			Assert.Equal(TimeAttackRankingDataBase.instance.GetTimeToString(record), score.currentTime.text);
		}
	}

	// J47: after the lobby's time-attack ranking tab has loaded the player's entry, the result
	// shows the grade and prize of the band holding the record time.
	[Fact]
	public void TimeAttackGradeFromRecord()
	{
		using (var run = new GameRun())
		{
			StartMode(run, "OnTimeAttackMode", true);
			Assert.True(run.Until(() => Result().m_IsStartResult, 20000), "result: " + Errors("TimeAttack"));
			run.Frames(10);
			int record = (int)run.Player.TimeAttackScore;
			Assert.Equal(record, Player.instance.timeAttackRecord);
			int prize;
			string grade = TimeAttackRankDataBase.instance.GetGradeToTime(record, out prize);
			Assert.Equal(record < 6000 ? "A" : record < 9000 ? "B" : "C", grade);
			TimeAttackScore score = ((ModeResult)UnityEngine.Object.FindObjectOfType(typeof(ModeResult))).m_TimeAttackScore;
			Assert.Equal(prize.ToString(), score.prizeLabel.text);
			Assert.True(score.gradeObjs["FCBAS".IndexOf(grade)].activeSelf);
		}
	}
}
