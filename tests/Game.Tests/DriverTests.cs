using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Driver and equipment jobs, driven from the start as a new guest.
public class DriverTests
{
	public DriverTests() { CarInfoManager.instance = null; }

	static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	static string Popup() { return PopUp.GetCurrentPopUp()?.key; }

	static GameServer.Account DriverTab(GameRun run)
	{
		run.ToLobby();
		run.Frames(60);
		run.Send("LobbyTabButtonContents", "OnDriverTab");
		run.Frames(30);
		Assert.True(Engine.Exceptions.Count == 0, Errors());
		return run.Player;
	}

	// J18: a driver is bought for its cost in trophies, and equipped; short of trophies, "ShortTrophy".
	// J17: an owned driver is selected on the server; offline, the choice is kept in PlayerPrefs.
	[Fact]
	public void BuyAndSelectADriver()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = DriverTab(run);
			long trophy = PlayerDataBase.instance.trophy;
			Assert.True(DriverDataBase.inst.GetDriverDataFromServerIndex(2).cost > trophy);
			run.Send("ChoiceDriver_2", "OnClick");
			run.Frames(5);
			Assert.Equal("ShortTrophy", Popup());
			run.Send("popup(Clone)", "OnCancelClick");
			run.Frames(5);

			long cost = DriverDataBase.inst.GetDriverDataFromServerIndex(1).cost;
			run.Send("ChoiceDriver_1", "OnClick");
			run.Frames(5);
			Assert.Equal("BuyChar", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => CRSystem.instance.drivers[1].haveDriver, 600), Errors());
			run.Frames(30);
			Assert.Equal(trophy - cost, PlayerDataBase.instance.trophy);
			Assert.Equal(trophy - cost, account.Trophy);
			Assert.Contains(1, account.Drivers);
			Assert.Equal(1, CRSystem.instance.selectedDriver);

			run.Send("ChoiceDriver_0", "OnClick");
			run.Frames(60);
			Assert.Equal(0, CRSystem.instance.selectedDriver);
			Assert.Equal(0, account.SelectedDriver);
			Assert.Equal(0, Player.instance.driverType);

			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("ChoiceDriver_1", "OnClick");
			run.Frames(60);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.Equal(1, CRSystem.instance.selectedDriver);
			Assert.Equal(1, PlayerPrefs.GetInt("GSPSelectDriver", -1));
			Assert.Equal(0, account.SelectedDriver);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// J19: a random driver is drawn for gold, drawn again for the rebuy price, and equipped; short of gold, "GoldEmpty".
	[Fact]
	public void DrawARandomDriver()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = DriverTab(run);
			long gold = PlayerDataBase.instance.gold;
			run.Send("RandomDriverButton", "OnClick");
			run.Frames(5);
			Assert.Equal("QuestionRandomDriverBuy", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => DriverDataBase.inst.randomDriverdata.isHave, 600), Errors());
			run.Frames(30);
			gold -= DriverDataBase.inst.randomFirstBuyGold;
			Assert.Equal(gold, PlayerDataBase.instance.gold);
			Assert.Equal(account.RandomDriver, DriverDataBase.inst.randomDriverdata.driverData.serverIndex);

			UILabel price = GameObject.Find("Price").GetComponent<UILabel>();
			long rebuy = long.Parse(price.text);
			run.Send("RandomDriverUI", "OnRebuyCharacter");
			run.Frames(60);
			gold -= rebuy;
			Assert.Equal(gold, PlayerDataBase.instance.gold);
			Assert.Equal(gold, account.Gold);
			Assert.Equal(account.RandomDriver, DriverDataBase.inst.randomDriverdata.driverData.serverIndex);
			Assert.True(gold < rebuy);
			run.Send("RandomDriverUI", "OnRebuyCharacter");
			run.Frames(5);
			Assert.Equal("GoldEmpty", Popup());
			run.Send("popup(Clone)", "OnCancelClick");
			run.Frames(5);

			run.Send("RandomDriverUI", "OnDecisionCharacter");
			run.Frames(60);
			Assert.True(DriverDataBase.inst.randomDriverdata.isAttached);
			Assert.True(account.RandomSelected);
			Assert.Equal(account.RandomDriver, CRSystem.instance.selectedDriver);
			Assert.Equal(DriverDataBase.inst.randomDriverdata.driverData.clientIndex, Player.instance.driverType);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
