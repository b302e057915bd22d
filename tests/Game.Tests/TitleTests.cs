using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	// J1 and J2: the title downloads the data, the guest logs in and the lobby opens with the account's money.
	[Fact]
	public void GuestLogsInAndReachesTheLobby()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			Assert.NotNull(CarData.CarDataBase.instance.infoDB.GetCarData("AVEO"));
			GameServer.Account account = run.server.Accounts.Values.Single();
			Assert.Equal(account.Gold, PlayerDataBase.instance.Gold);
		}
	}
}
