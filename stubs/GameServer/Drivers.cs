// Stand-in for the game server: drivers (characters), their trades, and the equipment items and slots.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int RandomDriverGold = 3000, RandomDriverRebuyGold = 1500, MaxReinforce = 5, SlotsPerDriver = 2;

	void AddDrivers()
	{
		On("/user/character/list/", (a, r) =>
		{
			var list = Rows(a.Drivers, d => new JsonObject { ["characterNo"] = d + 1, ["characterType"] = 0, ["isSelected"] = !a.RandomSelected && d == a.SelectedDriver });
			if (a.RandomDriver >= 0) list.Add(new JsonObject { ["characterNo"] = a.RandomDriver + 1, ["characterType"] = 1, ["isSelected"] = a.RandomSelected });
			return new JsonObject { ["characters"] = list };
		});
		On("/user/character/select/", (a, r) =>
		{
			int driver = (int)r["characterNo"] - 1;
			if (!a.Drivers.Contains(driver)) throw new ServerError("SVC_4001");
			a.SelectedDriver = driver;
			a.RandomSelected = false;
			return new JsonObject();
		});
		On("/user/character/random/select/", (a, r) =>
		{
			if ((int)r["characterNo"] - 1 != a.RandomDriver) throw new ServerError("SVC_4001");
			a.RandomSelected = (bool?)r["equip"] ?? true;
			return new JsonObject();
		});
		On("/shop/character/buy/", (a, r) =>
		{
			int driver = (int)r["characterNo"] - 1;
			JsonObject row = DriverRow(driver);
			if (a.Drivers.Contains(driver) || (bool)row["random"]) throw new ServerError("SVC_4002");
			Spend(ref a.Trophy, (long)row["DriverCost"], "SVC_5015");
			a.Drivers.Add(driver);
			// The game equips a driver it has bought without asking to select it.
			a.SelectedDriver = driver;
			return new JsonObject { ["remainTrophyCnt"] = a.Trophy, ["missions"] = new JsonArray() };
		});
		On("/shop/character/random/buy/", (a, r) =>
		{
			bool retry = (bool?)r["retry"] ?? false;
			Spend(ref a.Gold, retry ? RandomDriverRebuyGold : RandomDriverGold, "SVC_5002");
			var randoms = DriverRows().Where(d => (bool)d["random"]).ToList();
			a.RandomDriver = (int)randoms[m_Random.Next(randoms.Count)]["ServerIndex"];
			return new JsonObject { ["characterNo"] = a.RandomDriver + 1, ["remainGoldAmt"] = a.Gold, ["rebuyGoldAmt"] = RandomDriverRebuyGold };
		});
		On("/shop/Character/Buy/CharacterRewardBuyInfo/", (a, r) => new JsonObject
		{
			["characterRewardList"] = Rows(DriverRows().Where(d => (bool)d["isTrade"] && !a.Drivers.Contains((int)d["ServerIndex"])),
				d => new JsonObject { ["characterNo"] = (int)d["ServerIndex"] + 1, ["characterName"] = (string)d["DriverName"], ["Buy_trophy_cnt"] = (int)d["tradeCost"] }),
		});
		On("/shop/Character/Buy/CharacterRewardSellInfo/", (a, r) => new JsonObject
		{
			["myCharacterSellList"] = Rows(a.Drivers.Where(d => d != 0).Select(DriverRow), d => new JsonObject
			{
				["characterNo"] = (int)d["ServerIndex"] + 1, ["characterName"] = (string)d["DriverName"], ["fixed_sell_trophy_cnt"] = (int)d["tradeCost"],
				["sell_reward_trophy_cnt"] = 0, ["reward_sell_trophy_cnt"] = 0, ["cur_trophy_cnt"] = a.Trophy,
			}),
		});
		// A driver is traded for another: the new one costs its price less what the old one is worth (its tradeCost), at least 0.
		On("/shop/Character/Buy/CharacterRewardBuy/", (a, r) =>
		{
			int sell = (int)r["sellDriverNo"] - 1, buy = (int)r["buyDriverNo"] - 1;
			if (a.Drivers.Count < 2 || !a.Drivers.Contains(sell) || a.Drivers.Contains(buy)) throw new ServerError("SVC_4003");
			JsonObject row = DriverRow(buy);
			Spend(ref a.Trophy, Math.Max(0, (long)row["DriverCost"] - (long)DriverRow(sell)["tradeCost"]), "SVC_5015");
			a.Drivers.Remove(sell);
			a.Drivers.Add(buy);
			if (a.SelectedDriver == sell) a.SelectedDriver = buy;
			return new JsonObject { ["characterNo"] = buy + 1, ["remainTrophyCnt"] = a.Trophy };
		});

		On("/user/character/slot/info/", (a, r) =>
		{
			int driver = (int)r["driverNo"] - 1;
			return new JsonObject { ["slots"] = Rows(Enumerable.Range(0, SlotsPerDriver), s => SlotJson(a, driver, s)) };
		});
		On("/user/character/slot/buy/", (a, r) =>
		{
			string slot = SlotKey((int)r["driverNo"] - 1, (int)r["slotNo"] - 1);
			if (a.OpenSlots.Contains(slot)) throw new ServerError("SVC_8103");
			Spend(ref a.Trophy, (long)EquipCost("ExtendSlot"), "SVC_5015");
			a.OpenSlots.Add(slot);
			return new JsonObject { ["remainTrophyCnt"] = a.Trophy };
		});
		On("/user/character/inventory/info/", (a, r) => new JsonObject { ["inventorySpaceCnt"] = a.InventorySpace, ["equipItemCnt"] = Inventory(a).Count() });
		On("/user/character/inventory/buy/", (a, r) =>
		{
			Spend(ref a.Trophy, (long)EquipCost("ExtendInven"), "SVC_5015");
			a.InventorySpace += 5;
			return new JsonObject { ["invetorySpaceCnt"] = a.InventorySpace, ["remainTrophyCnt"] = a.Trophy };
		});
		On("/user/character/equip/info/", (a, r) => new JsonObject { ["equips"] = Rows(Inventory(a), e => EquipJson(e, "equipItemNokey")) });
		On("/user/character/equip/", (a, r) =>
		{
			int driver = (int)r["driverNo"] - 1, slot = (int)r["slotNo"] - 1;
			if (slot > 0 && !a.OpenSlots.Contains(SlotKey(driver, slot))) throw new ServerError("SVC_8104");
			Equip item = OwnEquip(a, (string)r["equipItemNoKey"]);
			foreach (Equip e in a.Equips.Where(e => e.Driver == driver && e.Slot == slot)) e.Driver = e.Slot = -1;
			item.Driver = driver;
			item.Slot = slot;
			return new JsonObject();
		});
		On("/user/character/equip/buy/", (a, r) =>
		{
			Equip item = OwnEquip(a, (string)r["equipItemNoKey"]);
			a.Equips.Remove(item);
			a.Gold += SellPrice(item);
			return new JsonObject { ["remainGoldAmt"] = a.Gold };
		});
		// type 1 draws for gold, type 2 for trophies; the item and its options come at random from data/EquipItemDataBase.
		On("/user/character/equip/gatya/", (a, r) =>
		{
			if (Inventory(a).Count() >= a.InventorySpace) throw new ServerError("SVC_5003");
			if ((int)r["type"] == 2) Spend(ref a.Trophy, (long)EquipCost("GotchaTrophy"), "SVC_5015");
			else Spend(ref a.Gold, (long)EquipCost("GotchaGold"), "SVC_5002");
			var rows = Data("EquipItemDataBase")["EquipItemDataArray"].AsArray();
			JsonNode row = rows[m_Random.Next(rows.Count)];
			var item = new Equip { Key = "E" + a.NextEquipKey++, ItemNo = (int)row["Index"], Option1 = (int)row["SubOptionID_1"], Option2 = (int)row["SubOptionID_2"] };
			a.Equips.Add(item);
			JsonObject answer = EquipJson(item, "equipItemNoKey");
			answer["remainGoldAmt"] = a.Gold;
			answer["remainTrophyCnt"] = a.Trophy;
			return answer;
		});
		// stepCd 1 asks the rate and cost; any other step reinforces with the material item, which is used up.
		// optionNo1 is a sub-option that a reinforce adds; this server adds none.
		On("/user/character/equip/reinforce/", (a, r) =>
		{
			Equip item = OwnEquip(a, (string)r["baseItemNoKey"]);
			Equip material = OwnEquip(a, (string)r["meterialItemNoKey"]);
			if (item == material) throw new ServerError("SVC_8105");
			if (item.Reinforce >= MaxReinforce) throw new ServerError("SVC_8101");
			int percent = 100 - 5 * item.Reinforce, cost = 100 * (item.Reinforce + 1);
			bool success = false;
			if ((int)r["stepCd"] != 1)
			{
				Spend(ref a.Gold, cost, "SVC_5002");
				a.Equips.Remove(material);
				success = m_Random.Next(100) < percent;
				if (success) item.Reinforce++;
			}
			return new JsonObject
			{
				["reinforcePercent"] = percent, ["reinforceCost"] = cost, ["reinforceFlag"] = success,
				["reinforceLevel"] = item.Reinforce, ["remainGoldAmt"] = a.Gold, ["optionNo1"] = 0,
			};
		});
	}

	IEnumerable<JsonObject> DriverRows() => Data("DriverDataBase")["DriverDataBase"]["DriverDataArray"].AsArray().Select(d => d.AsObject());

	JsonNode EquipCost(string key) => Data("EquipItemDataBase")["EquipItemCost"][key];

	// The inventory holds the items that no driver wears.
	static IEnumerable<Equip> Inventory(Account a) => a.Equips.Where(e => e.Driver < 0);

	static string SlotKey(int driver, int slot) => driver + ":" + slot;

	static Equip OwnEquip(Account a, string key) => a.Equips.FirstOrDefault(e => e.Key == key) ?? throw new ServerError("SVC_8100");

	string Grade(Equip e) => (string)Data("EquipItemDataBase")["EquipItemDataArray"].AsArray().First(x => (int)x["Index"] == e.ItemNo)["ItemGrade"];

	long SellPrice(Equip e) => (long)Data("EquipItemDataBase")["SellCostDB"][Grade(e)];

	JsonObject EquipJson(Equip e, string keyName) => new JsonObject
	{
		[keyName] = e.Key, ["equipItemNo"] = e.ItemNo, ["optionNo1"] = e.Option1, ["optionNo2"] = e.Option2,
		["reinforceLevel"] = e.Reinforce, ["equipItemName"] = "EquipItem_" + e.ItemNo, ["saleGoldAmt"] = SellPrice(e),
		["grade"] = Grade(e), ["typeIvalue"] = e.ItemNo,
	};

	JsonNode SlotJson(Account a, int driver, int slot)
	{
		Equip e = a.Equips.FirstOrDefault(x => x.Driver == driver && x.Slot == slot);
		return new JsonObject
		{
			["driverNo"] = driver + 1, ["slotNo"] = slot + 1, ["slotOpen"] = slot == 0 || a.OpenSlots.Contains(SlotKey(driver, slot)),
			["equipItemNo"] = e?.ItemNo ?? 0, ["equipItemNoKey"] = e?.Key ?? "", ["reinforce"] = e?.Reinforce ?? 0,
			["equipItemName"] = e == null ? "" : "EquipItem_" + e.ItemNo, ["typeIvalue"] = e?.ItemNo ?? 0,
			["grade"] = e == null ? "" : Grade(e), ["optionNo1"] = e?.Option1 ?? 0, ["optionNo2"] = e?.Option2 ?? 0,
		};
	}
}
