using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Rankings, mailbox, invitations and friends (issue 14), driven from the start as a new player
// signed in through the social platform, whose friends are ChaConfiguration's edit-mode ids.
public class SocialTests
{
	public SocialTests() { CarInfoManager.instance = null; }

	static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	// From the title through the social login to the lobby; the new account's best score is set as soon as the server has made it.
	static GameServer.Account ToLobby(GameRun run, long bestScore = 0)
	{
		Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
		Assert.True(run.Until(() => title.m_SocialPlayButton.gameObject.activeInHierarchy), "login buttons");
		run.Send("Title", "OnClickSocialPlay");
		run.Frames(5);
		run.Send("Title", "OnSkipIntro");
		Assert.True(run.Until(() => run.server.FindAccount("editmode_user_0") != null), Errors());
		run.server.FindAccount("editmode_user_0").BestScore = bestScore;
		Assert.True(run.Until(() => Application.loadedLevelName == "Lobby", 6000), Errors());
		run.Frames(60);
		return run.server.FindAccount("editmode_user_0");
	}

	static FriendRankScrollUnit Row(string nickname)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(FriendRankScrollUnit)).Cast<FriendRankScrollUnit>()
			.Single(u => u.gameObject.activeInHierarchy && u.rankData?.nickname == nickname);
	}

	static void Ok(GameRun run, string key)
	{
		Assert.Equal(key, PopUp.GetCurrentPopUp()?.key);
		run.Send("popup(Clone)", "OnOkClick");
		run.Frames(60);
	}

	// J32: the friend ranking lists the player and the friends; a tire goes to a friend once; receiving is switched off and on;
	// offline, the send gives the disconnect popup.
	[Fact]
	public void FriendRankingAndTireGifts()
	{
		using (var run = new GameRun())
		{
			GameServer.Account me = ToLobby(run, 9000);
			var ranks = CRSystem.instance.GetCurrentRankDataList();
			Assert.Equal(new[] { "editmode_user_0", "editmode_user_1", "editmode_user_2", "editmode_user_3" }, ranks.Where(r => !r.isDummy).Select(r => r.userId).OrderBy(x => x));
			Assert.True(1 == ranks.Single(r => r.isMe).rank, string.Join("\n", ranks.Select(r => $"{r.rank} {r.userId} {r.score} {r.gameMode} {CRSystem.instance.rankType}")));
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
}
