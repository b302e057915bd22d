using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

// Driver and equipment jobs, driven from the start as a new guest.
public class DriverTests
{
	/// <summary>
	/// Null when no popup is open, so the Equal checks below fail on a missing popup instead of
	/// throwing.
	/// </summary>
	static string Popup() { return PopUp.GetCurrentPopUp()?.key; }

	/// <summary>
	/// Returns the server's account, so tests can check client state against the server after each
	/// step.
	/// </summary>
	static GameServer.Account DriverTab(GameRun run)
	{
		run.ToLobby();
		// The lobby gets 60 frames before the tab message is sent.
		run.Frames(60);
		run.Send("LobbyTabButtonContents", "OnDriverTab");
		run.Frames(30);
		// Errors() is the failure message, so a failing test shows the engine's logged exceptions.
		Assert.True(Engine.Exceptions.Count == 0, Errors());
		return run.Player;
	}

	// Buys Driver01 with the new account's trophies: ChoiceDriver_1's button, then the confirm popup.
	static void BuyDriver1(GameRun run)
	{
		// Buying needs the server's answer, so haveDriver is polled for up to 600 frames rather
		// than read after a fixed wait.
		run.Send("ChoiceDriver_1", "OnClick");
		run.Frames(5);
		Assert.Equal("BuyChar", Popup());
		run.Send("popup(Clone)", "OnOkClick");
		Assert.True(run.Until(() => CRSystem.instance.drivers[1].haveDriver, 600), Errors());
		run.Frames(30);
	}

	// A driver is bought for its cost in trophies, and equipped; short of trophies, "ShortTrophy".
	[Fact]
	public void BuyADriver()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = DriverTab(run);
			long trophy = PlayerDataBase.instance.trophy;
			// This must hold for a new account, or the click below would buy the driver instead of
			// showing "ShortTrophy".
			Assert.True(DriverDataBase.inst.GetDriverDataFromServerIndex(2).cost > trophy);
			run.Send("ChoiceDriver_2", "OnClick");
			run.Frames(5);
			Assert.Equal("ShortTrophy", Popup());
			run.Send("popup(Clone)", "OnCancelClick");
			run.Frames(5);

			// Read before the purchase, so the expected balance is the starting trophies less this
			// cost.
			long cost = DriverDataBase.inst.GetDriverDataFromServerIndex(1).cost;
			BuyDriver1(run);
			// Both sides are debited: with 1000 trophies and a cost of 300, the client and the
			// server each hold 700.
			Assert.Equal(trophy - cost, PlayerDataBase.instance.trophy);
			Assert.Equal(trophy - cost, account.Trophy);
			Assert.Contains(1, account.Drivers);
			Assert.Equal(1, CRSystem.instance.selectedDriver);
			Assert.Equal(1, account.SelectedDriver);
			// Buying driver 1 does not grant driver 2.
			Assert.False(CRSystem.instance.drivers[2].haveDriver);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// An owned driver is selected on the server; offline, the choice is kept in PlayerPrefs.
	[Fact]
	public void SelectADriver()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = DriverTab(run);
			BuyDriver1(run);
			run.Send("ChoiceDriver_0", "OnClick");
			run.Frames(60);
			Assert.Equal(0, CRSystem.instance.selectedDriver);
			Assert.Equal(0, account.SelectedDriver);
			Assert.Equal(0, Player.instance.driverType);

			// Offline, the choice is kept only in PlayerPrefs; the network is restored before the
			// asserts so later steps run online.
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send("ChoiceDriver_1", "OnClick");
			run.Frames(60);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.Equal(1, CRSystem.instance.selectedDriver);
			// -1 is the default, so it can only pass if the key was written.
			Assert.Equal(1, PlayerPrefs.GetInt("GSPSelectDriver", -1));
			// The server still holds the online choice made above.
			Assert.Equal(0, account.SelectedDriver);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// A random driver is drawn for gold, drawn again for the rebuy price, and equipped; short of gold, "GoldEmpty";
	// then swapped for a normal driver and a driver bought.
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
			// The first draw costs randomFirstBuyGold; the rebuy price is read from the "Price"
			// label, and long.Parse fails the test if that label is not a number.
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
			// The second rebuy is expected to be refused because of this.
			Assert.True(gold < rebuy);
			run.Send("RandomDriverUI", "OnRebuyCharacter");
			run.Frames(5);
			Assert.Equal("GoldEmpty", Popup());
			run.Send("popup(Clone)", "OnCancelClick");
			run.Frames(5);

