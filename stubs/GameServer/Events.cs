// Stand-in for the game server: attendance, letters, wheels, tutorial, awards, returning players and achievements.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int XmasUsePoint = 1, RouletteRetryTrophy = 3, TutorialGold = 1000, AchievementRetryTrophy = 40, LetterAlbumGold = 1000;
	// The seven attendance days: gold, then tires, then a race item.
	static readonly (string type, long qty, int item)[] AttendRewards = { ("003", 500, 0), ("001", 2, 0), ("003", 1000, 0), ("004", 2, 1), ("003", 1500, 0), ("001", 5, 0), ("002", 5, 0) };
	static readonly (int section, string type, long qty, int item)[] Wheel =
		{ (1, "003", 100, 0), (2, "001", 1, 0), (3, "003", 300, 0), (4, "004", 1, 2), (5, "003", 500, 0), (6, "001", 2, 0), (7, "002", 1, 0), (8, "003", 1000, 0) };
	// Achievements: seq, type, target and reward, with the current value read from the record; the timed one (004) has expired when it is not met.
	static readonly (int seq, string type, int target, string reward, long qty, Func<Account, long> value)[] Achievements =
	{
		(1, "001", 1, "003", 500, a => a.PlayCount), (2, "001", 2, "002", 5, a => a.Cars.Count), (3, "002", 2, "003", 1000, a => a.Drivers.Count),
		(4, "002", 1, "002", 20, a => a.Cars.Count), (5, "002", 1, "003", 300, a => a.Drivers.Count), (6, "002", 1, "003", 200, a => a.LastAttend == DateTime.UtcNow.Date ? 1 : 0),
		(7, "004", 1, "003", 2000, a => a.PlayCount),
	};

	// The awards (ChaChaAwards.eAwards) read from the record and its finish reports: score os, distance ht, pushes rc, push combo ns,
	// gold yy, crashes cx; null: no record yet; least: the fewest ranks first. Kinds of play no report counts (chase, breaks, jumps) are 0.
	static readonly Dictionary<int, (Func<Account, long?> value, bool least)> Awards = new Dictionary<int, (Func<Account, long?>, bool)>
	{
		[1] = (a => Races(a, "os", Enumerable.Sum), false), [2] = (a => a.BestScore, false), [3] = (a => a.TotalDistance, false),
		[4] = (a => Races(a, "ht", Enumerable.Max), false), [5] = (a => a.TimeAttackScore > 0 ? a.TimeAttackScore : null, true),
		[6] = (a => Achievements.Where(m => m.reward == "002" && a.ClaimedAchievements.Contains(m.seq)).Sum(m => m.qty), false),
		[7] = (a => Races(a, "ns", Enumerable.Max), false), [8] = (a => Races(a, "rc", Enumerable.Sum), false), [9] = (a => Races(a, "rc", Enumerable.Max), false),
		[12] = (a => Races(a, "yy", Enumerable.Sum), false), [13] = (a => Races(a, "yy", Enumerable.Max), false),
		[14] = (a => Races(a, "cx", Enumerable.Sum), false), [15] = (a => Races(a, "cx", Enumerable.Min), true), [20] = (a => a.TireSentTo.Count, false),
	};

	static long? Races(Account a, string key, Func<IEnumerable<long>, long> total) =>
		a.Finishes.Count == 0 ? null : total(a.Finishes.Select(f => (long?)f[key] ?? 0));

	void AddEvents()
	{
		On("/event/attend/awardListInfo/", (a, r) => new JsonObject
		{
			["awardListInfo"] = Rows(AttendRewards.Select((w, i) => (w, i)), x => new JsonObject
			{
				["attend_ivalue"] = x.i + 1, ["rewardType"] = x.w.type, ["attend_reward_cnt"] = x.w.qty, ["itemNo"] = x.w.item,
			}),
			["AttendRewardList"] = Rows(AttendRewards.Select((w, i) => (w, i)), x => new JsonObject
			{
				["attend_ivalue"] = x.i + 1, ["attend_reward_type"] = int.Parse(x.w.type), ["attend_reward_cnt"] = x.w.qty,
			}),
			["startDate"] = Day(0), ["endDate"] = Day(7), ["startDateTime"] = Day(0), ["endDateTime"] = Day(7),
		});
		On("/event/letter/info/", (a, r) => new JsonObject
		{
			["eventSeq"] = 1, ["isEventUse"] = Features.GetValueOrDefault("LetterEvent"), ["completeValue"] = a.LetterAlbums,
			["letterList"] = string.Join(",", a.Letters),
			["rewardList"] = Rows(Enumerable.Range(1, 5), s => new JsonObject { ["step"] = s, ["isReward"] = a.LetterAlbums >= s, ["presentCd"] = "003", ["presentQty"] = LetterAlbumGold * s }),
			["startDatetime"] = Today(0), ["endDatetime"] = Today(7),
		});
		// The letters found in races (the word's slots) are added; each word the game reports completed (completeValue)
		// starts a new word, counts one completion and sends its gold (by the completions' step, 1 to 5) to the mailbox.
		On("/event/letter/join/", (a, r) =>
		{
			int completed = (int?)r["completeValue"] ?? 0;
			if (completed > 0) a.Letters.Clear();
			foreach (string s in ((string)r["letterList"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
				if (int.TryParse(s, out int letter) && !a.Letters.Contains(letter)) a.Letters.Add(letter);
			for (int i = 0; i < completed; i++)
				Give(a, "003", LetterAlbumGold * Math.Min(++a.LetterAlbums, 5));
			return new JsonObject { ["newCarFlag"] = false };
		});
		On("/event/roulette/info", (a, r) => new JsonObject
		{
			["payType"] = a.RouletteCount == 0 ? 0 : 2, ["retryQty"] = RouletteRetryTrophy, ["roulleteList"] = Rows(Wheel, WheelJson),
		});
		// The first turn of the day is free, a retry costs trophies; the server picks the slot.
		On("/event/roulette/select", (a, r) =>
		{
			if (a.RouletteCount > 0) Spend(ref a.Trophy, RouletteRetryTrophy, "SVC_5015");
			a.RouletteCount++;
			return Spin(a);
		});
		On("/event/xmas/roullette/info", (a, r) => new JsonObject
		{
			["usePoint"] = XmasUsePoint, ["currentPoint"] = a.XmasPoint, ["startDatetime"] = Today(0), ["endDatetime"] = Today(7), ["roulleteList"] = Rows(Wheel, WheelJson),
		});
		On("/event/xmas/roullette/select", (a, r) =>
		{
			if (a.XmasPoint < XmasUsePoint) throw new ServerError("SVC_6002");
			a.XmasPoint -= XmasUsePoint;
			JsonObject answer = Spin(a);
			answer["CurrentPoint"] = a.XmasPoint;
			return answer;
		});
		OnOpen("/event/tutorial/reward/info", (a, r) => new JsonObject
		{
			["tutorialRewardInfo"] = new JsonArray(new JsonObject { ["presentCd"] = "003", ["presentQty"] = TutorialGold, ["itemNo"] = 0 }),
		});
		On("/event/tutorial", (a, r) =>
		{
			if (a.TutorialDone) throw new ServerError("ERR_EVENT_1201");
			a.TutorialDone = true;
			if (!((bool?)r["isSkip"] ?? false)) a.Gold += TutorialGold;
			return new JsonObject();
		});
		On("/Event/Chuseok/distance/", (a, r) => new JsonObject { ["distance"] = a.TotalDistance });
		On("/event/Award/AwardRecordInfo/", (a, r) => new JsonObject());
		// The player's value in the award asked (recordNo) and its place among all accounts.
		On("/event/Award/AwardRecordMyInfo/", (a, r) =>
		{
			var award = Awards.GetValueOrDefault((int?)r["recordNo"] ?? 0, (x => 0, false));
			long? mine = award.value(a);
			int rank = 1 + m_Accounts.Values.Count(x => award.value(x) is long v && (mine == null || (award.least ? v < mine : v > mine)));
			return new JsonObject { ["rank_num"] = rank, ["ivalue"] = mine ?? 0 };
		});
		OnOpen("/event/getTurboCharterInfo/", (a, r) =>
		{
			Account best = m_Accounts.Values.OrderByDescending(x => x.BestScore).FirstOrDefault() ?? throw new ServerError("SVC_1003");
			return new JsonObject
			{
				["carNo"] = SelectedCar(best).CarNo, ["carName"] = (string)CarRow(SelectedCar(best).CarNo)["CarName"],
				["score"] = best.BestScore, ["pictureUrl"] = best.PictureUrl, ["status"] = 0,
			};
		});
		OnOpen("/check/achievementClient/", (a, r) => new JsonObject());
		// The returning-player reward, once: a car (carNo) or gold (goldAmount).
		On("/tire/present/dormancyReward/", (a, r) =>
		{
			if (a.DormancyRewarded) throw new ServerError("SVC_6003");
			a.DormancyRewarded = true;
			long carSeq = 0;
			int carNo = (int?)r["carNo"] ?? 0;
			if (carNo > 0 && !Owns(a, carNo)) carSeq = AddCar(a, carNo, (string)CarRow(carNo)["StartCarClassType"]).Seq;
			else a.Gold += (long?)r["goldAmount"] ?? 0;
			return new JsonObject { ["carSeq"] = carSeq };
		});

		On("/play/achievement/info/", (a, r) => new JsonObject
		{
			["gameMissions"] = Rows(Achievements, m => new JsonObject { ["missionSeq"] = m.seq, ["missionNo"] = m.seq, ["targetValue"] = m.target }),
		});
		On("/achievement/list", (a, r) => new JsonObject
		{
			["gameMissions"] = Rows(Achievements.Where(m => r["missionType"] == null || r["missionType"].ToString().Trim('0') == "" || m.type == r["missionType"].ToString().PadLeft(3, '0')), m => new JsonObject
			{
				["missionSeq"] = m.seq, ["missionType"] = m.type, ["cdnNo"] = m.seq, ["missionNo"] = m.seq, ["missionLevel"] = 1,
				["rewardType"] = m.reward, ["rewardItemNo"] = 0, ["rewardQty"] = m.qty, ["currentValue"] = Math.Min(m.value(a), m.target),
				["targetValue"] = m.target, ["isReward"] = a.ClaimedAchievements.Contains(m.seq), ["retryGoodsType"] = "002", ["retryGoodQty"] = AchievementRetryTrophy,
				["startDatetime"] = Today(0), ["endDatetime"] = m.type == "004" && !a.RetriedAchievements.Contains(m.seq) ? Today(-1) : Today(7),
			}),
		});
		On("/achievement/reward/accept", (a, r) =>
		{
			var m = Claim(a, (int)r["missionSeq"]);
			return new JsonObject
			{
				["rewardType"] = m.reward, ["rewardItemNo"] = 0, ["rewardQty"] = m.qty, ["burstMissionList"] = new JsonArray(),
				["remainGoldAmt"] = a.Gold, ["remainTrophyCnt"] = a.Trophy, ["remainTireCnt"] = a.Tires,
			};
		});
		On("/achievement/reward/acceptAll", (a, r) =>
		{
			var claimed = Achievements.Where(m => !a.ClaimedAchievements.Contains(m.seq) && m.value(a) >= m.target).Select(m => Claim(a, m.seq)).ToList();
			return new JsonObject
			{
				["isNewBurstMission"] = false, ["burstMissionList"] = new JsonArray(),
				["rewardList"] = Rows(claimed, m => new JsonObject { ["rewardType"] = m.reward, ["rewardItemNo"] = 0, ["rewardQty"] = m.qty }),
				["remainGoldAmt"] = a.Gold, ["remainTrophyCnt"] = a.Trophy, ["remainTireCnt"] = a.Tires,
			};
		});
		On("/achievement/burst/retry", (a, r) =>
		{
			Spend(ref a.Trophy, AchievementRetryTrophy, "SVC_5015");
			a.RetriedAchievements.Add((int)r["missionSeq"]);
			return new JsonObject { ["startDatetime"] = Today(0), ["endDatetime"] = Today(7), ["remainTrophyCnt"] = a.Trophy };
		});
	}

	// At login: the next attendance day once a day, its reward sent to the mailbox; 0 when a day was counted.
	int Attend(Account a)
	{
		if (a.LastAttend == DateTime.UtcNow.Date) return 1;
		a.LastAttend = DateTime.UtcNow.Date;
		a.AttendDay = a.AttendDay % AttendRewards.Length + 1;
		var w = AttendRewards[a.AttendDay - 1];
		Give(a, w.type, w.qty, w.item);
		a.RouletteCount = 0;
		return 0;
	}

	static string Today(int days) => DateTime.UtcNow.Date.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss");
	// The attend event's dates are read as "MM-dd" before a '.'.
	static string Day(int days) => DateTime.UtcNow.Date.AddDays(days).ToString("MM-dd.HH:mm");

	static JsonNode WheelJson((int section, string type, long qty, int item) w) => new JsonObject
	{
		["sectionNo"] = w.section, ["presentType"] = w.type, ["presentQty"] = w.qty, ["itemNo"] = w.item,
	};

	JsonObject Spin(Account a)
	{
		var w = Wheel[m_Random.Next(Wheel.Length)];
		Receive(a, new Gift { Type = w.type, Qty = w.qty, ItemNo = w.item });
		JsonObject answer = WheelJson(w).AsObject();
		answer["remainTrophyCnt"] = a.Trophy;
		return answer;
	}

	(int seq, string type, int target, string reward, long qty, Func<Account, long> value) Claim(Account a, int seq)
	{
		var m = Achievements.FirstOrDefault(x => x.seq == seq);
		if (m.seq == 0 || m.value(a) < m.target || !a.ClaimedAchievements.Add(seq)) throw new ServerError("SVC_6004");
		Receive(a, new Gift { Type = m.reward, Qty = m.qty });
		return m;
	}
}
