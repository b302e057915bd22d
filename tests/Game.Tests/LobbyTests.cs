using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Lobby and car house jobs, driven from the start as a new guest.
public class LobbyTests
{
	static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	static LobbyMain Lobby() { return (LobbyMain)UnityEngine.Object.FindObjectOfType(typeof(LobbyMain)); }

	// J4: the tab buttons switch the lobby's page; the invite tab is refused for a guest.
	[Fact]
	public void TabsSwitchAndInviteIsRefusedForAGuest()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			foreach (var tab in new[] { ("OnShopTab", CRSystem.eLobbyTabPage.ShopPage), ("OnMyCarHouseTab", CRSystem.eLobbyTabPage.MyCarHousePage),
				("OnRankTab", CRSystem.eLobbyTabPage.RankPage) })
			{
				run.Send("LobbyTabButtonContents", tab.Item1);
				run.Frames(10);
				Assert.Equal(tab.Item2, Lobby().currentMenu);
				Assert.Equal(tab.Item2, CRSystem.instance.lastLobbyTabPage);
			}
			run.Send("LobbyTabButtonContents", "OnMailBoxAndInviteTab");
			run.Frames(5);
			Assert.Equal(CRSystem.eLobbyTabPage.RankPage, Lobby().currentMenu);
			Assert.Equal("GuestLogin_UnusableFunction", PopUp.GetCurrentPopUp().key);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