			run.Send("RandomDriverUI", "OnDecisionCharacter");
			run.Frames(60);
			// The random driver uses two indexes: the server index goes to selectedDriver and the
			// account, the client index goes to Player.driverType.
			Assert.True(DriverDataBase.inst.randomDriverdata.isAttached);
			Assert.True(account.RandomSelected);
			Assert.Equal(account.RandomDriver, CRSystem.instance.selectedDriver);
			Assert.Equal(DriverDataBase.inst.randomDriverdata.driverData.clientIndex, Player.instance.driverType);
			Assert.True(Engine.Exceptions.Count == 0, Errors());

			// Swapped for the normal driver, then a driver bought: each is the one in use in the game and on the server.
			run.Send("ChoiceDriver_0", "OnClick");
			run.Frames(60);
			// Choosing a normal driver detaches the random one on both sides.
			Assert.False(DriverDataBase.inst.randomDriverdata.isAttached);
			Assert.False(account.RandomSelected);
			Assert.Equal(0, CRSystem.instance.selectedDriver);
			Assert.Equal(0, Player.instance.driverType);
			BuyDriver1(run);
			Assert.Equal(1, CRSystem.instance.selectedDriver);
			Assert.Equal(1, account.SelectedDriver);
			Assert.Equal(1, Player.instance.driverType);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	const string DriverPage = "LobbyDriverPage(Clone)";

	// With one driver the trade is refused ("DontTryTradeCharacter"); with two, an owned driver is traded for one not owned,
	// paying its price less the old one's trade value in trophies; short of trophies, "ShortTrophy".
	[Fact]
	public void TradeADriver()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = DriverTab(run);
			// The button is shown even when the trade will be refused.
			Assert.True(GameObject.Find("CharTradeButton") != null);
			run.Send(DriverPage, "OnDriverTradePop");
			run.Frames(5);
			// With only driver 0 owned, there is nothing to trade away.
			Assert.Equal("DontTryTradeCharacter", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			BuyDriver1(run);

			run.Send(DriverPage, "OnDriverTradePop");
			run.Frames(5);
			// Checks that server index 1 is the driver bought above, so the trade value below is
			// the right one.
			Assert.Equal("Driver01", DriverDataBase.inst.GetDriverDataFromServerIndex(1).driverName);
			// Expected price is the new driver's cost less the old one's trade value: a cost of
			// 500 and a trade value of 200 show "300".
			long cost = DriverDataBase.inst.GetDriverDataFromServerIndex(2).cost - DriverDataBase.inst.GetDriverDataFromServerIndex(1).tradeCost;
			Assert.Equal(cost.ToString(), GameObject.Find("TradePrice").GetComponent<UILabel>().text);
			run.Send("TradeCharacterEvent", "OnBuyTradeChar");
			run.Frames(5);
			Assert.Equal("TradeChar_Confirm", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(5);
			Assert.Equal("ShortTrophy", Popup());

			// Yes opens the trophy shop; the test's own call makes the store pay.
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(30);
			// The store flag is static; the finally resets it so a failed wait does not leave the
			// store paying.
			UnityEngine.Device.storePays = true;
			try
			{
				run.Send("ShopTrophyMain(Clone)", "OnTrophy2");
				run.Frames(5);
				run.Send("popup(Clone)", "OnOkClick");
				// The popup key is added to the message so a wrong popup is named on failure.
				Assert.True(run.Until(() => Popup() == "BuyCompleteTrophy", 600), Popup() + Errors());
			}
			finally { UnityEngine.Device.storePays = false; }
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(30);
			// Read after the purchase, so the expected debit counts only the trade.
			long trophy = PlayerDataBase.instance.trophy;
			Assert.True(trophy >= cost);
			run.Send("TradeCharacterEvent", "OnBuyTradeChar");
			run.Frames(5);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => Popup() == "TradeChar_TradeSuccess", 600), Popup() + Errors());
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(30);
			Assert.Equal(trophy - cost, PlayerDataBase.instance.trophy);
			Assert.Equal(trophy - cost, account.Trophy);
			// Sorted because the order of the account's drivers is not relied on: driver 0 is
			// kept, 1 traded away, 2 added.
			Assert.Equal(new[] { 0, 2 }, account.Drivers.OrderBy(d => d));
			Assert.False(CRSystem.instance.drivers[1].haveDriver);
			Assert.True(CRSystem.instance.drivers[2].haveDriver);
			Assert.Equal(2, CRSystem.instance.selectedDriver);
			Assert.Equal(2, account.SelectedDriver);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	const string EquipPage = "LobbyEquipmentPage(Clone)";

