using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static CRSystem;
using static GameRun;

// Rankings, mailbox, invitations and friends, driven from the start as a new player
// signed in through the social platform, whose friends are ChaConfiguration's edit-mode ids.
public class SocialTests : IDisposable
{
	// Each test starts and ends as a fresh start of the game would: the social data cleared as the game's own reboot clears
	// it, no notify popup left waiting from an earlier run.
	public SocialTests() { Fresh(); }

	public void Dispose() { Fresh(); }

	static void Fresh() { SocialPlatformDataBase.instance.Reset(); NotifyPopupManager.instance.ReleaseStage(); }

	// From the title through the social login to the lobby; the new account's record is set up as soon as the server has made it.
	static GameServer.Account ToLobby(GameRun run, Action<GameServer.Account> setUp = null)
	{
		Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
		Assert.True(run.Until(() => title.m_SocialPlayButton.gameObject.activeInHierarchy), "login buttons");
		run.Send("Title", "OnClickSocialPlay");
		run.Frames(5);
		run.Send("Title", "OnSkipIntro");
		Assert.True(run.Until(() => run.server.FindAccount("editmode_user_0") != null), Errors());
		setUp?.Invoke(run.server.FindAccount("editmode_user_0"));
		Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 6000), Errors());
		run.Frames(5);
		run.Send("LobbyTabButtonContents", "OnRankTab");
		Assert.True(run.Until(() => CRSystem.instance.GetCurrentRankDataList().Count > 0, 600), "the lobby's friend ranking");
		run.Frames(60);
		return run.server.FindAccount("editmode_user_0");
	}

	static FriendRankScrollUnit Row(string nickname)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(FriendRankScrollUnit)).Cast<FriendRankScrollUnit>()
			.Single(u => u.gameObject.activeInHierarchy && u.rankData?.nickname == nickname);
	}

	static void Send(Component target, string method)
	{
		target.gameObject.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
	}

	static void Ok(GameRun run, string key)
	{
		Assert.Equal(key, PopUp.GetCurrentPopUp()?.key);
		run.Send("popup(Clone)", "OnOkClick");
		run.Frames(60);
	}

	// The friend ranking lists the player and the friends; a tire goes to a friend once; receiving is switched off and on;
	// offline, the send gives the disconnect popup.
	[Fact]
	public void FriendRankingAndTireGifts()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = ToLobby(run, a => a.BestScore = 9000);
			var ranks = CRSystem.instance.GetCurrentRankDataList();
			Assert.Equal(new[] { "editmode_user_0", "editmode_user_1", "editmode_user_2", "editmode_user_3" }, ranks.Where(r => !r.isDummy).Select(r => r.userId).OrderBy(x => x));
			Assert.Equal(1, ranks.Single(r => r.isMe).rank);
			GameServer.Account em2 = run.server.FindAccount("editmode_user_2");

			FriendRankScrollUnit friend = Row("EM_2");
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send(friend.name, "OnCanPresent");
			run.Frames(5);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Ok(run, "disconnectNetwork");
			Assert.Empty(em2.Gifts);

			run.Send(friend.name, "OnCanPresent");
			run.Frames(5);
			Ok(run, "SendTire");
			Assert.True(friend.rankData.sentPresent);
			Assert.False(friend.tireGiftButton.isEnabled);
			Assert.Equal(me.Seq, em2.Gifts.Single().Sender);
			PopUp.ReleaseObject();
			run.Send(friend.name, "OnCanPresent");
			run.Frames(30);
			Assert.True(PopUp.GetCurrentPopUp() == null);
			Assert.Single(em2.Gifts);

			FriendRankScrollUnit mine = Row(SocialPlatformDataBase.instance.userData.nickName);
			Assert.True(mine.canPresent);
			run.Send(mine.name, "OnCanPresent");
			run.Frames(5);
			Ok(run, "Refusal");
			Assert.False(PlayerDataBase.instance.bCanPresetn);
			Assert.False(me.CanPresent);
			run.Send(mine.name, "OnCanPresent");
			run.Frames(5);
			Ok(run, "RecvTire");
			Assert.True(PlayerDataBase.instance.bCanPresetn);
			Assert.True(me.CanPresent);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	static MailBoxScrollList Inbox() { return (MailBoxScrollList)UnityEngine.Object.FindObjectOfType(typeof(MailBoxScrollList)); }

	static MailBoxScrollUnit Mail(string type)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(MailBoxScrollUnit)).Cast<MailBoxScrollUnit>()
			.First(u => u.gameObject.activeInHierarchy && u.data.presentType == type);
	}

	// The mailbox lists the gifts, a row showing its gift and amount; a tire, gold and an item are received one by one (held as the server's new totals), then
	// the rest all at once; a tire with the tire stock full gives "OverSendTire".
	[Fact]
	public void MailboxReceivesGifts()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = ToLobby(run);
			void Give(string type, long qty, int itemNo = 0) { me.Gifts.Add(new GameServer.Gift { Seq = me.NextGiftSeq++, Type = type, Qty = qty, ItemNo = itemNo }); }
			me.Gifts.Clear();
			Give("001", 1);
			Give("003", 500);
			Give("004", 2, (int)eItemCode.Nos);
			Give("003", 300);
			Give("001", 2);
			long tires = me.Tires, gold = me.Gold;
			run.Send("LobbyMain", "OnClickInbox");
			run.Frames(60);
			Assert.Equal(5, Inbox().mailBoxCount);
			Assert.Equal("RecvType_003 " + Mail("003").data.presentQty, Mail("003").sysFontCommontLabel.Text);

			Send(Mail("001"), "OnGetGift");
			run.Frames(60);
			Ok(run, "RecvComplete_001");
			Assert.Equal(tires + 1, me.Tires);
			Assert.Equal(me.Tires, PlayerDataBase.instance.Tire);
			Assert.Equal("x " + me.Tires, ((TireBoard)UnityEngine.Object.FindObjectOfType(typeof(TireBoard))).overTireCount.text);
			Send(Mail("003"), "OnGetGift");
			run.Frames(60);
			Ok(run, "RecvComplete_003");
			Assert.Equal(gold + 500, me.Gold);
			Assert.Equal(me.Gold, PlayerDataBase.instance.Gold);
			Send(Mail("004"), "OnGetGift");
			run.Frames(60);
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(30);
			Assert.Equal(2, me.Items[(int)eItemCode.Nos]);
			Assert.Equal(2, UserItemData.itemInfo.GetItemCount(eItemCode.Nos));
			Assert.Equal(2, Inbox().mailBoxCount);

			me.Tires = GameServer.Server.MaxTireStock;
			Send(Mail("001"), "OnGetGift");
			run.Frames(60);
			Ok(run, "OverSendTire");
			Assert.Equal(2, me.Gifts.Count);
			me.Tires = tires;

			Send(Inbox(), "OnAllRecvGift");
			run.Frames(120);
			Ok(run, "RecvAllGiftComplete");
			Assert.Empty(me.Gifts);
			Assert.Equal(gold + 800, PlayerDataBase.instance.Gold);
			Assert.Equal(tires + 2, PlayerDataBase.instance.Tire);
			Assert.Equal(0, Inbox().mailBoxCount);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	static IngameScrollUnit[] Rows<T>() where T : Component
	{
		return ((T)UnityEngine.Object.FindObjectOfType(typeof(T))).GetComponentsInChildren<IngameScrollUnit>().Where(u => u.gameObject.activeInHierarchy).ToArray();
	}

	// The in-game friend page lists the recommended players (the friends met in the ranking); a request reaches the
	// player's record and leaves the list; with the network lost, the list gives the disconnect popup.
	// The invite tab's invitation goes to the friends the sign-in knows, as its picker answers; the server records them
	// and keeps the tires shown.
	[Fact]
	public void IngameFriendRequest()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = ToLobby(run);
			run.Send("LobbyTabButtonContents", "OnMailBoxAndInviteTab");
			run.Frames(60);
			Assert.Equal(CRSystem.eLobbyTabPage.InvitePage, ((LobbyMain)UnityEngine.Object.FindObjectOfType(typeof(LobbyMain))).currentMenu);
			Assert.Empty(Rows<IngameFriendScrollList>());
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("LobbyInvite_IngamePage(Clone)", "OnInviteList");
			run.Frames(30);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Ok(run, "disconnectNetwork");
			Assert.Empty(Rows<IngameInviteScrollList>());

			run.Send("LobbyInvite_IngamePage(Clone)", "OnFriendList");
			run.Send("LobbyInvite_IngamePage(Clone)", "OnInviteList");
			run.Frames(60);
			var friends = new[] { "editmode_user_1", "editmode_user_2", "editmode_user_3" }.Select(run.server.FindAccount).ToArray();
			Assert.Equal(friends.Select(f => f.Seq), Rows<IngameInviteScrollList>().Select(u => u.accountSeq).OrderBy(x => x));
			Send(Rows<IngameInviteScrollList>()[0], "OnRequestFriend");
			run.Frames(60);
			Assert.Equal(new[] { me.Seq }, friends[0].FriendRequests);
			Assert.Equal(friends.Skip(1).Select(f => f.Seq), Rows<IngameInviteScrollList>().Select(u => u.accountSeq).OrderBy(x => x));

			run.Send("LobbyInvitePage(Clone)", "OnCreateFacebookPage");
			run.Frames(30);
			run.Send("LobbyInvite_FacebookPage(Clone)", "OnInviteFacebook");
			run.Frames(60);
			Assert.Equal(friends.Select(f => f.Cn), me.Invited.OrderBy(x => x));
			Assert.Equal(friends.Length.ToString(), PopUp.GetCurrentPopUp()?.key);
			Assert.Equal(me.Tires, PlayerDataBase.instance.Tire);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// After a race: the server keeps its score, so the friend ranking puts the player first with it; the weekly
	// reward table shows the server's rank rewards and marks the bracket of friends overtaken (first of seven, six overtaken:
	// the second bracket); the awards show each category's own value; offline, the weekly button gives the offline popup.
	[Fact]
	public void WeeklyRewardTable()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = ToLobby(run);
			RaceTests.ToRace(run);
			run.Send("Tutorial_InGame", "OnSkipButton");
			run.Frames(5);
			run.Send("Tutorial_Reward(Clone)", "OnOkBtn");
			Assert.True(run.Until(() => Player.instance.resultReady && GameObject.Find("ModeResult") != null, 20000), Errors());
			long score = Player.instance.m_TotalScore;
			RaceTests.BackToLobby(run);
			run.Send("LobbyTabButtonContents", "OnRankTab");
			run.Frames(60);
			CRSystem.RankData mine = CRSystem.instance.GetCurrentRankDataList().Single(r => r.isMe);
			Assert.Equal((score, 1), ((long)mine.score, mine.rank));

			run.Send("LobbyRank_FriendRankPage(Clone)", "OnChaChaAwardsEvent");
			run.Frames(10);
			foreach (var (award, value) in new[] { ("BestScore", score), ("Distance", me.TotalDistance), ("Gold", (long)me.LastFinish["yy"]) })
			{
				run.Send("ChaChaAwards", "On" + award);
				Func<ChaChaAwardsMyInfo> info = () => UnityEngine.Object.FindObjectsOfType(typeof(ChaChaAwardsMyInfo)).Cast<ChaChaAwardsMyInfo>()
					.FirstOrDefault(i => i.descLabel.text == "ChaChaAwards_" + award + "_Desc");
				Assert.True(run.Until(() => info() != null, 300), Errors());
				Assert.Equal((value.ToString(), "1"), (info().iValue.text, info().rankNum.text));
				run.Send("ChaChaAwardsMyInfoPop(Clone)", "OnExit");
				Assert.True(GameObject.Find("ChaChaAwardsMyInfoPop(Clone)") == null);
			}
			run.Send("ChaChaAwardsPopup(Clone)", "OnExit");
			Assert.True(GameObject.Find("ChaChaAwardsPopup(Clone)") == null);
			Assert.NotEqual(me.TotalDistance, score);
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("LobbyMain", "OnClickWeeklyRank");
			run.Frames(5);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Ok(run, "OfflineCoutionPopup");
			Assert.True(GameObject.Find("WeeklyRankPopup(Clone)") == null);

			run.Send("LobbyMain", "OnClickWeeklyRank");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			var popup = GameObject.Find("WeeklyRankPopup(Clone)").GetComponent<WeeklyRankPopup>();
			Assert.Equal(new long[] { 1000, 500, 300 }, WeeklyRankDataBase.instance.m_RankRewardInfoList.Take(3).Select(r => (long)r.rewardQty));
			Assert.Equal(Enumerable.Range(1, 7), WeeklyRankDataBase.instance.m_WeeklyRankDataList.Take(7).Select(r => r.rewardQty));
			Assert.Equal(new[] { 1 }, Enumerable.Range(0, 7).Where(i => popup.SelectBoxes[i].gameObject.activeSelf));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// In a new week the lobby shows last week's rank and its rewards, paid to the mailbox (first of the friends: the first
	// rank's gold and the first bracket's tire); closed, it is marked seen for the week. The time-attack ranking then shows last
	// week's time attack; a login in a normal week lets the next new week show the rank popup again.
	[Fact]
	public void LastWeekRankReward()
	{
		using (var run = new GameRun())
		{
			run.server.NewWeek = true;
			GameServer.Account me = ToLobby(run, a => { a.PrevScore = 5000; a.Gifts.Clear(); });
			Assert.True(run.Until(() => GameObject.Find("LastWeekRankBG(Clone)") != null, 600), Errors());
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			var popup = GameObject.Find("LastWeekRankBG(Clone)").GetComponent<LastWeekRankBG>();
			Assert.True(CRSystem.instance.GetPrevRankDataList().First().isMe);
			Assert.True(popup.RewardObject[(int)LastWeekRankBG.RewardExist.exist_rank].activeSelf);
			Assert.True(popup.RewardObject[(int)LastWeekRankBG.RewardExist.exist_overtaken].activeSelf);
			Assert.StartsWith("1,000", popup.Reward_label[0].text);
			Assert.StartsWith("1", popup.Reward_label[1].text);
			Assert.Equal(new[] { ("003", 1000L), ("001", 1L) }, me.Gifts.Select(g => (g.Type, g.Qty)));
			run.Send("LastWeekRankBG(Clone)", "OnExit");
			run.Frames(30);
			Assert.True(GameObject.Find("LastWeekRankBG(Clone)") == null);
			Assert.Equal(1, PlayerPrefs.GetInt("OpenedNewWeekPop"));

			run.Send("LobbyRankPage(Clone)", "SetActiveTab", 2);
			Assert.True(run.Until(() => GameObject.Find("LastWeekTimeAttackBG(Clone)") != null, 600), Errors());
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0 && PopupKey() == "NotRewardUser", Errors());
			me.PrevTimeAttackScore = 3000;
			foreach (bool newWeek in new[] { false, true })
			{
				run.server.NewWeek = newWeek;
				OfflineTests.Relaunch(run);
				ToLobby(run);
				Assert.Equal(newWeek, run.Until(() => GameObject.Find("LastWeekRankBG(Clone)") != null, 600));
			}
			run.Send("LastWeekRankBG(Clone)", "OnExit");
			run.Send("LobbyRankPage(Clone)", "SetActiveTab", 2);
			Assert.True(run.Until(() => PopupKey() == "rewardMent", 600), Errors());
		}
	}

	// The time-attack ranking lists the player and the friends, the fastest time first and no time last, ranked 1..n;
	// the fortune button's check is answered (its web view is empty in the code).
	[Fact]
	public void TimeAttackRankingAndFortune()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = ToLobby(run, a => a.TimeAttackScore = 4000);
			run.server.FindAccount("editmode_user_2").TimeAttackScore = 3000;
			run.Send("LobbyRankPage(Clone)", "SetActiveTab", 2);
			run.Frames(120);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			var users = TimeAttackRankingDataBase.instance.GetUserList();
			Assert.Equal(new[] { 1, 2, 3, 4 }, users.Select(u => u.m_rankData.rank));
			Assert.Equal(new[] { run.server.FindAccount("editmode_user_2").Seq, me.Seq }, users.Take(2).Select(u => u.m_rankData.accountSeq));
			Assert.All(users.Skip(2), u => Assert.Equal(0, u.m_rankData.score));
			var rows = UnityEngine.Object.FindObjectsOfType(typeof(TimeAttackRankScrollUnit)).Cast<TimeAttackRankScrollUnit>();
			Assert.Equal(4, rows.Count());

			run.Send("TimeAttackRank", "OnFortune");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
