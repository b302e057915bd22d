// Stand-in for the game server: race start and finish, time attack, bosses, and the offline records synced later.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int BossUnlockMax = 300;

	void AddRace()
	{
		// A race costs a tire; a test drive (isTrial) costs none.
		On("/play/game/start/", (a, r) =>
		{
			bool trial = (bool?)r["isTrial"] ?? false;
			if (!trial)
			{
				RecoverTires(a);
				Spend(ref a.Tires, 1, "SVC_2001");
			}
			a.RaceSeq++;
			var items = Rows(a.Items.Where(i => i.Value > 0), i => new JsonObject { ["itemCode"] = i.Key, ["itemCount"] = i.Value, ["autoUse"] = false, ["used"] = false });
			// The tool box's draw goes into the race and is spent: the next box is a new one, at the box's price.
			if (!trial && a.ToolBoxDraw > 0)
			{
				items.Add(new JsonObject { ["itemCode"] = a.ToolBoxDraw, ["itemCount"] = 1, ["autoUse"] = true, ["used"] = false });
				a.ToolBoxDraw = a.ToolBoxRetry = 0;
				a.ToolBoxRebuyGold = ToolBoxRebuyPrice;
			}
			return new JsonObject
			{
				["raceValue"] = a.RaceSeq, ["starCount"] = 0, ["starPercent"] = 0, ["missions"] = new JsonArray(), ["items"] = items,
				["isLetterEventOn"] = Features.GetValueOrDefault("LetterEvent"),
			};
		});
		// The finish report: the record keeps it whole, with the distance (ht) added up and the gold taken (yy) credited.
		On("/play/ff/", (a, r) =>
		{
			a.PlayCount++;
			a.TotalDistance += (long?)r["ht"] ?? 0;
			a.Gold += (long?)r["yy"] ?? 0;
			a.LastFinish = r.DeepClone().AsObject();
			KeepBestScore(a, (string)r["mg"], r["os"]);
			// A boss race (mg "B") costs 2 tires, as in the game; its start names no mode, so the second is taken here.
			if ((string)r["mg"] == "B") a.Tires = Math.Max(0, a.Tires - 1);
			a.Finishes.Add(a.LastFinish);
			return new JsonObject
			{
				["tt"] = a.TotalDistance, ["mt"] = (long?)r["mt"] ?? 0, ["cm"] = 0, ["nd"] = 0,
				["rs"] = new JsonArray(), ["ms"] = new JsonArray(), ["Achievements"] = new JsonArray(),
			};
		});
		On("/TimeAttack/game/finish/", (a, r) =>
		{
			a.PlayCount++;
			a.TotalDistance += (long?)r["distance"] ?? 0;
			a.Gold += (long?)r["gold"] ?? 0;
			long time = (long?)r["score"] ?? 0;
			KeepBestTime(a, time);
			// The grade's prize: the first band after the first row that holds the time, else the first row.
			JsonArray grades = Data("TimeAttackRankDB")["TimeAttackRankDB"]["TimeAttackRankDataArray"].AsArray();
			a.Gold += (long)(grades.Skip(1).FirstOrDefault(g => time != 0 && (int)g["overTime"] <= time && time < (int)g["underTime"]) ?? grades[0])["prize"];
			a.LastFinish = r.DeepClone().AsObject();
			return new JsonObject { ["remainGoldAmt"] = a.Gold, ["remainTireCnt"] = a.Tires, ["rewardCarNo"] = 0 };
		});
		On("/user/boss/get/", (a, r) => new JsonObject
		{
			["hiddenBossPoint"] = a.HiddenBossPoint,
			["bosses"] = Rows(BossTypes(), b => new JsonObject { ["bossType"] = b, ["point"] = a.BossPoints.GetValueOrDefault(b) }),
		});
		// Boss points add up to BossUnlockMax; a boss reaching it for the first time unlocks its reward car.
		On("/user/boss/star/reward/", (a, r) =>
		{
			a.HiddenBossPoint = (int?)r["hiddenBossPoint"] ?? a.HiddenBossPoint;
			var wins = new JsonArray();
			foreach (JsonNode win in r["bossWinInfo"] as JsonArray ?? new JsonArray())
			{
				int boss = (int)win["bossType"];
				int before = a.BossPoints.GetValueOrDefault(boss);
				int now = Math.Min(BossUnlockMax, before + (int)win["point"]);
				a.BossPoints[boss] = now;
				bool unlocked = before < BossUnlockMax && now >= BossUnlockMax;
				if (unlocked) UnlockBossCar(a, boss);
				wins.Add(new JsonObject { ["curPoint"] = now, ["unlockMissionFlag"] = unlocked });
			}
			int stars = (int?)r["starCount"] ?? 0;
			a.BossScore = Math.Max(a.BossScore, stars);
			if (stars > 0) a.Items[1] = Math.Min(MaxItemCount, a.Items.GetValueOrDefault(1) + stars);
			return new JsonObject
			{
				["starRewardFlag"] = stars > 0, ["itemGroup"] = 1, ["itemCode"] = 1, ["qty"] = stars,
				["equipItemNo"] = 0, ["equipItemName"] = "", ["grade"] = "", ["optionNo1"] = 0, ["optionNo2"] = 0,
				["bossWinInfo"] = wins, ["promotionFlag"] = false,
			};
		});

		// Offline records carry a rising sync key; one at or below the last key taken is already counted.
		On("/offLine/buy/item/sync", (a, r) =>
		{
			if (Synced(a, r["syncKeyValue"])) return new JsonObject();
			int code = (int)r["itemNo"];
			if (ItemPrices.TryGetValue(code, out long price) && a.Gold >= price)
			{
				a.Gold -= price;
				a.Items[code] = Math.Min(MaxItemCount, a.Items.GetValueOrDefault(code) + 1);
			}
			return new JsonObject();
		});
		On("/offLine/game/start/sync", (a, r) =>
		{
			if (Synced(a, r["gameSyncKey"])) return new JsonObject();
			a.Tires = Math.Max(0, a.Tires - ((int?)r["gameMode"] == 1 ? 2 : 1));
			return new JsonObject();
		});
		On("/offLine/game/finish/sync", (a, r) =>
		{
			if (Synced(a, r["rr"])) return new JsonObject();
			a.PlayCount++;
			// The offline record carries the gold taken under dd, the distance under aa, the race's score (a time attack's time) under hh and its mode under zz.
			a.TotalDistance += (long?)r["aa"] ?? 0;
			a.Gold += (long?)r["dd"] ?? 0;
			KeepBestScore(a, (string)r["zz"], r["hh"]);
			a.LastFinish = r.DeepClone().AsObject();
			return new JsonObject();
		});
	}

	// A race's score (the online finish's os, the offline record's hh) is the drive ranking's, the higher kept; a boss race
	// (mode "B") is not a drive, and a time attack's ("T") is its time.
	static void KeepBestScore(Account a, string mode, JsonNode score)
	{
		long value = (long?)score ?? 0;
		if (mode == "T") KeepBestTime(a, value);
		else if (mode != "B") a.BestScore = Math.Max(a.BestScore, value);
	}

	// A time attack's score is the time in ms: the best is the shortest above 0.
	static void KeepBestTime(Account a, long time)
	{
		if (time > 0 && (a.TimeAttackScore == 0 || time < a.TimeAttackScore)) a.TimeAttackScore = time;
	}

	static bool Synced(Account a, JsonNode key)
	{
		long value = long.TryParse(key?.ToString(), out long k) ? k : 0;
		if (value != 0 && value <= a.LastSyncKey) return true;
		a.LastSyncKey = Math.Max(a.LastSyncKey, value);
		return false;
	}

	IEnumerable<int> BossTypes() => Data("BossDataBase")["BossDataBase"]["BossDB"]["BossInfo"].AsArray().Select(b => (int)b["BossIndex"] + 1);

	void UnlockBossCar(Account a, int bossType)
	{
		JsonNode boss = Data("BossDataBase")["BossDataBase"]["BossDB"]["BossInfo"].AsArray().FirstOrDefault(b => (int)b["BossIndex"] + 1 == bossType);
		int carNo = boss == null ? 0 : (int)boss["UnlockRewardCar"] + 1;
		if (carNo > 0 && !Owns(a, carNo)) AddCar(a, carNo, (string)CarRow(carNo)["StartCarClassType"]);
	}
}
