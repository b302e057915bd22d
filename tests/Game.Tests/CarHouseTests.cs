using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Car house jobs J5, J10–J16, driven from the start as a new guest.
public class CarHouseTests
{
	const string Page = "LobbyMyCarHousePage(Clone)", Popup = "popup(Clone)";

	public CarHouseTests() { CarInfoManager.instance = null; }

	static string Errors()
	{
		return string.Join("\n", Engine.Exceptions.Select(e => e.ToString().Substring(0, Math.Min(900, e.ToString().Length))).Distinct().Take(5));
	}

	static string PopupKey()
	{
		PopUp popup = (PopUp)UnityEngine.Object.FindObjectOfType(typeof(PopUp));
		return popup == null ? null : popup.key;
	}

	static LobbyMyCarHouseMainPage CarHouse() { return GameObject.Find(Page).GetComponent<LobbyMyCarHouseMainPage>(); }

	static GameServer.Account ToCarHouse(GameRun run)
	{
		run.ToLobby();
		run.Frames(60);
		run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
		run.Frames(30);
		Assert.True(Engine.Exceptions.Count == 0, Errors());
		return run.server.Accounts.Values.Single();
	}

	// J10: with the car tuned to the top, its class goes up for UpgradeCostDB's trophy price (no class mission done);
	// short of trophies, "TrophyEmpty".
	[Fact]
	public void UpgradeTheCarClass()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run);
			run.Send("LobbyTabButtonContents", "OnShopTab");
			run.Frames(30);
			run.Send("LobbyShopPage(Clone)", "OnGold");
			run.Frames(30);
			run.Send("ShopGoldMain(Clone)", "OnBuyGold_3");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			run.Frames(60);
			run.Send(Popup, "OnOkClick");
			run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
			run.Frames(30);
			CarDynamicData car = CarHouse().m_TabSelectedCarData[1];
			run.Send(Page, "OnUpgrade");
			run.Frames(30);
			foreach (string tune in new[] { "OnTuneAccelButton", "OnTuneSpeedButton", "OnTuneOilButton" })
				for (int i = 0; i < 3; i++)
				{
					run.Send(Page, tune);
					run.Frames(60);
				}
			Assert.True(car.IsMaxTuneup(), Errors());
			run.Frames(60);
			long trophy = PlayerDataBase.instance.Trophy;
			int cost = CarData.CarDataBase.instance.upgradeCostDB.GetUpgradeCost(CRSystem.eCarClassType.B, false);
			run.Send(Page, "OnUpgrade");
			run.Frames(5);
			Assert.Equal("TrophyUnlock", PopupKey());
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => car.userCarClassType == CRSystem.eCarClassType.B, 600), Errors());
			run.Frames(30);
			Assert.Equal(trophy - cost, PlayerDataBase.instance.Trophy);
			Assert.Equal(trophy - cost, account.Trophy);
			Assert.Equal("B", account.Cars.Single(c => c.Seq == car.carSeq).Class);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
