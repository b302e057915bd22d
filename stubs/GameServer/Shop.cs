// Stand-in for the game server: race items, the tool box, trophy exchanges for gold and tires, and packages.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int MaxItemCount = 99, MaxTireStock = 999, ToolBox = 4, ToolBoxRebuyPrice = 300;
	// Item prices as the shop shows them (itemCode: BestOil 1, Nos 2, FrontSensor 3, ToolBox 4, OneShot 5, Emergency 6, Turbo 7).
	public static readonly Dictionary<int, long> ItemPrices = new Dictionary<int, long> { [1] = 450, [2] = 800, [3] = 350, [4] = 600, [5] = 500, [6] = 1500, [7] = 300 };
	// exchangeNo: (trophies paid, gold or tires given).
	public static readonly Dictionary<int, (long trophy, long qty)> GoldExchange = new Dictionary<int, (long, long)>
	{
		[3] = (5, 2500), [4] = (10, 6000), [9] = (20, 14000), [10] = (30, 24000), [11] = (50, 45000), [12] = (100, 100000),
	};
	public static readonly Dictionary<int, (long trophy, long qty)> TireExchange = new Dictionary<int, (long, long)>
	{
		[1] = (5, 5), [2] = (10, 12), [5] = (20, 30), [6] = (30, 50), [7] = (50, 90), [8] = (100, 200),
	};

	void AddShop()
	{
		On("/shop/item/list/", (a, r) => ItemList(a));
		// The tool box draws a random bundle (19..50) of two tool-box items, held until a race spends it; a retry draws again for the rebuy price.
		On("/shop/item/buy/season2/", (a, r) =>
		{
			int code = (int)r["itemCode"];
			bool retry = (bool?)r["retry"] ?? false;
			if (!ItemPrices.TryGetValue(code, out long price)) throw new ServerError("SVC_5001");
			if (!retry && a.Items.GetValueOrDefault(code) >= MaxItemCount) throw new ServerError("SVC_5003");
			Spend(ref a.Gold, retry ? a.ToolBoxRebuyGold : price, "SVC_5002");
			int toolbox = -1;
			if (code == ToolBox)
			{
				toolbox = a.ToolBoxDraw = m_Random.Next(19, 51);
				if (retry) { a.ToolBoxRetry++; a.ToolBoxRebuyGold += 100; }
			}
			else if (!retry) a.Items[code] = a.Items.GetValueOrDefault(code) + 1;
			return Missions(new JsonObject { ["toolboxItemNo"] = toolbox, ["rebuyGoldAmt"] = a.ToolBoxRebuyGold, ["remainGoldAmt"] = a.Gold });
		});
		On("/play/item/use/", (a, r) =>
		{
			int code = (int)r["itemCode"];
			if (a.Items.GetValueOrDefault(code) <= 0) throw new ServerError("SVC_5004");
			a.Items[code]--;
			return new JsonObject { ["itemCode"] = code, ["itemCount"] = a.Items[code], ["missions"] = new JsonArray() };
		});
		On("/play/item/buyuse/", (a, r) =>
		{
			if (!ItemPrices.TryGetValue((int)r["itemCode"], out long price)) throw new ServerError("SVC_5001");
			Spend(ref a.Gold, price, "SVC_5002");
			return new JsonObject { ["missions"] = new JsonArray() };
		});
		OnOpen("/shop/gold/exchange/info", (a, r) => ExchangeInfo(GoldExchange));
		OnOpen("/shop/tire/exchange/info", (a, r) => ExchangeInfo(TireExchange));
		OnOpen("/shop/trophy/exchange/info", (a, r) => new JsonObject { ["exchangeInfo"] = new JsonArray() });
		On("/shop/gold/exchange/", (a, r) =>
		{
			if (!GoldExchange.TryGetValue((int)r["exchangeNo"], out var ex)) throw new ServerError("SVC_5001");
			Spend(ref a.Trophy, ex.trophy, "SVC_5015");
			a.Gold += ex.qty;
			return Missions(new JsonObject { ["remainGoldAmt"] = a.Gold, ["remainTrophyCnt"] = a.Trophy });
		});
		On("/shop/tire/exchange/", (a, r) =>
		{
			if (!TireExchange.TryGetValue((int)r["exchangeNo"], out var ex)) throw new ServerError("SVC_5001");
			if (a.Tires + ex.qty > MaxTireStock) throw new ServerError("SVC_8003");
			Spend(ref a.Trophy, ex.trophy, "SVC_5015");
			a.Tires += ex.qty;
			return new JsonObject { ["remainTireCnt"] = a.Tires, ["remainTrophyCnt"] = a.Trophy };
		});
		// The game reads back the gold and the cars for package 1, also the drivers for 2, no balance for 7 and 8: package 1
		// gives the first car not owned for its gold price, 2 also the first driver not owned; 7 gives three of each race
		// item, 8 three best oils.
		On("/shop/package/buy/", (a, r) =>
		{
			int no = (int)r["packageNo"];
			if (no == 1 || no == 2)
			{
				JsonObject car = CarRows().FirstOrDefault(c => (long)c["CostGold"] > 0 && !Owns(a, (int)c["CarIndex"] + 1)) ?? throw new ServerError("SVC_3002");
				Spend(ref a.Gold, (long)car["CostGold"], "SVC_5002");
				AddCar(a, (int)car["CarIndex"] + 1, (string)car["StartCarClassType"]);
				if (no == 2) a.Drivers.AddRange(DriverRows().Where(d => !(bool)d["random"]).Select(d => (int)d["ServerIndex"]).Except(a.Drivers).Take(1));
			}
			else if (no == 7 || no == 8)
				foreach (int code in no == 7 ? new[] { 2, 3, 5, 6, 7 } : new[] { 1 })
					a.Items[code] = Math.Min(MaxItemCount, a.Items.GetValueOrDefault(code) + 3);
			else throw new ServerError("SVC_5001");
			return new JsonObject { ["packageType"] = no, ["remainGoldAmt"] = a.Gold, ["remainTrophyCnt"] = a.Trophy, ["missions"] = new JsonArray() };
		});
	}

	// A held box is listed as its draw; while one is held it can be re-rolled (a retry count above 0) for the rebuy price,
	// else the shop's box costs the box's price.
	JsonObject ItemList(Account a) => new JsonObject
	{
		["toolboxRetryCount"] = a.ToolBoxDraw > 0 ? 1 : 0, ["toolboxRebuyGoldAmt"] = a.ToolBoxDraw > 0 ? a.ToolBoxRebuyGold : ItemPrices[ToolBox],
		["items"] = Rows(a.Items.Append(new KeyValuePair<int, int>(a.ToolBoxDraw, 1)).Where(i => i.Key > 0), i => new JsonObject { ["itemCode"] = i.Key, ["itemCount"] = i.Value }),
	};

	static JsonObject ExchangeInfo(Dictionary<int, (long, long)> table) => new JsonObject
	{
		["exchangeInfo"] = Rows(table, e => new JsonObject { ["exchangeNo"] = e.Key.ToString(), ["isDiscount"] = false, ["buyQty"] = e.Value.Item2 }),
	};
}
