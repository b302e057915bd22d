using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Event and achievement jobs, driven from the start as a new guest.
public class EventTests
{
	static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	// The first login counts day 1: the seven-day popup lists the server's rewards, stamps day 1 and shows its reward, sent to the mailbox.
	[Fact]
	public void SevenDayAttendanceStampsTheFirstDay()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			Assert.True(run.Until(() => GameObject.Find("SevenDayAttendRewardPop(Clone)") != null, 600), Errors());
			GameServer.Account account = run.server.Accounts[HTTP.instance.accountSeq];
			var pop = Find<SevenDayAttendEventPop>("SevenDayAttendEventPop(Clone)");
			Assert.Equal(new[] { "x500", "x2", "x1000", "x2", "x1500", "x5", "x5" }, pop.m_AttendUnit.Select(u => u.m_ItemNumberLabel.text));
			Assert.Equal(new[] { true, false, false, false, false, false, false }, pop.m_AttendUnit.Select(u => u.m_Stamp.activeSelf));
			Assert.Equal("itemcodeName1", pop.m_AttendUnit[3].m_ItemNameLabel.text);
			Assert.Equal(1, SevenDayAttendDataBase.instance.m_AttendDay);
			Assert.Equal("AttendGainExplain_MailBox", Find<SevenDayAttendRewardPop>("SevenDayAttendRewardPop(Clone)").m_GainExplain.text);
			Assert.Equal(1, account.AttendDay);
			Assert.Contains(account.Gifts, g => g.Type == "003" && g.Qty == 500);
			run.Send("SevenDayAttendRewardPop(Clone)", "OnExit");
			run.Send("SevenDayAttendEventPop(Clone)", "OnExit");
			run.Frames(5);
			Assert.Null(GameObject.Find("SevenDayAttendEventPop(Clone)"));

			// Reopened from the ranking page's attendance button: day 1 stays stamped, with no stamp animation nor reward popup.
			run.Send("LobbyTabButtonContents", "OnRankTab");
			run.Frames(60);
			run.Send("LobbyRank_FriendRankPage(Clone)", "OnAttendEvent");
			run.Frames(90);
			pop = Find<SevenDayAttendEventPop>("SevenDayAttendEventPop(Clone)");
			Assert.Equal(new[] { true, false, false, false, false, false, false }, pop.m_AttendUnit.Select(u => u.m_Stamp.activeSelf));
			Assert.Null(GameObject.Find("SevenDayAttendRewardPop(Clone)"));
			Assert.Single(account.Gifts, g => g.Type == "003" && g.Qty == 500);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Opens the lobby with the seven-day popup closed.
	static void Lobby(GameRun run)
	{
		run.ToLobby();
		Assert.True(run.Until(() => GameObject.Find("SevenDayAttendRewardPop(Clone)") != null, 600), Errors());
		run.Send("SevenDayAttendEventPop(Clone)", "OnExit");
		run.Frames(30);
	}

	static AchievementScrollUnit Mission(int seq)
	{
		return GameObject.Find("AchievementPopup(Clone)").GetComponentsInChildren<AchievementScrollUnit>().FirstOrDefault(u => u.SID == seq);
	}