	/// <summary>
	/// Opens the equipment page from the driver page without buying anything first.
	/// </summary>
	static GameServer.Account EquipmentPage(GameRun run)
	{
		GameServer.Account account = DriverTab(run);
		run.Send(DriverPage, "OnShowEquipment");
		run.Frames(60);
		Assert.True(Engine.Exceptions.Count == 0, Errors());
		return account;
	}

	// Trophies bought in the shop with money; the test's own call makes the store pay.
	static void BuyTrophies(GameRun run, string product)
	{
		// product is the name of the shop's pack message, for example "OnTrophy2". The lobby is
		// left on the shop tab, so callers must reopen the driver tab.
		run.Send("LobbyTabButtonContents", "OnShopTab");
		run.Frames(30);
		run.Send("LobbyShopPage(Clone)", "OnTrophy");
		run.Frames(30);
		UnityEngine.Device.storePays = true;
		try
		{
			run.Send("ShopTrophyMain(Clone)", product);
			run.Frames(5);
			run.Send("popup(Clone)", "OnOkClick");
			Assert.True(run.Until(() => Popup() == "BuyCompleteTrophy", 600), Popup() + Errors());
		}
		finally { UnityEngine.Device.storePays = false; }
		run.Send("popup(Clone)", "OnOkClick");
		run.Frames(30);
	}

	// Draws an item for trophies from the equipment page.
	static void DrawForTrophies(GameRun run)
	{
		run.Send(EquipPage, "OnEquipmentGotchaPop");
		run.Frames(5);
		run.Send("EquipItemGotchaPopup(Clone)", "OnPremiumGotcha");
		// The success popup is the sign that the draw finished; 90 more frames pass before it is
		// closed.
		Assert.True(run.Until(() => GameObject.Find("EquipItemGotchaSuccessPopup(Clone)") != null, 60), Popup() + Errors());
		run.Frames(90);
		run.Send("EquipItemGotchaSuccessPopup(Clone)", "OnOK");
		run.Frames(30);
	}

	/// <summary>
	/// Buys trophies first, then goes back through the driver tab, because the shop purchase leaves
	/// the equipment page.
	/// </summary>
	static GameServer.Account EquipmentPageWithTrophies(GameRun run, string product)
	{
		GameServer.Account account = DriverTab(run);
		BuyTrophies(run, product);
		run.Send("LobbyTabButtonContents", "OnDriverTab");
		run.Frames(30);
		run.Send(DriverPage, "OnShowEquipment");
		run.Frames(60);
		Assert.True(Engine.Exceptions.Count == 0, Errors());
		return account;
	}

	/// <summary>
	/// Rows are named by index padded to four digits: Row(3) finds "0003_EquipItem". Returns null
	/// when that row is not in the scene.
	/// </summary>
	static EquipItemScroll Row(int i) { return GameObject.Find(string.Format("{0:D4}_EquipItem", i))?.GetComponent<EquipItemScroll>(); }

	// The inventory lists the drawn items; one is equipped in the first slot (its tooltip shows it while pressed), another sold for SellCostDB's price of its grade.
	[Fact]
	public void EquipAndSellItems()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = EquipmentPageWithTrophies(run, "OnTrophy2");
			DrawForTrophies(run);
			DrawForTrophies(run);
			Assert.Equal(2, CRSystem.instance.equipItemInven.GetEquipItemCount());
			Assert.NotNull(Row(1));

