using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Race modes picked in the car house's mode picker (DriveModeInfo): boss race, time attack, hurdle race.
public class RaceModeTests
{
	static string Errors(string filter) { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Where(e => e.Contains(filter)).Distinct().Take(3)); }

	// From the lobby's car house: the game start button, the mode picker's button, the Game scene;
	// a new guest's first race opens the in-game tutorial, which the guest skips.
	static void StartMode(GameRun run, string mode, bool timeAttackRanking = false)
	{
		run.ToLobby();
		run.Frames(60);
		if (timeAttackRanking)
			run.ToRankPage(2);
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

	// The metres the HUD shows (the Meter label's first number).
	static long Meter() { return long.Parse(GameObject.Find("Meter").GetComponent<UILabel>().text.Split(' ')[0]); }

	// With no input the car drives to the goal line; the time on the timer is the record
	// sent in TimeAttackFinish and shown on the result screen, the HUD's metres are added to the
	// server's total distance; the results return to the lobby.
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
			Assert.True(Meter() > 0);
			Assert.Equal(Meter(), account.TotalDistance);
			RaceTests.BackToLobby(run);
		}
	}

	// After the lobby's time-attack ranking tab has loaded the player's entry, the result
	// shows the grade and prize of the band holding the record time; the server credits the prize
	// with the gold taken, and the game holds the gold it answers.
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
			Assert.Equal(new GameServer.Account().Gold + (long)run.Player.LastFinish["gold"] + prize, run.Player.Gold);
			Assert.Equal(run.Player.Gold, PlayerDataBase.instance.Gold);
			Assert.True(Engine.Exceptions.Count == 0, GameRun.Errors());
		}
	}

	// In the boss fight the driver steers onto the weapons and the falling star and otherwise
	// follows the boss; the beaten boss, whose skill clock stops while it drifts off, gives
	// its unlock point and the star a parts reward, both sent in BossResult from the total result;
	// the race costs 2 tires.
	[Fact]
	public void BossBeatenGivesItsReward()
	{
		using (var run = new GameRun())
		{
			StartMode(run, "OnBossMode");
			Assert.True(run.Until(() => Player.instance.isBossBattle, 20000), "boss: " + Errors("Boss"));
			int frame = 0;
			var clock = typeof(EnemyBoss).GetField("nextSkillCoolTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			var beatenClocks = new HashSet<float>();
			Assert.True(run.Until(() =>
			{
				Player p = Player.instance;
				if (p.bossWinCount == 1 && BossEnemyManager.bossEnemy.gameObject.activeSelf)
					beatenClocks.Add((float)clock.GetValue(BossEnemyManager.bossEnemy));
				Item pickup = UnityEngine.Object.FindObjectsOfType(typeof(Item)).Cast<Item>().FirstOrDefault(i => i.gameObject.activeInHierarchy
					&& (i.itemType == Item.eItemType.Weapon || i.itemType == Item.eItemType.Star) && i.mTrans.localPosition.z > p.mTrans.localPosition.z);
				int lane = pickup != null ? Mathf.RoundToInt(pickup.mTrans.localPosition.x / Background.lineSpace) : BossEnemyManager.bossEnemy.currentLine;
				if (++frame % 5 == 0 && lane != p.targetLine)
					p.gameObject.SendMessage(lane < p.currentLine ? "OnMoveLeft" : "OnMoveRight");
				return p.resultReady && GameObject.Find("ModeResult") != null;
			}, 20000), "boss result: " + Errors("Boss"));
			Player player = Player.instance;
			Assert.Equal(1, player.bossWinCount);
			Assert.Single(beatenClocks);
			Assert.Equal(1, player.starCount);
			int boss = player.curBossIndex;
			run.Frames(60);
			run.Send("ModeResult", "OnOk");
			TotalResult total = (TotalResult)UnityEngine.Object.FindObjectOfType(typeof(TotalResult));
			Assert.True(run.Until(() => total.m_PartsRewardPop.rewardIcon.spriteName == "PTAddIcon_1", 300), "parts reward: " + Errors(""));
			Assert.True(total.m_PartsRewardPop.PartsRewardPanel.activeSelf);
			GameServer.Account account = run.Player;
			Assert.Equal(BossDataBase.instance.GetBossData(boss).prefs, account.BossPoints[boss + 1]);
			Assert.True(account.BossPoints[boss + 1] > 0);
			Assert.Equal(1, account.BossScore);
			Assert.Equal(3, account.Tires);
		}
	}

	// The hurdle group places each section of the hurdle table (distance 100, two loops) one
	// after another, then rewinds to section index 1: the first section's cones come twice only,
	// the later sections' hurdles keep coming; the race's finish is reported as a hurdle race, with
	// the HUD's metres, which the mode result lists first; the total result ranks the race against the drive
	// ranking (a rank passed shows the rank change first) and its buttons come back; the results return to the lobby.
	[Fact]
	public void HurdleSectionsLoopAndRewind()
	{
		using (var run = new GameRun())
		{
			StartMode(run, "OnHudleMode");
			Transform group = GameObject.Find("HurdleGroup").transform;
			var placed = new List<KeyValuePair<string, float>>();
			var active = new HashSet<string>();
			Assert.True(run.Until(() =>
			{
				foreach (Transform t in group.GetComponentsInChildren<Transform>(true).Where(t => t.parent == group))
					if (!t.gameObject.activeSelf)
						active.Remove(t.name);
					else if (active.Add(t.name))
						placed.Add(new KeyValuePair<string, float>(t.name.Split('_')[1], Player.instance.moveSeq));
				return Player.instance.resultReady;
			}, 30000), "hurdle race: " + Errors("Hurdle"));
			Assert.True(Player.instance.moveSeq > 1000);
			Assert.Equal(2, placed.Count(p => p.Key == "Cone"));
			Assert.All(placed.Where(p => p.Key == "Cone" || p.Key == "SmallWall"), p => Assert.True(p.Value < 200));
			Assert.Contains(placed, p => p.Key == "ParkingCar" && p.Value > 600);
			Assert.Contains(placed, p => p.Key == "DangerMark" && p.Value > 600);
			run.Frames(120);
			Assert.Equal("H", (string)run.Player.LastFinish["mg"]);
			Assert.Equal(Meter(), run.Player.TotalDistance);
			ScoreUnit[] units = GameObject.Find("ModeResult").GetComponentsInChildren<ScoreUnit>();
			Assert.Equal(3, units.Length);
			Assert.Equal(Meter().ToString(), units[0].transform.Find("ScoreRightValue").GetComponent<UILabel>().text);
			RaceTests.BackToLobby(run, () =>
			{
				run.Frames(600);
				run.Send("ChangeRankControl", "OnOk");
				run.Frames(600);
				Assert.True(GameObject.Find("TotalResult").GetComponent<TotalResult>().m_TotalScoreList.m_ButtonPanel.activeSelf, Errors(""));
			});
		}
	}
}
