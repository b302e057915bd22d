// Stand-in for the game server: cars, tuning, class-up, car purchases, trades and car skills.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int TradePrice = 120, TradePriceR = 260, MaxTune = 3;
	static readonly string[] Classes = { "R", "S", "A", "B", "C" };
	static readonly int[] ClassTradeTrophy = { 60, 40, 25, 15, 5 };

	void AddCars()
	{
		On("/user/car/list/", (a, r) => new JsonObject { ["cars"] = Rows(a.Cars, c => CarJson(a, c)) });
		On("/user/car/select/", (a, r) => { a.SelectedCarSeq = OwnCar(a, (long)r["carSeq"]).Seq; return new JsonObject(); });
		On("/user/car/test/list/", (a, r) => new JsonObject
		{
			["testCars"] = Rows(CarRows().Where(c => (bool)c["Preminum"] && !Owns(a, (int)c["CarIndex"] + 1)),
				c => new JsonObject { ["carNo"] = (int)c["CarIndex"] + 1, ["carClass"] = (string)c["StartCarClassType"], ["currentRideCnt"] = 0, ["maxRideCnt"] = 1 }),
		});
		On("/user/car/tune/", (a, r) =>
		{
			OwnedCar car = OwnCar(a, (long)r["carSeq"]);
			int type = (int)r["tuneType"] - 1; // the request counts from 1 (accel)
			int level = type == 0 ? car.Accel : type == 1 ? car.Speed : car.Oil;
			if (level >= MaxTune) throw new ServerError("SVC_3006");
			Spend(ref a.Gold, TuneCost(car.Class, type, level), "SVC_5002");
			if (type == 0) car.Accel++; else if (type == 1) car.Speed++; else car.Oil++;
			var answer = CarJson(a, car);
			answer["remainGoldAmt"] = a.Gold;
			return Missions(answer);
		});
		On("/user/car/upgrade/", (a, r) =>
		{
			OwnedCar car = OwnCar(a, (long)r["carSeq"]);
			int index = System.Array.IndexOf(Classes, car.Class);
			if (index <= 0) throw new ServerError("SVC_3005");
			string next = Classes[index - 1];
			Spend(ref a.Trophy, (long)Data("CarDataBase")["CarDataBase"]["UpgradeTrophyDB"][next], "SVC_5015");
			car.Class = next;
			car.Accel = car.Speed = car.Oil = 0;
			return Missions(new JsonObject { ["skillNo"] = (int)CarRow(car.CarNo)["OriginalSkill"], ["remainGoldAmt"] = -1, ["remainTrophyCnt"] = a.Trophy });
		});
		On("/shop/car/buy/", (a, r) =>
		{
			JsonObject row = BuyableCar(a, (int)r["carNo"]);
			Spend(ref a.Gold, (long)row["CostGold"], "SVC_5002");
			OwnedCar car = AddCar(a, (int)r["carNo"], (string)row["StartCarClassType"]);
			return Missions(new JsonObject { ["remainGoldAmt"] = a.Gold, ["carSeq"] = car.Seq, ["skillNo"] = (int)row["OriginalSkill"], ["bossType"] = 0 });
		});
		On("/shop/car/unlockbuy/", (a, r) =>
		{
			JsonObject row = BuyableCar(a, (int)r["carNo"]);
			Spend(ref a.Trophy, (long)row["UnlockTrophy"], "SVC_5015");
			OwnedCar car = AddCar(a, (int)r["carNo"], (string)row["StartCarClassType"]);
			return Missions(new JsonObject { ["remainTrophyCnt"] = a.Trophy, ["carSeq"] = car.Seq, ["skillNo"] = (int)row["OriginalSkill"], ["curPoint"] = 0, ["bossType"] = 0 });
		});
		// The draw gives the event car in a random class (with no item or gold beside it); a retry draws the class again, refused once it is S.
		On("/shop/car/gacha/", (a, r) =>
		{
			int carNo = (int)r["carNo"];
			JsonObject row = CarRow(carNo);
			bool retry = (bool?)r["retry"] ?? false;
			if (!(bool)row["IsGotyaEvent"]) throw new ServerError("SVC_3001");
			OwnedCar car = a.Cars.FirstOrDefault(c => c.CarNo == carNo);
			if (retry && car == null) throw new ServerError("SVC_3001");
			if (retry && (car.Class == "S" || car.Class == "R")) throw new ServerError("SVC_5008");
			if (!retry && car != null) throw new ServerError("SVC_3002");
			Spend(ref a.Trophy, (long)row[retry ? "GotyaRetryCost" : "GotyaCost"], "SVC_5015");
			string cls = Classes[1 + m_Random.Next(4)];
			if (car == null) car = AddCar(a, carNo, cls); else car.Class = cls;
			return Missions(new JsonObject { ["remainTrophyCnt"] = a.Trophy, ["carSeq"] = car.Seq, ["carClass"] = cls, ["itemNo"] = 0, ["goldAmt"] = 0 });
		});
		On("/user/car/compensate/", (a, r) => new JsonObject
		{
			["compensateCars"] = Rows(Enumerable.Range(0, Classes.Length * MaxTune), i => (JsonNode)new JsonObject
			{
				["carClass"] = Classes[i / MaxTune], ["carClassTrophy"] = ClassTradeTrophy[i / MaxTune],
				["carAccel"] = i % MaxTune + 2, ["carAccelTrophy"] = 5 * (i % MaxTune + 1),
				["carSpeed"] = i % MaxTune + 2, ["carSpeedTrophy"] = 5 * (i % MaxTune + 1),
				["carFuleCost"] = i % MaxTune + 2, ["carFuleCostTrophy"] = 5 * (i % MaxTune + 1),
				["carSkill"] = i % MaxTune + 2, ["carSkillTrophy"] = 3 * (i % MaxTune + 1),
			}),
		});
		On("/shop/car/compensate/", (a, r) =>
		{
			OwnedCar junk = OwnCar(a, (long)r["junkCarSeq"]);
			if (a.Cars.Count < 2 || !(bool)CarRow(junk.CarNo)["IsPossibleTradeCar"]) throw new ServerError("SVC_3007");
			JsonObject row = BuyableCar(a, (int)r["carNo"]);
			string cls = (string)r["compensateClass"] ?? (string)row["StartCarClassType"];
			Spend(ref a.Trophy, Math.Max(0, (cls == "R" ? TradePriceR : TradePrice) - TradeValue(a, junk)), "SVC_5015");
			a.Cars.Remove(junk);
			a.Skills.RemoveAll(s => s.CarNo == junk.CarNo);
			if (a.SelectedCarSeq == junk.Seq) a.SelectedCarSeq = a.Cars[0].Seq;
			OwnedCar car = AddCar(a, (int)r["carNo"], cls);
			return Missions(new JsonObject { ["remainTrophyCnt"] = a.Trophy, ["carSeq"] = car.Seq });
		});
		// The event's class package gives the car in that class for the class's gold price (UpgradeCostDB).
		On("/shop/car/buyClass/", (a, r) =>
		{
			int carNo = (int)r["carNo"];
			string cls = (string)r["carClass"];
			Spend(ref a.Gold, (long)Data("CarDataBase")["CarDataBase"]["UpgradeCostDB"][cls == "C" ? "B" : cls], "SVC_5002");
			OwnedCar car = a.Cars.FirstOrDefault(c => c.CarNo == carNo) ?? AddCar(a, carNo, cls);
			car.Class = cls;
			return Missions(new JsonObject { ["remainGoldAmt"] = a.Gold, ["remainTrophyCnt"] = a.Trophy, ["carSeq"] = car.Seq });
		});

		On("/skill/get/list/", (a, r) => new JsonObject { ["skillList"] = Rows(a.Skills, SkillJson) });
		On("/skill/buy/", (a, r) =>
		{
			int carNo = (int)r["carNo"], skillNo = (int)r["skillNo"];
			OwnCarNo(a, carNo);
			if (a.Skills.Any(s => s.CarNo == carNo && s.SkillNo == skillNo)) throw new ServerError("SVC_7002");
			JsonObject cost = SkillRow(skillNo)["BuyCost"].AsObject();
			if ((string)cost["CostType"] == "Trophy") Spend(ref a.Trophy, (long)cost["Cost"], "SVC_5015");
			else Spend(ref a.Gold, (long)cost["Cost"], "SVC_5002");
			a.Skills.Add(new OwnedSkill { CarNo = carNo, SkillNo = skillNo });
			return new JsonObject { ["remainGoldAmount"] = a.Gold, ["remainTrophyCount"] = a.Trophy };
		});
		On("/skill/equip/", (a, r) =>
		{
			OwnedSkill skill = OwnSkill(a, (int)r["carNo"], (int)r["skillNo"]);
			bool equip = (string)r["equipFlag"] == "Y";
			if (equip && a.Skills.Count(s => s.CarNo == skill.CarNo && s.Equipped && !IsOrigin(s)) >= 3) throw new ServerError("SVC_7003");
			skill.Equipped = equip;
			return new JsonObject();
		});
		On("/skill/upgrade/", (a, r) =>
		{
			int carNo = (int)r["carNo"], skillNo = (int)r["skillNo"];
			OwnCarNo(a, carNo);
			OwnedSkill skill = a.Skills.FirstOrDefault(s => s.CarNo == carNo && s.SkillNo == skillNo);
			if (skill == null) throw new ServerError("SVC_7001");
			JsonObject row = SkillRow(skillNo);
			if (skill.Level >= (int)row["MaxLevel"]) throw new ServerError("SVC_7004");
			Spend(ref a.Gold, (long)row["UpgradeCost"][skill.Level - 1], "SVC_5002");
			skill.Level++;
			return new JsonObject { ["skillLevel"] = skill.Level };
		});
	}

	IEnumerable<JsonObject> CarRows() => Data("CarDataBase")["CarDataBase"]["CarInfoDB"]["CarDataArray"].AsArray().Select(c => c.AsObject());

	static bool Owns(Account a, int carNo) => a.Cars.Any(c => c.CarNo == carNo);

	static OwnedCar OwnCar(Account a, long carSeq) => a.Cars.FirstOrDefault(c => c.Seq == carSeq) ?? throw new ServerError("SVC_3001");

	static OwnedCar OwnCarNo(Account a, int carNo) => a.Cars.FirstOrDefault(c => c.CarNo == carNo) ?? throw new ServerError("SVC_3001");

	JsonObject BuyableCar(Account a, int carNo)
	{
		JsonObject row = CarRow(carNo);
		if (Owns(a, carNo)) throw new ServerError("SVC_3002");
		return row;
	}

	// A car comes with its origin skill (OriginalSkill), which the skill list sends with the car's add-ons.
	OwnedCar AddCar(Account a, int carNo, string cls)
	{
		var car = new OwnedCar { Seq = a.NextCarSeq++, CarNo = carNo, Class = cls };
		a.Cars.Add(car);
		a.Skills.Add(new OwnedSkill { CarNo = carNo, SkillNo = (int)CarRow(carNo)["OriginalSkill"], Equipped = true });
		return car;
	}

	JsonObject CarJson(Account a, OwnedCar c) => new JsonObject
	{
		["carSeq"] = c.Seq, ["carNo"] = c.CarNo, ["carClass"] = c.Class,
		["carAccel"] = c.Accel + 1, ["carSpeed"] = c.Speed + 1, ["carFuleCost"] = c.Oil + 1, ["isSelected"] = c.Seq == a.SelectedCarSeq,
	};

	// CostArray of data/CarDataBase TurningCostDB: the price of tuning from level n; tuneType is 0 accel, 1 speed, 2 oil.
	long TuneCost(string cls, int type, int level)
	{
		string[] names = { "Accel", "Speed", "Oil" };
		JsonNode row = Data("CarDataBase")["CarDataBase"]["TurningCostDB"]["CarClassDataArray"].AsArray().First(c => (string)c["CarClassType"] == cls);
		return (long)row["TurningTypeDataArray"].AsArray().First(t => (string)t["TurningType"] == names[type])["CostArray"][level];
	}

	int TradeValue(Account a, OwnedCar car)
	{
		int index = System.Array.IndexOf(Classes, car.Class);
		int value = ClassTradeTrophy[index];
		foreach (int level in new[] { car.Accel, car.Speed, car.Oil })
			if (level > 0) value += 5 * level;
		foreach (OwnedSkill s in a.Skills.Where(s => s.CarNo == car.CarNo && s.Level > 1))
			value += 3 * (s.Level - 1);
		return value;
	}

	JsonObject SkillRow(int skillNo) =>
		Data("SkillDB")["SkillDataArray"].AsArray().Select(s => s.AsObject()).FirstOrDefault(s => (int)s["Index"] == skillNo) ?? throw new ServerError("SVC_7001");

	// A car's origin skill (SkillDB's SlotType "Origin"), as against an add-on.
	bool IsOrigin(OwnedSkill s) => (string)SkillRow(s.SkillNo)["SlotType"] == "Origin";

	static OwnedSkill OwnSkill(Account a, int carNo, int skillNo) =>
		a.Skills.FirstOrDefault(s => s.CarNo == carNo && s.SkillNo == skillNo) ?? throw new ServerError("SVC_7001");

	JsonNode SkillJson(OwnedSkill s) => new JsonObject
	{
		["skillNo"] = s.SkillNo, ["carNo"] = s.CarNo, ["skillLevel"] = s.Level, ["equipFlag"] = s.Equipped ? "Y" : "N",
		["skillType"] = IsOrigin(s) ? 1 : 2,
	};

	// No achievement table is kept: replies that report missions report none.
	static JsonObject Missions(JsonObject answer)
	{
		answer["missions"] = new JsonArray();
		answer["Achievements"] = new JsonArray();
		return answer;
	}
}