			// The item is read before equipping, since equipping takes it out of the inventory
			// list.
			string equipped = Row(0).SID;
			run.Send(Row(0).name, "OnEquip");
			run.Frames(60);
			Assert.Equal(equipped, PlayerDataBase.instance.GetEquipItemBySlot(EquipSlotDefines.eSlotType.Slot_sub1).SID);
			GameServer.Equip onServer = account.Equips.Single(e => e.Key == equipped);
			// The server records the equip as driver 0, slot 0.
			Assert.Equal((0, 0), (onServer.Driver, onServer.Slot));
			// An equipped item no longer counts in the inventory: 2 before, 1 after.
			Assert.Equal(1, CRSystem.instance.equipItemInven.GetEquipItemCount());
			EquipItemDynamicData worn = PlayerDataBase.instance.GetEquipItemBySlot(EquipSlotDefines.eSlotType.Slot_sub1);
			EquipSlotTooltip tooltip = GameObject.Find("EquipSlot/Tooltip").GetComponent<EquipSlotTooltip>();
			run.Send("EquipSlot", "OnTooltip_Slot1");
			// The tooltip shows only while the slot is pressed; OnRelease hides it.
			Assert.True(tooltip.tooltipObj[0].activeSelf);
			Assert.Equal((worn.staticData.itemName, worn.staticData.mainOption.Description + " " + worn.GetMainOptionValueDesc()), (tooltip.m_itemName[0].text, tooltip.m_mainoption[0].text));
			run.Send("EquipSlot", "OnRelease");
			Assert.False(tooltip.tooltipObj[0].activeSelf);