	// The daily missions done are claimed one and then all, their rewards counted; the expired timed mission's retry
	// asks for RetryGoodQty trophies: short of them, "ShortTrophy"; with them, the mission runs again and the trophies are paid.
	[Fact]
	public void AchievementsClaimOneClaimAllAndRetry()
	{
		using (var run = new GameRun())
		{
			Lobby(run);
			GameServer.Account account = run.server.Accounts[HTTP.instance.accountSeq];
			run.Send("LobbyMain", "OnAchievementPopup");
			Assert.True(run.Until(() => Mission(4) != null, 300), Errors());
			Assert.True(Mission(4).RewardGO.activeSelf);
			Assert.False(Mission(3).RewardGO.activeSelf);

			run.Send("AchievementPopup(Clone)", "OnSelectEvent");
			Assert.True(run.Until(() => Mission(7) != null, 300), Errors());
			Assert.True(Mission(7).FailGO.activeSelf);
			Mission(7).gameObject.SendMessage("OnRetry");
			run.Frames(5);
			Assert.Equal("ShortTrophy", PopUp.GetCurrentPopUp().key);
			run.Send("popup(Clone)", "OnCancelClick");
			run.Frames(5);

			long trophy = PlayerDataBase.instance.Trophy, gold = PlayerDataBase.instance.Gold;
			run.Send("AchievementPopup(Clone)", "OnSelectDaily");
			run.Frames(30);
			Mission(4).gameObject.SendMessage("OnGetReward");
			Assert.True(run.Until(() => AchievementManager.GetAchievementData(4).isReward, 300), Errors());
			Assert.Equal(trophy + 20, PlayerDataBase.instance.Trophy);
			Assert.Equal(trophy + 20, account.Trophy);
			run.Frames(30);
			run.Send("AchievementPopup(Clone)", "OnAcceptAll");
			Assert.True(run.Until(() => AchievementManager.GetAchievementData(6).isReward, 300), Errors());
			Assert.True(AchievementManager.GetAchievementData(5).isReward);
			Assert.False(AchievementManager.GetAchievementData(3).isReward);
			Assert.Equal(gold + 500, PlayerDataBase.instance.Gold);
			Assert.Equal(gold + 500, account.Gold);
			Assert.Equal(new[] { 4, 5, 6 }, account.ClaimedAchievements.OrderBy(x => x));
			run.Frames(30);

			run.Send("AchievementPopup(Clone)", "OnSelectEvent");
			run.Frames(30);
			Mission(7).gameObject.SendMessage("OnRetry");
			run.Frames(5);
			Assert.Equal("mission_RetryMessage", PopUp.GetCurrentPopUp().key);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => PlayerDataBase.instance.Trophy == trophy + 20 - GameServer.Server.AchievementRetryTrophy, 300), Errors());
			Assert.Equal(trophy + 20 - GameServer.Server.AchievementRetryTrophy, account.Trophy);
			Assert.Contains(7, account.RetriedAchievements);
			run.Frames(30);
			Assert.False(Mission(7).FailGO.activeSelf);
			Assert.True(Mission(7).UnExceptedMissionGO.activeSelf);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	static long Wealth(GameServer.Account a) { return a.Gold + a.Tires + a.Trophy + a.Items.Values.Sum(); }

