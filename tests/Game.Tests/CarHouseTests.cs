using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Car house jobs, driven from the start as a new guest.
public class CarHouseTests
{
	const string Page = "LobbyMyCarHousePage(Clone)", Popup = "popup(Clone)";

	static LobbyMyCarHouseMainPage CarHouse() { return GameObject.Find(Page).GetComponent<LobbyMyCarHouseMainPage>(); }

	// From the title through a guest login to the car house tab; a record given is set up on the new account first.
	static GameServer.Account ToCarHouse(GameRun run, Action<GameServer.Account> record = null)
	{
		run.ToLobby(record);
		run.Frames(60);
		run.Send("LobbyTabButtonContents", "OnMyCarHouseTab");
		run.Frames(30);
		Assert.True(Engine.Exceptions.Count == 0, Errors());
		return run.Player;
	}

	// From the title through a guest login to the lobby, with the new account's record set up first.
	static GameServer.Account ToLobby(GameRun run, Action<GameServer.Account> record)
	{
		run.ToLobby(record);
		run.Frames(60);
		return run.Player;
	}

	// Below the top count the lobby's timer asks the server for the tires when its time is up (here on the app's
	// resume, after ten minutes of the server's clock); offline, each period adds one tire.
	[Fact]
	public void TiresRecover()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToLobby(run, a => a.Tires = 3);
			Assert.Equal(3, PlayerDataBase.instance.tireCount);
			account.TireTime -= TimeSpan.FromSeconds(GameServer.Server.TireSeconds);
			run.Send("_Timer", "OnApplicationPause", false);
			Assert.True(run.Until(() => PlayerDataBase.instance.tireCount == 4, 300), Errors());
			Assert.Equal(4, account.Tires);

			Application.internetReachability = NetworkReachability.NotReachable;
			float period = Glocalization.instance.spec.tireRecoverySecondTime;
			Assert.True(run.Until(() => PlayerDataBase.instance.tireCount == 5, (int)(period * 40)), Errors());
			Assert.Equal(4, account.Tires);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Opens the car shop and moves right until the shown car is the named one.
	static CarDynamicData ShowShopCar(GameRun run, string carName)
	{
		run.Send(Page, "OnDontHaveCarList");
		run.Frames(30);
		for (int i = 0; i < 8 && CarHouse().m_TabSelectedCarData[0].carName != carName; i++)
		{
			run.Send(Page, "OnRightArrow");
			run.Frames(60);
		}
		Assert.Equal(carName, CarHouse().m_TabSelectedCarData[0].carName);
		return CarHouse().m_TabSelectedCarData[0];
	}

	// Runs until the Game scene opens; the race itself is not looked at: no exception up to its opening.
	static void UntilGame(GameRun run)
	{
		int before = 0;
		Assert.True(run.Until(() => { if (Application.loadedLevelName == "Game") return true; before = Engine.Exceptions.Count; return false; }, 3000), Errors());
		Assert.True(before == 0, Errors());
	}

	// Opens the car's tuning and tunes it to the top, each of the three parts three times.
	static void TuneToTheTop(GameRun run, CarDynamicData car)
	{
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
	}