			// After equipping, row 0 holds the one remaining item.
			EquipItemScroll row = Row(0);
			string sold = row.SID;
			EquipItemDynamicData item = CRSystem.instance.equipItemInven.GetItembyIdx(sold);
			// Expected gold is the current gold plus the sell price for the item's grade, taken
			// from m_SellCost indexed by that grade.
			long gold = PlayerDataBase.instance.gold + EquipItem.EquipItemDataBase.instance.m_SellCostDB.m_SellCost[(int)item.itemGrade];
			run.Send(row.name, "OnSell");
			run.Frames(5);
			Assert.Equal("Equip_sell", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(60);
			Assert.Equal(gold, PlayerDataBase.instance.gold);
			Assert.Equal(gold, account.Gold);
			Assert.DoesNotContain(account.Equips, e => e.Key == sold);
			Assert.Equal(0, CRSystem.instance.equipItemInven.GetEquipItemCount());
			// With the last item sold, no row 0 remains.
			Assert.Null(Row(0));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The inventory grows by the server's step for ExtendInvenTrophy; the second slot opens for ExtendSlotTrophy; short of trophies, "ShortTrophy".
	[Fact]
	public void ExpandTheInventoryAndUnlockTheSecondSlot()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = EquipmentPage(run);
			EquipItem.EquipItemCost cost = EquipItem.EquipItemDataBase.instance.m_EquipItemCost;
			long trophy = PlayerDataBase.instance.trophy;
			// Read before the purchase so the growth can be checked; the step size comes from the
			// server's InventorySpace.
			int space = CRSystem.instance.equipItemInven.inventorycount;
			run.Send(EquipPage, "OnBuyInvenLimit");
			run.Frames(5);
			Assert.Equal("BuyInvenLimit", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(60);
			trophy -= cost.ExtendInvenTrophy;
			Assert.Equal(trophy, PlayerDataBase.instance.trophy);
			Assert.Equal(trophy, account.Trophy);
			Assert.Equal(account.InventorySpace, CRSystem.instance.equipItemInven.inventorycount);
			Assert.True(CRSystem.instance.equipItemInven.inventorycount > space);

			// Must hold after the extension, or the unlock below would succeed instead of showing
			// "ShortTrophy".
			Assert.True(trophy < cost.ExtendSlotTrophy);
			run.Send("EquipSlot", "OnClickUnlock");
			run.Frames(5);
			Assert.Equal("ShortTrophy", Popup());
			run.Send("popup(Clone)", "OnCancelClick");
			Assert.Equal(EquipSlotDefines.eSlotState.Lock, PlayerDataBase.instance.GetSlotState(EquipSlotDefines.eSlotType.Slot_sub2));

			// The smaller pack is enough for the slot; trophies are read again after it.
			BuyTrophies(run, "OnTrophy0");
			run.Send("LobbyTabButtonContents", "OnDriverTab");
			run.Frames(30);
			run.Send(DriverPage, "OnShowEquipment");
			run.Frames(60);
			trophy = PlayerDataBase.instance.trophy;
			run.Send("EquipSlot", "OnClickUnlock");
			run.Frames(5);
			Assert.Equal("UnlockSlot", Popup());
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(60);
			Assert.Equal(EquipSlotDefines.eSlotState.UnLock, PlayerDataBase.instance.GetSlotState(EquipSlotDefines.eSlotType.Slot_sub2));
			Assert.Equal(trophy - cost.ExtendSlotTrophy, PlayerDataBase.instance.trophy);
			Assert.Equal(trophy - cost.ExtendSlotTrophy, account.Trophy);
			Assert.Contains("0:1", account.OpenSlots);
			Assert.True(GameObject.Find("UnlockSlot2") != null && GameObject.Find("LockSlot2") == null);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Each draw for trophies adds the server's item to the inventory for GotchaTrophy, its row showing the main option's
	// value; a gold draw needs more gold than GotchaGold ("GoldEmpty"); with the inventory full, "EquipItemInvenFull".
	[Fact]
	public void DrawEquipment()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = EquipmentPageWithTrophies(run, "OnTrophy4");
			EquipItem.EquipItemCost cost = EquipItem.EquipItemDataBase.instance.m_EquipItemCost;
			// With this much gold or less, the gold draw is refused.
			Assert.True(PlayerDataBase.instance.gold <= cost.GotchaGold);
			run.Send(EquipPage, "OnEquipmentGotchaPop");
			run.Frames(5);
			run.Send("EquipItemGotchaPopup(Clone)", "OnGoldGotcha");
			run.Frames(5);
			Assert.Equal("GoldEmpty", Popup());
			run.Send("popup(Clone)", "OnCancelClick");
			run.Send("EquipItemGotchaPopup(Clone)", "OnExit");
			run.Frames(10);

			long trophy = PlayerDataBase.instance.trophy;
			int space = CRSystem.instance.equipItemInven.inventorycount;
			// Exactly one draw per free space, so the inventory ends full: 20 spaces at 10
			// trophies each cost 200.
			for (int i = 0; i < space; i++)
				DrawForTrophies(run);
			trophy -= space * cost.GotchaTrophy;
			Assert.Equal(trophy, PlayerDataBase.instance.trophy);
			Assert.Equal(trophy, account.Trophy);
			Assert.Equal(space, account.Equips.Count);
			foreach (GameServer.Equip e in account.Equips)
				Assert.Equal(e.ItemNo, CRSystem.instance.equipItemInven.GetItembyIdx(e.Key).index);
			Assert.NotNull(Row(space - 1));
			EquipItemDynamicData drawn = CRSystem.instance.equipItemInven.GetItembyIdx(Row(0).SID);
			Assert.Equal(drawn.staticData.mainOption.Description + " " + drawn.GetMainOptionValueDesc(), Row(0).itemMainoptionLabel.text);

			run.Send(EquipPage, "OnEquipmentGotchaPop");
			run.Frames(5);
			Assert.Equal("EquipItemInvenFull", Popup());
			// With a full inventory the draw popup never opens, and no item is added.
			Assert.Null(GameObject.Find("EquipItemGotchaPopup(Clone)"));
			Assert.Equal(space, account.Equips.Count);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	/// <summary>
	/// Single fails the test when no active row, or more than one, shows the item; inactive rows
	/// are skipped.
	/// </summary>
	static EquipItemScroll RowOf(string sid)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(EquipItemScroll)).Cast<EquipItemScroll>().Single(r => r.SID == sid && r.gameObject.activeInHierarchy);
	}

	// A base and a material item registered on the reinforce tab bring the server's rate and cost; reinforcing pays the cost,
	// uses up the material and sets the base item's level from the server.
	[Fact]
	public void ReinforceAnItem()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = EquipmentPageWithTrophies(run, "OnTrophy2");
			DrawForTrophies(run);
			DrawForTrophies(run);
			// Sorted by grade, so the base is the lowest grade and the material is of equal or
			// higher grade.
			var items = account.Equips.OrderBy(e => CRSystem.instance.equipItemInven.GetItembyIdx(e.Key).itemGrade).ToList();
			string baseItem = items[0].Key, material = items[1].Key;
			run.Send(EquipPage, "OnItemReinforceTab");
			run.Frames(10);
			run.Send(RowOf(baseItem).name, "OnRegister");
			run.Frames(10);
			run.Send(RowOf(material).name, "OnRegister");
			run.Frames(60);
			EquipmentReinforceInfoUI info = GameObject.Find("ReinforceInfo").GetComponent<EquipmentReinforceInfoUI>();
			Assert.True(info.reinforceBtn.isEnabled, Errors());
			// The reinforce cost is 100 gold.
			Assert.Equal(100, int.Parse(info.reinforceCost.text));
			long gold = PlayerDataBase.instance.gold - 100;