	// The slot a wheel's code stopped on: its label shows the count the server gave.
	static string StoppedSlot<T>(T wheel, UILabel[] labels)
	{
		var unit = typeof(T).GetField("m_CurUnit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		return labels[(int)unit.GetValue(wheel)].text;
	}

	// Opens the friend ranking page with the wheels switched on in the server's event control.
	static GameServer.Account RankPage(GameRun run)
	{
		run.server.Features["Lottery"] = true;
		run.server.Features["LotteryPointEvent"] = true;
		Lobby(run);
		run.Send("LobbyTabButtonContents", "OnRankTab");
		run.Frames(60);
		return run.server.Accounts[HTTP.instance.accountSeq];
	}

	// The free daily turn and each Christmas turn stop on the slot the server chose (its count is the one given);
	// a turn costs a sock, and with none left, "SocksEmptyDesc" and no request.
	[Fact]
	public void WheelsStopOnTheServersSlot()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = RankPage(run);
			var page = Find<LobbyRank_FriendRankPage>("LobbyRank_FriendRankPage(Clone)");
			Assert.True(page.m_DailyWheelButton.activeSelf && page.m_XmasWheelButton.activeSelf);
			long wealth = Wealth(account);
			run.Send("LobbyRank_FriendRankPage(Clone)", "OnDailyWheelPop");
			run.Frames(30);
			var wheel = Find<DailyWheelEventPopup>("DailyWheelEventPopup(Clone)");
			Assert.True(wheel.m_IsFreeWheel);
			run.Send("DailyWheelEventPopup(Clone)", "OnStopBtn");
			Assert.True(run.Until(() => wheel.m_Buttons[2].activeSelf, 900), Errors());
			Assert.Equal(wheel.m_SelectGiftCountLabel.text, StoppedSlot(wheel, wheel.m_WheelGiftLabel));
			Assert.Equal(wealth + long.Parse(wheel.m_SelectGiftCountLabel.text), Wealth(account));
			Assert.Equal(1, account.RouletteCount);
			run.Send("DailyWheelEventPopup(Clone)", "OnExit");
			run.Frames(5);

			run.Send("LobbyRank_FriendRankPage(Clone)", "OnXmasWheelPop");
			run.Frames(30);
			var xmas = Find<XmasDailyWheelEventPopup>("XmasDailyWheelEventPopup(Clone)");
			int socks = account.XmasPoint;
			Assert.Equal(socks.ToString(), xmas.m_WheelInfoData[1].text);
			for (int turn = 1; turn <= socks; turn++)
			{
				wealth = Wealth(account);
				run.Send("XmasDailyWheelEventPopup(Clone)", "OnStopBtn");
				Assert.True(run.Until(() => !CRSystem.instance.isRouletteBusy, 900), Errors());
				Assert.Equal(xmas.m_SelectGiftCountLabel.text, StoppedSlot(xmas, xmas.m_WheelGiftLabel));
				Assert.Equal(wealth + long.Parse(xmas.m_SelectGiftCountLabel.text), Wealth(account));
				Assert.Equal((socks - turn).ToString(), xmas.m_WheelInfoData[1].text);
				run.Send("XmasDailyWheelEventPopup(Clone)", "OnRestartBtn");
				run.Frames(5);
			}
			Assert.Equal(0, account.XmasPoint);
			wealth = Wealth(account);
			run.Send("XmasDailyWheelEventPopup(Clone)", "OnStopBtn");
			run.Frames(30);
			Assert.Equal("SocksEmptyDesc", PopUp.GetCurrentPopUp().key);
			Assert.Equal(wealth, Wealth(account));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The letter event's state read at login shows on the ranking page's button and in the letter popup: the reward of each completion step.
	[Fact]
	public void LetterCollectionShowsTheServersSteps()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = RankPage(run);
			Assert.True(Find<LobbyRank_FriendRankPage>("LobbyRank_FriendRankPage(Clone)").m_GatheringAlphabetButton.activeSelf);
			run.Send("LobbyRank_FriendRankPage(Clone)", "OnGatheringAlphabet");
			run.Frames(10);
			var pop = Find<GatheringAlphabetEventPopup>("GatheringAlphabetEventPopup(Clone)");
			Assert.Equal(Enumerable.Range(1, 5).Select(s => (s * GameServer.Server.LetterAlbumGold).ToString()), pop.m_RewardLabel.Select(l => l.text));
			Assert.All(pop.m_RewardItemLabel, l => Assert.Equal("RecvType_003", l.text));
			Assert.Equal(account.LetterAlbums.ToString(), pop.m_CompleteLabel.text);
			Assert.DoesNotContain(pop.m_AlphabetSprite, s => s.gameObject.activeSelf);
			run.Send("GatheringAlphabetEventPopup(Clone)", "OnExit");
			run.Frames(5);
			Assert.Null(GameObject.Find("GatheringAlphabetEventPopup(Clone)"));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The tire-sending event: the popup shows the days of tires sent and checks a tier box for each tier reached (none for a new player).
	[Fact]
	public void TireSendingEventShowsTheTiersReached()
	{
		using (var run = new GameRun())
		{
			RankPage(run);
			run.Send("LobbyRank_FriendRankPage(Clone)", "OnSendTireEventScore");
			run.Frames(10);
			var pop = Find<SendTireEvent>("SendTireEventPop(Clone)");
			Assert.Equal("0", pop.scoreLabel.text);
			Assert.DoesNotContain(pop.sendTireCheckBox, b => b.isChecked);
			run.Send("SendTireEventPop(Clone)", "OnExit");
			run.Frames(5);
			Assert.Null(GameObject.Find("SendTireEventPop(Clone)"));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
