using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// The letter event in the race, driven from the start as a new guest.
public class LetterTests
{
	// Back in the lobby, off the network (as typed into Host), an item bought; on the network again, the lobby's sync
	// reports it and the letters taken.
	static void QuitAndSync(GameRun run)
	{
		RaceTests.QuitToLobby(run);
		run.Frames(90);
		Program.Command("network off");
		run.Send("LobbyTabButtonContents", "OnShopTab");
		run.Frames(30);
		run.Send("LobbyShopPage(Clone)", "OnNos");
		run.Send("LobbyShopPage(Clone)", "OnBuyItem");
		run.Frames(30);
		Program.Command("network on");
		run.Send("LobbyTabButtonContents", "OnRankTab");
	}

	// In the race: with the letter event on, once the tutorial is done (skipped in the first race, read
	// back from the server's user info in the lobby), the next race drops letters on the road; one taken
	// fills its slot of the word on the letter display, is reported to the server and is held in the next race, whose
	// display shows it from the start; after a new login the letter popup lights the letters the server holds.
	[Fact]
	public void RaceDropsLettersShownOnTheLetterDisplay()
	{
		using (var run = new GameRun())
		{
			RaceTests.StartRace(run);
			Assert.True(run.Player.TutorialDone);
			RaceTests.QuitToLobby(run);
			run.Frames(90);
			Assert.True(CRSystem.eej.ࢡ);

			RaceTests.ToRace(run);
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

			QuitAndSync(run);
			Assert.True(run.Until(() => run.Player.Letters.Count > 0, 900), Errors());
			Assert.Equal(new[] { slots[0] + 1 }, run.Player.Letters);
			Assert.Equal(1, run.Player.Items[2]);
			Assert.Equal(run.Player.Gold, PlayerDataBase.instance.Gold);

			// The next race shows the letter held on its letter display from its start, before any pickup.
			RaceTests.ToRace(run);
			Assert.True(run.Until(() => player.isGameStart, 600), Errors());
			Assert.Equal(slots, Enumerable.Range(0, 5).Where(i => player.alphabetObtained[i]));
			show = GameObject.Find("DropAlphabetUI(Clone)").GetComponent<DropAlphabetShow>();
			Assert.Equal(slots, Enumerable.Range(0, 5).Where(i => show.gatheringAlphabetUI[i].activeSelf));

			// After a new login, the ranking page's letter popup lights the letter the server holds.
			var pop = LetterPopup(run);
			Assert.Equal(slots, Enumerable.Range(0, pop.m_AlphabetSprite.Length).Where(i => pop.m_AlphabetSprite[i].gameObject.activeSelf));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// After a new login, the ranking page's letter popup.
	static GatheringAlphabetEventPopup LetterPopup(GameRun run)
	{
		OfflineTests.Relaunch(run);
		run.ToLobby();
		run.Send("LobbyTabButtonContents", "OnRankTab");
		run.Frames(60);
		run.Send("LobbyRank_FriendRankPage(Clone)", "OnGatheringAlphabet");
		run.Frames(10);
		return GameObject.Find("GatheringAlphabetEventPopup(Clone)").GetComponent<GatheringAlphabetEventPopup>();
	}

	// A word completed in a race is reported with the next sync, and its completion's gold goes to the mailbox;
	// the next race gathers a new word, and a word completed later is reported once; after a new login the letter popup
	// counts and stamps the words.
	[Fact]
	public void CompletedWordIsRewarded()
	{
		using (var run = new GameRun())
		{
			RaceTests.StartRace(run);
			RaceTests.QuitToLobby(run);
			run.Frames(90);
			RaceTests.ToRace(run);
			Assert.True(run.Until(() => CRSystem.instance.gatherCompleteCount > 0 || Player.instance.resultReady, 20000), Errors());
			Assert.Equal(1, CRSystem.instance.gatherCompleteCount);
			QuitAndSync(run);
			Assert.True(run.Until(() => run.Player.LetterAlbums > 0, 900), Errors());
			Assert.Equal(1, run.Player.LetterAlbums);
			Assert.Contains(run.Player.Gifts, g => g.Type == "003" && g.Qty == GameServer.Server.LetterAlbumGold);

			// The next race starts a new word: none of the completed one is lit, and a letter taken is reported.
			RaceTests.ToRace(run);
			Player player = Player.instance;
			Assert.True(run.Until(() => player.isGameStart, 600), Errors());
			Assert.DoesNotContain(true, player.alphabetObtained.Values);
			Assert.True(run.Until(() => player.alphabetObtained.Values.Any(v => v) || player.resultReady, 20000), Errors());
			int[] slots = Enumerable.Range(0, 5).Where(i => player.alphabetObtained[i]).ToArray();
			Assert.Single(slots);
			QuitAndSync(run);
			Assert.True(run.Until(() => run.Player.Letters.Count > 0, 900), Errors());
			Assert.Equal(new[] { slots[0] + 1 }, run.Player.Letters);
			Assert.Equal(1, run.Player.LetterAlbums);

			// A word completed in a later race is reported alone: the sync pays it, not the one already paid.
			RaceTests.ToRace(run);
			Assert.True(run.Until(() => CRSystem.instance.gatherCompleteCount > 0 || Player.instance.resultReady, 20000), Errors());
			QuitAndSync(run);
			Assert.True(run.Until(() => run.Player.LetterAlbums > 1, 900), Errors());
			Assert.Equal(2, run.Player.LetterAlbums);
			Assert.Contains(run.Player.Gifts, g => g.Type == "003" && g.Qty == 2 * GameServer.Server.LetterAlbumGold);

			// After a new login, the letter popup counts the two words and stamps them.
			var pop = LetterPopup(run);
			Assert.Equal("2", pop.m_CompleteLabel.text);
			Assert.Equal(2, pop.m_StampSprite.Count(s => s.gameObject.activeSelf));
		}
	}
}
