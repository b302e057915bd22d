using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// More race jobs driven from the start as a new guest: the rival car, the letters dropped in a race, the boast after it.
public class RaceMoreTests
{
	// Rival: the rival car joins the race from its first stage, made from the data's rival (Pony) at the
	// class its table gives for the first stage (C: top speed 170), races the player until one passes,
	// and the whole race runs to its end with no exception in the game's code.
	[Fact]
	public void RivalJoinsTheRaceWithNoException()
	{
		using (var run = new GameRun())
		{
			Player player = RaceTests.StartRace(run);
			Assert.True(run.Until(() => player.isRivalCreated, 20000), "rival: " + Errors());
			EnemyRival rival = (EnemyRival)UnityEngine.Object.FindObjectOfType(typeof(EnemyRival));
			Assert.Equal(170, rival.baseData.maxSpeed);
			Assert.True(run.Until(() => !player.isRivalCreated, 20000), "rival result: " + Errors());
			Assert.True(run.Until(() => player.resultReady, 20000), "race end: " + Errors());
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	static string Popup() { return PopUp.GetCurrentPopUp()?.key; }

	// With the gold-plus event on at the server (the mode result checks the record only then), a new
	// guest's first race beats the friends' total scores: the total result's new record opens the rank
	// change, whose boast button lists the friends passed, in rank order below the player (now first), the
	// server's dummy users among them without a boast button. Boasting
	// offline gives the code's disconnect popup; online it asks, sends the message through the sign-in and
	// marks the row sent ("BoastComplete"). The boast goes to the sign-in, not to the game server, whose
	// record holds the race's finish.
	[Fact]
	public void BoastAfterARaceListsTheFriendsPassed()
	{
		using (var run = new GameRun())
		{
			run.server.Features["GoldPlusEvent"] = true;
			Player player = RaceTests.StartRace(run);
			Assert.True(run.Until(() => player.resultReady && GameObject.Find("ModeResult") != null, 20000), "race end: " + Errors());
			ResultManager results = (ResultManager)UnityEngine.Object.FindObjectOfType(typeof(ResultManager));
			run.Frames(120);
			run.Send("ModeResult", "OnOk");
			Assert.True(run.Until(() => results.m_CurrentViewResult == ResultManager.eResultState.ChangeRank, 300), Errors());
			run.Send("ChangeRankControl", "OnViewBoast");
			run.Frames(10);
			Assert.Equal(ResultManager.eResultState.Boast, results.m_CurrentViewResult);
			Assert.Equal(1, CRSystem.instance.myRank);
			BoastScrollUnit[] rows = GameObject.Find("BoastScrollList").GetComponentsInChildren<BoastScrollUnit>();
			Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, rows.Select(r => r.rankData.rank).ToArray());
			Assert.Equal("DummyUser2", rows[0].rankData.nickname);
			Assert.DoesNotContain(rows, r => r.rankData.isMe);

			// The server's dummy users take no boast; the first sign-in friend does.
			Assert.Equal(rows.Select(r => !r.rankData.isDummy), rows.Select(r => r.BoastSend_Button.isEnabled));
			BoastScrollUnit friend = rows.First(r => !r.rankData.isDummy);
			Assert.StartsWith("EM_", friend.rankData.nickname);

			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send(friend.name, "OnBoast");
			Assert.Equal("disconnectNetwork", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			run.Frames(5);
			run.Send(friend.name, "OnBoast");
			Assert.Equal("SendBoast", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(5);
			Assert.Equal("BoastComplete", Popup());
			Assert.True(friend.rankData.currentBoastReject);
			Assert.False(friend.BoastSend_Button.isEnabled);
			Assert.Equal(1, run.Player.PlayCount);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