			run.Send("ReinforceInfo", "OnReinforce");
			// The result popup must show within 30 frames; the 120 frames after it pass before it
			// is closed.
			Assert.True(run.Until(() => GameObject.Find("ReinforceResultPopup(Clone)") != null, 30), Errors());
			run.Frames(120);
			run.Send("ReinforceResultPopup(Clone)", "OnExit");
			run.Frames(60);
			Assert.Equal(gold, PlayerDataBase.instance.gold);
			Assert.Equal(gold, account.Gold);
			Assert.DoesNotContain(account.Equips, e => e.Key == material);
			Assert.Null(CRSystem.instance.equipItemInven.GetItembyIdx(material));
			Assert.Equal(account.Equips.Single(e => e.Key == baseItem).Reinforce, CRSystem.instance.equipItemInven.GetItembyIdx(baseItem).reinforceLV);
			Assert.Equal(1, account.Equips.Single(e => e.Key == baseItem).Reinforce);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Its mistake: an item at the highest reinforce level is refused as the base ("EquipItemMaxLV").
	[Fact]
	public void AnItemAtMaxLevelIsRefused()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = EquipmentPageWithTrophies(run, "OnTrophy4");
			// Extending the inventory first leaves room for more materials.
			run.Send(EquipPage, "OnBuyInvenLimit");
			run.Frames(5);
			run.Send("popup(Clone)", "OnOkClick");
			run.Frames(60);
			// Stops when trophies fall to GotchaTrophy or below, or when the inventory is full.
			while (PlayerDataBase.instance.trophy > EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaTrophy
				&& CRSystem.instance.equipItemInven.GetEquipItemCount() < CRSystem.instance.equipItemInven.inventorycount)
				DrawForTrophies(run);
			Func<string, EquipItemDefines.eItemGrade> grade = key => CRSystem.instance.equipItemInven.GetItembyIdx(key).itemGrade;
			string baseItem = account.Equips.OrderBy(e => grade(e.Key)).First().Key;
			run.Send(EquipPage, "OnItemReinforceTab");
			run.Frames(10);
			run.Send(RowOf(baseItem).name, "OnRegister");
			run.Frames(10);
			GameServer.Equip onServer = account.Equips.Single(e => e.Key == baseItem);
			// A reinforce may not raise the level, so the loop runs on the server's level. First
			// throws when the materials run out, which ends the test.
			while (onServer.Reinforce < GameServer.Server.MaxReinforce)
			{
				// Materials of a lower grade than the base are never used.
				string material = account.Equips.First(e => e.Key != baseItem && grade(e.Key) >= grade(baseItem)).Key;
				run.Send(RowOf(material).name, "OnRegister");
				run.Frames(60);
				run.Send("ReinforceInfo", "OnReinforce");
				Assert.True(run.Until(() => GameObject.Find("ReinforceResultPopup(Clone)") != null, 30), Errors());
				run.Frames(120);
				run.Send("ReinforceResultPopup(Clone)", "OnExit");
				run.Frames(60);
				Assert.True(Engine.Exceptions.Count == 0, Errors());
			}
			Assert.Equal(GameServer.Server.MaxReinforce, CRSystem.instance.equipItemInven.GetItembyIdx(baseItem).reinforceLV);
			// Clears the base slot so the item at the highest level can be offered again as the
			// base.
			run.Send("ReinforceInfo", "OnBaseSlot");
			run.Frames(10);
			run.Send(RowOf(baseItem).name, "OnRegister");
			run.Frames(5);
			Assert.Equal("EquipItemMaxLV", Popup());
			EquipmentReinforceInfoUI info = GameObject.Find("ReinforceInfo").GetComponent<EquipmentReinforceInfoUI>();
			// The refused item is not put into the base slot.
			Assert.Null(info.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eBaseItem));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
