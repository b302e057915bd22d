using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Rankings and friends, more jobs: log out and in again, in-game friend removal, last week's time attack, the ladder.
public class SocialMoreTests : IDisposable
{
	public SocialMoreTests() { Fresh(); }

	public void Dispose() { Fresh(); }

	static void Fresh() { SocialPlatformDataBase.instance.Reset(); NotifyPopupManager.instance.ReleaseStage(); }

	// From the title through the social login to the lobby.
	static GameServer.Account Login(GameRun run)
	{
		Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
		Assert.True(run.Until(() => title.m_SocialPlayButton.gameObject.activeInHierarchy), "login buttons");
		run.Send("Title", "OnClickSocialPlay");
		run.Frames(5);
		run.Send("Title", "OnSkipIntro");
		Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 6000), Errors());
		run.Frames(60);
		return run.server.FindAccount("editmode_user_0");
	}

	static void LogOut(GameRun run)
	{
		run.Send("LobbyMain", "OnClickOption");
		run.Frames(5);
		run.Send("OptionMain(Clone)", "OnLogOut");
		Assert.Equal("Social_ConfirmLogout", PopUp.GetCurrentPopUp().key);
		run.Send("popup(Clone)", "OnOkClick");
		Assert.True(run.Until(() => Application.loadedLevelName == "Title", 600), Errors());
	}

	// Logged out, the player logs in again and reaches the lobby with the same account, its record loaded anew.
	[Fact]
	public void LogOutAndLogInAgain()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = Login(run);
			LogOut(run);
			Assert.False(HTTP.instance.isLogin);
			me.Gold = 12345;
			Assert.Same(me, Login(run));
			Assert.True(HTTP.instance.isLogin);
			Assert.Equal(12345, PlayerDataBase.instance.Gold);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	static IngameScrollUnit[] FriendRows()
	{
		var list = (IngameFriendScrollList)UnityEngine.Object.FindObjectOfType(typeof(IngameFriendScrollList));
		return list.GetComponentsInChildren<IngameScrollUnit>().Where(u => u.gameObject.activeInHierarchy).ToArray();
	}

	// Remove: a friend (the other player accepted while the player was away) comes with the next login and stands in the
	// in-game friend list; offline the removal gives the offline popup, then it leaves both records.
	[Fact]
	public void IngameFriendRemove()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = Login(run);
			GameServer.Account friend = run.server.FindAccount("editmode_user_1");
			LogOut(run);
			me.Friends.Add(friend.Seq);
			friend.Friends.Add(me.Seq);
			Login(run);
			Assert.Equal(new[] { friend.Seq }, CRSystem.UserData.ingameFriendList.Select(f => f.accountSeq));
			run.Send("LobbyTabButtonContents", "OnMailBoxAndInviteTab");
			run.Frames(30);
			run.Send("LobbyInvite_IngamePage(Clone)", "OnFriendList");
			run.Frames(30);
			IngameScrollUnit row = FriendRows().Single();
			Assert.Equal(friend.Seq, row.accountSeq);
			Assert.Equal(friend.NickName, row.nameLabel.text);

			Application.internetReachability = NetworkReachability.NotReachable;
			row.gameObject.SendMessage("OnBreakFriend");
			run.Frames(30);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.Equal("OfflineCoutionPopup", PopUp.GetCurrentPopUp()?.key);
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(30);
			Assert.Single(me.Friends);

			row.gameObject.SendMessage("OnBreakFriend");
			run.Frames(60);
			Assert.Empty(me.Friends);
			Assert.Empty(friend.Friends);
			Assert.Empty(CRSystem.UserData.ingameFriendList);
			Assert.Empty(FriendRows());
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// One spin of the ladder's roulette: the lever dragged down to its stop asks the server, the wheel turns onto the prize,
	// whose name the mini popup shows.
	static string Spin(GameRun run)
	{
		run.Send("GlobalRankingGotyaPopup(Clone)/LeverHead/Head", "OnDrag", "0,-150");
		Assert.True(run.Until(() => GameObject.Find("GlobalRankingGotyaPopup(Clone)/MiniPopup") != null, 600), Errors());
		string prize = GameObject.Find("GlobalRankingGotyaPopup(Clone)/MiniPopup/Name").GetComponent<UILabel>().text;
		run.Send("GlobalRankingGotyaPopup(Clone)/Wheel", "OnReleaseLever");
		run.Send("GlobalRankingGotyaPopup(Clone)/Wheel", "OnMiniPopupExit");
		run.Frames(10);
		return prize;
	}

	// Logged in, the ladder tab's reward popup: the reward it shows.
	static string RewardOnLadderTab(GameRun run)
	{
		Login(run);
		run.ToRankPage(1);
		run.Send("GlobalRank/Common", "OnAcceptReward");
		run.Frames(60);
		var reward = (UIGlobalRankResultMain)UnityEngine.Object.FindObjectOfType(typeof(UIGlobalRankResultMain));
		return reward.m_DynamicLabel[(int)UIGlobalRankResultMain.eLabelName.RewardValue].text;
	}

	// The server's group flag (UserInfo isExistGroup) lets the ladder tab ask for the class table and the player's standing,
	// which it shows with its info popup; with point use on, its reward popup, then its roulette on the points the reward leaves
	// and its prize list; a trophy prize raises the trophies shown. The reward's gold goes to the mailbox, and the next session's
	// reward popup, the login saying it is taken, asks for none.
	[Fact]
	public void LadderRankingStanding()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = Login(run);
			me.LadderPoint = 700;
			Assert.True(PlayerDataBase.instance.m_bUpdateGroupList);
			run.ToRankPage(1);
			GlobalRankingCommonData standing = GlobalRankingDataBase.instance.GetCommonData();
			Assert.Equal(700, standing.m_MyCurrentPoint);
			Assert.Equal(1, standing.m_GroupNum);
			var common = (UIGlobalRankCommon)UnityEngine.Object.FindObjectOfType(typeof(UIGlobalRankCommon));
			Assert.Equal("GlobalRanking_Grade_Legend_S", common.m_Labels[(int)UIGlobalRankCommon.eLabels.MyGrade].text);
			Assert.Equal("700", common.m_Labels[(int)UIGlobalRankCommon.eLabels.MyPointValue].text);

			run.Send("GlobalRank/Common", "OnInfoPop");
			var info = (UIGlobalRankingInfoMain)UnityEngine.Object.FindObjectOfType(typeof(UIGlobalRankingInfoMain));
			Assert.Equal("GlobalRanking_Grade_Iron", info.classLabel[19].text);
			run.Send("UIGlobalRankInfoPopup(Clone)", "OnExitRankInfo");

			// The roulette is closed while the server's point use is off: the code's own notice; with it on (--point-use), it opens.
			run.Send("GlobalRank/Common", "OnPointGotya");
			Assert.Equal("GlobalRanking_Gotya_Closed", PopUp.GetCurrentPopUp()?.key);
			Assert.True(GameObject.Find("GlobalRankingGotyaPopup(Clone)") == null);
			run.Send("popup(Clone)", "OnOkClick");
			LogOut(run);
			run.server.PointUseStart = true;
			Assert.Equal("3000", RewardOnLadderTab(run));
			Assert.Equal(("003", 3000L), (me.Gifts.Last().Type, me.Gifts.Last().Qty));
			run.Send("GlobalRankingResultPopup(Clone)", "OnExitResult");
			Assert.True(Engine.Exceptions.Count == 0, Errors());

			run.Send("GlobalRank/Common", "OnPointGotya");
			run.Frames(30);
			var gotya = (GlobalRankingGotyaMain)UnityEngine.Object.FindObjectOfType(typeof(GlobalRankingGotyaMain));
			Assert.Equal("700", gotya.labelObj[(int)GlobalRankingGotyaMain.eLabel.currentPoint].text);
			long trophies = me.Trophy;
			string prize = Spin(run);
			Assert.Equal(690, me.LadderPoint);
			Assert.Equal("690", gotya.labelObj[(int)GlobalRankingGotyaMain.eLabel.currentPoint].text);
			run.Send("GlobalRankingGotyaPopup(Clone)", "_OnGetProductBtn");
			run.Frames(30);
			Assert.Equal(prize, GameObject.Find("GlobalRankingProductListPopup(Clone)/GlobalRankingProductListUnit(Clone)/ProductName").GetComponent<UILabel>().text);
			run.Send("GlobalRankingProductListPopup(Clone)", "OnExitResult");
			// Spins until a trophy prize (three of the thirteen).
			while (me.Trophy == trophies)
			{
				Assert.True(me.LadderPoint >= GameServer.Server.LadderRouletteCost, "no trophy prize");
				Spin(run);
			}
			Assert.Equal(me.Trophy.ToString(), GameObject.Find("MoneyInfo").GetComponent<MoneyInfo>().label[(int)MoneyInfo.eLabel.MyTrophy].text);
			run.Send("GlobalRankingGotyaPopup(Clone)", "OnExitGotya");
			run.Frames(5);
			Assert.True(GameObject.Find("GlobalRankingGotyaPopup(Clone)") == null && GameObject.Find("GlobalRankingProductListPopup(Clone)") == null);

			int gifts = me.Gifts.Count;
			OfflineTests.Relaunch(run);
			Assert.NotEqual("3000", RewardOnLadderTab(run));
			Assert.Equal(gifts, me.Gifts.Count);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The ladder tab lists the group's players, the player by the name decrypted with the session's key; the friend,
	// time-attack and ladder pages and the ladder's standing count down to the end of the server's week.
	[Fact]
	public void LadderGroupAndRankingTimers()
	{
		using (var run = new GameRun())
		{
			Login(run);
			UILabel timer = GameObject.Find("EndTimerGroup").GetComponentInChildren<UILabel>();
			run.Send("LobbyTabButtonContents", "OnRankTab");
			run.Frames(60);
			Assert.Matches(@"^(\d+d|\d\d:\d\d:\d\d)$", timer.text);
			run.Send("LobbyRankPage(Clone)", "SetActiveTab", 2);
			run.Frames(60);
			Assert.Matches(@"^\d+d \d\d:\d\d:\d\d$", timer.text);
			run.Send("LobbyRankPage(Clone)", "SetActiveTab", 1);
			run.Frames(300);
			Assert.Equal(run.server.Accounts.Count, GlobalRankingDataBase.instance.GetUserDataList().Count);
			string name = SocialPlatformDataBase.instance.userData.nickName;
			Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(UIGlobalRankUserUnit)).Cast<UIGlobalRankUserUnit>(), u => u.LabelArray[0].text == name);
			var common = (UIGlobalRankCommon)UnityEngine.Object.FindObjectOfType(typeof(UIGlobalRankCommon));
			Assert.Matches(@"^\d+d \d\d:\d\d:\d\d$", common.m_Labels[(int)UIGlobalRankCommon.eLabels.EndTimer_Time].text);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
