using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Lobby and car house jobs, driven from the start as a new guest.
public class LobbyTests
{
	static LobbyMain Lobby() { return (LobbyMain)UnityEngine.Object.FindObjectOfType(typeof(LobbyMain)); }

	// The tab buttons switch the lobby's page; the invite tab is refused for a guest.
	[Fact]
	public void TabsSwitchAndInviteIsRefusedForAGuest()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			// Each tab message is paired with the page it must open; both the lobby's current menu
			// and CRSystem's last tab are checked.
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
			// The page stays on the last tab opened, RankPage.
			Assert.Equal(CRSystem.eLobbyTabPage.RankPage, Lobby().currentMenu);
			Assert.Equal("GuestLogin_UnusableFunction", PopUp.GetCurrentPopUp().key);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	const string Page = "LobbyMyCarHousePage(Clone)";

	static LobbyMyCarHouseMainPage CarHouse() { return GameObject.Find(Page).GetComponent<LobbyMyCarHouseMainPage>(); }

	// Opens the car shop and moves right until the shown car is the named one.
	static CarDynamicData ShowShopCar(GameRun run, string carName)
	{
		// m_TabSelectedCarData[0] is the car shown in the shop list opened here.
		run.Frames(60);
		run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
		run.Frames(30);
		run.Send(Page, "OnDontHaveCarList");
		run.Frames(30);
		// Up to 8 presses right, then up to 8 left, so the car is found on either side; it stops
		// as soon as the car shows.
		for (int i = 0; i < 16 && CarHouse().m_TabSelectedCarData[0].carName != carName; i++)
		{
			run.Send(Page, i < 8 ? "OnRightArrow" : "OnLeftArrow");
			run.Frames(60);
		}
		Assert.True(Engine.Exceptions.Count == 0, Errors());
		Assert.Equal(carName, CarHouse().m_TabSelectedCarData[0].carName);
		return CarHouse().m_TabSelectedCarData[0];
	}

	// A car bought with gold is owned, and the gold shown and held is the old gold less its CostGold; short of gold, "GoldEmpty".
	[Fact]
	public void BuyACarWithGold()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			GameServer.Account account = run.Player;
			long gold = PlayerDataBase.instance.Gold;
			CarDynamicData pony = ShowShopCar(run, "Pony");
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			Assert.Equal("BuyCarMent", PopUp.GetCurrentPopUp().key);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => CarInfoManager.instance.GetCarDataByName("Pony").isHaveCar, 600), Errors());
			run.Frames(10);
			Assert.Equal(gold - pony.costGold, PlayerDataBase.instance.Gold);
			Assert.Equal(gold - pony.costGold, account.Gold);
			// The server numbers cars from 1: client index 0 is CarNo 1.
			Assert.Contains(account.Cars, c => c.CarNo == pony.index + 1);
			// The money label shows the gold as a plain number.
			Assert.Equal((gold - pony.costGold).ToString(), GameObject.Find("MoneyInfo").GetComponent<MoneyInfo>().label[0].text);

			// No balance check is made here; the Hummer is expected to cost more than the gold
			// left after the Pony.
			ShowShopCar(run, "Hummer");
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			Assert.Equal("GoldEmpty", PopUp.GetCurrentPopUp().key);
			Assert.False(CarInfoManager.instance.GetCarDataByName("Hummer").isHaveCar);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Each tune pays TurningCostDB's price and raises the level; at level 3 the button is ignored; short of gold, "GoldEmpty".
	[Fact]
	public void TuneACar()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
			run.Frames(30);
			GameServer.Account account = run.Player;
			// m_TabSelectedCarData[1] is the car shown in the owned list.
			CarDynamicData car = CarHouse().m_TabSelectedCarData[1];
			long gold = PlayerDataBase.instance.Gold;
			run.Send(Page, "OnUpgrade");
			run.Frames(30);
			for (int i = 0; i < 4; i++)
			{
				// The first three presses cost levels 0, 1 and 2; the fourth is ignored, so it
				// costs 0 and the level stays at 3.
				gold -= i < 3 ? CarData.CarDataBase.instance.turningCostDB.GetTurningCost(car.userCarClassType, CRSystem.eTurningType.Accel, i) : 0;
				run.Send(Page, "OnTuneAccelButton");
				run.Frames(60);
				Assert.Equal(Math.Min(i + 1, 3), car.accelLevel);
				Assert.Equal(gold, PlayerDataBase.instance.Gold);
			}
			Assert.Equal(gold, account.Gold);
			Assert.Equal(3, account.Cars.Single(c => c.Seq == car.carSeq).Accel);
			Assert.Equal(gold.ToString(), GameObject.Find("MoneyInfo").GetComponent<MoneyInfo>().label[0].text);

			// Tunes until the gold is below the next level's cost, so the next press must be
			// refused.
			while (PlayerDataBase.instance.Gold >= CarData.CarDataBase.instance.turningCostDB.GetTurningCost(car.userCarClassType, CRSystem.eTurningType.Speed, car.speedLevel))
			{
				run.Send(Page, "OnTuneSpeedButton");
				run.Frames(60);
			}
			int speed = car.speedLevel;
			run.Send(Page, "OnTuneSpeedButton");
			run.Frames(30);
			Assert.Equal("GoldEmpty", PopUp.GetCurrentPopUp().key);
			Assert.Equal(speed, car.speedLevel);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The car shown in the owned list when the car house closes is the selected car, on the server too.
	[Fact]
	public void SelectACar()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			GameServer.Account account = run.Player;
			ShowShopCar(run, "Pony");
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => CarInfoManager.instance.GetCarDataByName("Pony").isHaveCar, 600), Errors());
			run.Frames(60);
			foreach (string name in new[] { "Pony", "AVEO" })
			{
				// At most 4 presses to reach the car; leaving the car house for the rank tab sets
				// the shown car as the selected one.
				for (int i = 0; i < 4 && CarHouse().m_TabSelectedCarData[1].carName != name; i++)
				{
					run.Send(Page, "OnRightArrow");
					run.Frames(60);
				}
				run.Send("LobbyTabButtonContents", "OnRankTab");
				run.Frames(30);
				Assert.Equal(name, CRSystem.instance.carName);
				Assert.Equal(CarInfoManager.instance.GetCarDataByName(name).carSeq, account.SelectedCarSeq);
				run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
				run.Frames(30);
			}
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// A premium car is unlocked with trophies (UnlockTrophy, or the event sale price); short of trophies, "TrophyEmpty".
	[Fact]
	public void UnlockAPremiumCar()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			GameServer.Account account = run.Player;
			long trophy = PlayerDataBase.instance.Trophy;
			CarDynamicData choper = ShowShopCar(run, "Choper");
			// The Choper must cost more than the new account holds, so "TrophyEmpty" can appear.
			Assert.True(choper.unlockTrophy > trophy);
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			Assert.Equal("TrophyEmpty", PopUp.GetCurrentPopUp().key);

			CarDynamicData gtr = ShowShopCar(run, "GTR");
			// The GTR must be affordable, so the unlock goes through.
			Assert.True(gtr.unlockTrophy <= trophy);
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			Assert.Equal("BuyTrialCarMent", PopUp.GetCurrentPopUp().key);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => CarInfoManager.instance.GetCarDataByName("GTR").isHaveCar, 600), Errors());
			run.Frames(10);
			Assert.Equal(trophy - gtr.unlockTrophy, PlayerDataBase.instance.Trophy);
			Assert.Equal(trophy - gtr.unlockTrophy, account.Trophy);
			Assert.Contains(account.Cars, c => c.CarNo == gtr.index + 1);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
