using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	// The title downloads the data, the guest logs in and the lobby opens with the account's money.
	[Fact]
	public void GuestLogsInAndReachesTheLobby()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			Assert.NotNull(CarData.CarDataBase.instance.infoDB.GetCarData("AVEO"));
			GameServer.Account account = run.Player;
			Assert.Equal(account.Gold, PlayerDataBase.instance.Gold);
		}
	}

	// Offline: without a connection both login buttons give the offline popup and nothing logs in.
	[Fact]
	public void OfflineLoginButtonsGiveTheOfflinePopup()
	{
		using (var run = new GameRun())
		{
			Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
			Assert.True(run.Until(() => title.m_SocialPlayButton.gameObject.activeInHierarchy), "login buttons");
			Application.internetReachability = NetworkReachability.NotReachable;
			foreach (string button in new[] { "OnClickGuestPlay", "OnClickSocialPlay" })
			{
				PopUp.ReleaseObject();
				run.Send("Title", button);
				run.Frames(60);
				Assert.Equal("OfflineCoutionPopup", PopUp.GetCurrentPopUp()?.key);
			}
			Assert.Empty(run.server.Accounts);
			Assert.NotEqual("Lobby", Application.loadedLevelName);
		}
	}

	// With the server down: the title stops at the reconnect popup and offers no login.
	[Fact]
	public void ServerDownGivesTheReconnectPopup()
	{
		using (var run = new GameRun())
		{
			run.server.Stop();
			Assert.True(run.Until(() => PopUp.GetCurrentPopUp() != null, 600), "no popup");
			run.Frames(60);
			Assert.Matches("retry|Restarting", PopUp.GetCurrentPopUp().key);
			Assert.False(AssetBundleManager.instance.isCompletePatchResource);
			Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
			Assert.False(title.m_GuestPlayButton.gameObject.activeInHierarchy || title.m_SocialPlayButton.gameObject.activeInHierarchy);
		}
	}

	// The guest quick race from the title (the guest-play popup's OK) opens the Game scene with AVEO.
	[Fact]
	public void GuestQuickRaceOpensTheGameWithAveo()
	{
		using (var run = new GameRun())
		{
			Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
			Assert.True(run.Until(() => title.m_SocialPlayButton.gameObject.activeInHierarchy), "login buttons");
			run.Send("Title", "OnGuestPlayOk");
			Assert.True(run.Until(() => Application.loadedLevelName == "Game", 300), "game scene");
			Assert.Equal("AVEO", Player.instance.carName);
			Assert.Equal(1, GamePrefs.instance.guestPlayCount);
		}
	}
}