	// With the car tuned to the top (gold from the trophy exchange), its class goes up for UpgradeCostDB's trophy
	// price (no class mission done).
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
			TuneToTheTop(run, car);
			long trophy = PlayerDataBase.instance.Trophy;
			int cost = CarData.CarDataBase.instance.upgradeCostDB.GetUpgradeCost(CRSystem.eCarClassType.B, false);
			run.Send(Page, "OnUpgrade");
			run.Frames(5);
			Assert.Equal("TrophyUnlock", PopupKey());
			Assert.Equal(cost + " B", PopUp.GetCurrentPopUp().sysFontMentLabel.Text);
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => car.userCarClassType == CRSystem.eCarClassType.B, 600), Errors());
			run.Frames(30);
			Assert.Equal("UpgradeComplete", PopupKey());
			Assert.Equal("B", PopUp.GetCurrentPopUp().sysFontMentLabel.Text);
			Assert.Equal(trophy - cost, PlayerDataBase.instance.Trophy);
			Assert.Equal(trophy - cost, account.Trophy);
			Assert.Equal("B", account.Cars.Single(c => c.Seq == car.carSeq).Class);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// With no tires the start button gives "ShortTire", whose Yes opens the tire shop; with tires bought there the
	// start button offers the modes, the drive mode pays a tire on the server and the Game scene opens.
	[Fact]
	public void StartARaceChoosingTheMode()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run, a => a.Tires = 0);
			run.Send(Page, "OnGameStart");
			run.Frames(5);
			Assert.Equal("ShortTire", PopupKey());
			run.Send(Popup, "OnOkClick");
			run.Frames(30);
			run.Send("ShopTireMain(Clone)", "OnBuyTire_1");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => PlayerDataBase.instance.tireCount > 0, 300), Errors());
			run.Frames(30);
			Assert.Equal("BuyCompleteTire", PopupKey());
			run.Send(Popup, "OnOkClick");
			run.Send("ShopTireMain(Clone)", "OnExitButton");
			run.Frames(30);
			long tires = account.Tires;
			Assert.Equal(tires, PlayerDataBase.instance.tireCount);
			run.Send(Page, "OnGameStart");
			run.Frames(5);
			run.Send("DriveModeInfo(Clone)", "OnDriveMode");
			UntilGame(run);
			Assert.Equal(CRSystem.ePlayLevel.Normal, CRSystem.instance.playLevel);
			Assert.Equal(tires - 1, PlayerDataBase.instance.tireCount);
			Assert.Equal(tires - 1, account.Tires);
		}
	}

	// Offline: the start takes the tire locally and saves the start record for the server (sent when online).
	[Fact]
	public void StartARaceOffline()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run);
			long tires = account.Tires;
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send(Page, "OnGameStart");
			run.Frames(5);
			run.Send("DriveModeInfo(Clone)", "OnTimeAttackMode");
			UntilGame(run);
			Assert.Equal(CRSystem.ePlayLevel.TimeAttack, CRSystem.instance.playLevel);
			Assert.Equal(tires - 1, PlayerDataBase.instance.tireCount);
			Assert.Equal(1, PlayerPrefs.GetInt("OfflineSaveCount", 0));
			Assert.Equal(tires, account.Tires);
		}
	}

	// The trial popup starts a free test drive of a car not owned: the Game scene opens with that car.
	[Fact]
	public void TestDriveACar()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run);
			long tires = PlayerDataBase.instance.tireCount;
			CarDynamicData car = ShowShopCar(run, "Choper");
			run.Send(Page, "OnTrial");
			run.Frames(5);
			run.Send("ExperiencePopup(Clone)", "OnGameStart");
			UntilGame(run);
			Assert.Equal(car.carName, CRSystem.instance.carName);
			Assert.Equal(tires, account.Tires);
		}
	}

	// The event car's draw pays GotyaCost and gives the car in a drawn class; each retry pays GotyaRetryCost and
	// draws again; once the class is S a retry is refused ("SVC_5008") and costs nothing.
	[Fact]
	public void CarGachaAndItsRetry()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run, a => { a.Trophy = 1000; a.Gold = 50000; });
			CarDynamicData gtr = ShowShopCar(run, "GTR");
			long trophy = PlayerDataBase.instance.Trophy;
			run.Send(Page, "OnStartGotYaEventCar");
			Assert.True(run.Until(() => GameObject.Find("GotYaResult(Clone)") != null, 300), Errors());
			trophy -= gtr.gotyaCost;
			for (int i = 0; i < 48 && gtr.userCarClassType != CRSystem.eCarClassType.S; i++)
			{
				Assert.Equal(trophy, PlayerDataBase.instance.Trophy);
				run.Send("GotYaResult(Clone)", "OnRetry");
				run.Frames(30);
				trophy -= gtr.gotyaRetryCost;
			}
			Assert.Equal(CRSystem.eCarClassType.S, gtr.userCarClassType);
			run.Send("GotYaResult(Clone)", "OnRetry");
			run.Frames(30);
			Assert.Equal("SVC_5008", PopupKey());
			run.Send(Popup, "OnOkClick");
			run.Send("GotYaResult(Clone)", "OnClose");
			run.Frames(5);
			Assert.Equal("GotYaClose", PopupKey());
			run.Send(Popup, "OnOkClick");
			run.Frames(30);
			Assert.Null(GameObject.Find("GotYaResult(Clone)"));
			Assert.True(gtr.isHaveCar);
			Assert.Equal(trophy, PlayerDataBase.instance.Trophy);
			Assert.Equal(trophy, account.Trophy);
			Assert.Equal("S", account.Cars.Single(c => c.CarNo == gtr.index + 1).Class);
			Assert.True(Engine.Exceptions.Count == 0, Errors());

			// Tuned to the top and classed up to R in the same session, the drawn car's skill popup shows its origin skill.
			Assert.Same(gtr, CarHouse().m_TabSelectedCarData[1]);
			TuneToTheTop(run, gtr);
			run.Send(Page, "OnUpgrade");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => gtr.userCarClassType == CRSystem.eCarClassType.R, 600), Errors());
			run.Frames(30);
			run.Send(Popup, "OnOkClick");
			run.Send(Page, "OnUpgrade");
			run.Frames(30);
			UpgradeOriginSkillAndClose(run, account, gtr);
		}
	}

	// A car is traded for another in class S at the trade price less TradeCarValueDB's value of the car given
	// (floor 0); with no car to give, "TradeCarNoting_Sell".
	[Fact]
	public void TradeACar()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run, a => a.Trophy = 200);
			run.Send(Page, "OnTradeCar");
			run.Frames(5);
			Assert.Equal("TradeCarNoting_Sell", PopupKey());
			run.Send(Popup, "OnOkClick");
			Assert.Null(GameObject.Find("TradeCarPop(Clone)"));

			CarDynamicData gtr = ShowShopCar(run, "GTR");
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => gtr.isHaveCar, 600), Errors());
			run.Frames(30);
			long trophy = PlayerDataBase.instance.Trophy;
			run.Send(Page, "OnTradeCar");
			run.Frames(30);
			int price = GameObject.Find("TradeCarPop(Clone)").GetComponent<TradeCarPop>().originPrice;
			int cost = Math.Max(0, price - TradeCarValueDB.instance.GetDiscountTrophy(gtr));
			Assert.True(cost > 0 && cost < price);
			var cars = CarInfoManager.instance.carInfoArrayContainer.Cast<CarDynamicData>().ToList();
			var owned = cars.Where(c => c.isHaveCar).ToList();
			run.Send("TradeCarPop(Clone)", "OnBuyTradeCar");
			run.Frames(5);
			Assert.Equal("BuyTradeCar", PopupKey());
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => !gtr.isHaveCar, 600), Errors());
			run.Frames(30);
			CarDynamicData bought = cars.Single(c => c.isHaveCar && !owned.Contains(c));
			Assert.Equal(CRSystem.eCarClassType.S, bought.userCarClassType);
			Assert.False(gtr.isHaveCar);
			Assert.Equal(trophy - cost, PlayerDataBase.instance.Trophy);
			Assert.Equal(trophy - cost, account.Trophy);
			Assert.DoesNotContain(account.Cars, c => c.CarNo == gtr.index + 1);
			Assert.Equal("S", account.Cars.Single(c => c.CarNo == bought.index + 1).Class);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The event sale's class package gives the car in class S for the class's gold price; short of gold, the
	// package is refused with the code's popup.
	[Fact]
	public void EventSalePackages()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run, a => a.Gold = 45000);
			long gold = PlayerDataBase.instance.Gold;
			int cost = CarData.CarDataBase.instance.upgradeCostDB.GetUpgradeCost(CRSystem.eCarClassType.S, true);
			CarDynamicData gtr = CarInfoManager.instance.GetCarDataByName("GTR");
			run.Send(Page, "OnEventCarList");
			run.Frames(30);
			GameObject sale = GameObject.Find("EventSale(Clone)");
			run.Send("EventSale(Clone)", "OnSelectPackage", sale.transform.Find("Package14").gameObject);
			run.Frames(5);
			Assert.Equal("Package14", PopupKey());
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => gtr.isHaveCar, 600), Errors());
			run.Frames(30);
			Assert.Equal(CRSystem.eCarClassType.S, gtr.userCarClassType);
			Assert.Equal(gold - cost, PlayerDataBase.instance.Gold);
			Assert.Equal(gold - cost, account.Gold);
			Assert.Equal("S", account.Cars.Single(c => c.CarNo == gtr.index + 1).Class);

			run.Send(Popup, "OnOkClick");
			run.Send(Page, "OnEventCarList");
			run.Frames(30);
			// As typed into Host: the argument names the pressed package, and show prints the popup's text.
			Program.Command("send EventSale(Clone) OnSelectPackage Package15");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			run.Frames(60);
			var screen = new System.IO.StringWriter();
			System.Console.SetOut(screen);
			Program.Command("show");
			System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
			Assert.Contains("sysFontMentLabel: GoldEmpty", screen.ToString());
			Assert.False(CarInfoManager.instance.GetCarDataByName("Hummer").isHaveCar);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Package 1 gives a car for its gold, which the game reads back with the cars; package 7 gives race items and
	// no balance; the balances shown are the server's.
	[Fact]
	public void EventSaleCarAndItemPackages()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run);
			foreach (string package in new[] { "Package1", "Package7" })
			{
				run.Send(Page, "OnEventCarList");
				run.Frames(30);
				Program.Command("send EventSale(Clone) OnSelectPackage " + package);
				run.Frames(5);
				run.Send(Popup, "OnOkClick");
				Assert.True(run.Until(() => GameObject.Find("EventSale(Clone)") == null, 600), Errors());
			}
			Assert.True(CarInfoManager.instance.GetCarDataByName("Pony").isHaveCar);
			Assert.Equal(5000 - 2000, account.Gold);
			Assert.Equal(account.Gold, PlayerDataBase.instance.Gold);
			Assert.Equal(account.Trophy, PlayerDataBase.instance.Trophy);
			Assert.Equal(3, account.Items[2]);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The skill row of the car's skill popup for the skill with this index.
	static XClassSkillUnit SkillRow(int index)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(XClassSkillUnit)).Cast<XClassSkillUnit>().Single(u => u.gameObject.activeInHierarchy
			&& (u.GetType().GetField("m_HaveSkillData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(u) is SkillDynamicData have
				? have.staticData.index : ((Skill.SkillData)u.GetType().GetField("m_DontHaveSkillData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(u)).index) == index);
	}

	// In the car's skill popup: its origin skill upgraded for its UpgradeCost (gold and the server's level), then the popup closed.
	static void UpgradeOriginSkillAndClose(GameRun run, GameServer.Account account, CarDynamicData car)
	{
		long gold = PlayerDataBase.instance.Gold;
		SkillDynamicData origin = car.skillData.GetEquipSkillContainer(SkillDefines.eSlotType.Origin).Single();
		run.Send("XClassOriginSkillUnit(Clone)", "OnUpgrade");
		gold -= origin.staticData.GetUpgradeCost(2);
		Assert.True(run.Until(() => origin.level == 2, 300), Errors());
		run.Frames(30);
		Assert.Equal(gold, PlayerDataBase.instance.Gold);
		Assert.Equal(2, account.Skills.Single(sk => sk.CarNo == car.index + 1 && sk.SkillNo == origin.index).Level);
		Assert.Equal(gold, account.Gold);
		run.Send("XClassPopup(Clone)", "OnExit");
		run.Frames(30);
		Assert.Null(GameObject.Find("XClassPopup(Clone)"));
		Assert.True(Engine.Exceptions.Count == 0, Errors());
	}

	// An R-class car (traded for, at the R price the game shows) opens the skill popup: a skill bought for its gold
	// BuyCost, upgraded for its UpgradeCost and equipped; a skill not owned cannot be equipped ("CantEquipSkill"); the
	// car's origin skill upgraded for its UpgradeCost; the popup closed.
	[Fact]
	public void BuyUpgradeAndEquipCarSkills()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToCarHouse(run, a => a.Trophy = 300);
			CarDynamicData gtr = ShowShopCar(run, "GTR");
			run.Send(Page, "OnBuyOrUnLock");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => gtr.isHaveCar, 600), Errors());
			run.Frames(30);
			run.Send(Page, "OnTradeCar");
			run.Frames(30);
			run.Send("TradeCarPop(Clone)", "OnBuyLeftBtn");
			Assert.Equal(260, GameObject.Find("TradeCarPop(Clone)").GetComponent<TradeCarPop>().originPrice);
			long trophy = PlayerDataBase.instance.Trophy - (260 - TradeCarValueDB.instance.GetDiscountTrophy(gtr));
			run.Send("TradeCarPop(Clone)", "OnBuyTradeCar");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => !gtr.isHaveCar, 600), Errors());
			run.Frames(60);
			CarDynamicData car = CarHouse().m_TabSelectedCarData[1];
			Assert.Equal(CRSystem.eCarClassType.R, car.userCarClassType);
			Assert.Equal(trophy, PlayerDataBase.instance.Trophy);
			Assert.Equal(trophy, account.Trophy);

			run.Send(Page, "OnUpgrade");
			run.Frames(30);
			Assert.True(GameObject.Find("XClassPopup(Clone)") != null, Errors());
			Skill.SkillData oil = Skill.SkillDataBase.instance.GetSkillDataByIndex(11);
			long gold = PlayerDataBase.instance.Gold;
			SkillRow(11).SendMessage("OnDBClickUnit");
			run.Frames(5);
			Assert.Equal("CantEquipSkill", PopupKey());
			run.Send(Popup, "OnOkClick");
			SkillRow(11).SendMessage("OnBuySkill");
			run.Frames(5);
			Assert.Equal("BuySkill", PopupKey());
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => car.skillData.GetInventorySkillData(11) != null, 300), Errors());
			run.Frames(30);
			gold -= oil.buyCost;
			Assert.Equal(gold, PlayerDataBase.instance.Gold);

			SkillRow(11).SendMessage("OnSkillUpgrade");
			run.Frames(5);
			run.Send(Popup, "OnOkClick");
			SkillDynamicData owned = car.skillData.GetInventorySkillData(11);
			gold -= oil.GetUpgradeCost(2);
			Assert.True(run.Until(() => owned.level == 2, 300), Errors());
			run.Frames(30);
			Assert.Equal(gold, PlayerDataBase.instance.Gold);

			SkillRow(11).SendMessage("OnDBClickUnit");
			Assert.True(run.Until(() => owned.isEquipSkill, 300), Errors());
			run.Frames(30);
			GameServer.OwnedSkill record = account.Skills.Single(sk => sk.SkillNo == 11);
			Assert.Equal(car.index + 1, record.CarNo);
			Assert.Equal(2, record.Level);
			Assert.True(record.Equipped);
			Assert.Equal(gold, account.Gold);

			UpgradeOriginSkillAndClose(run, account, car);
		}
	}
}
