// Stand-in for the game server: rankings, tire gifts and the mailbox, in-game friends, invitations and the ladder.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int InvitesPerDay = 20, LadderRouletteCost = 10;

	void AddSocial()
	{
		On("/ranking/current/list/", (a, r) => RankRows(a, r, x => x.BestScore, x => x.BossScore));
		On("/ranking/previous/list/", (a, r) => RankRows(a, r, x => x.PrevScore, x => 0));
		On("/ranking/current/reward/expect", (a, r) => RankReward(a));
		On("/ranking/previous/reward/", (a, r) => PrevRankReward(a, r));
		On("/TimeAttack/current/list/", (a, r) => new JsonObject { ["friends"] = Rows(Circle(a, r), x => TimeAttackRow(x, x.TimeAttackScore)), ["resetTime"] = WeekEnd() });
		On("/TimeAttack/previous/list/", (a, r) => new JsonObject { ["friends"] = Rows(Circle(a, r), x => TimeAttackRow(x, x.PrevTimeAttackScore)) });
		OnOpen("/user/dummy/list/get/", (a, r) => new JsonObject
		{
			["dummyUserList"] = Rows(CarRows().Where(c => (bool)c["IsRobot"]).Take(3),
				c => new JsonObject { ["carNo"] = (int)c["CarIndex"] + 1, ["carName"] = (string)c["CarName"], ["score"] = 1000 * ((int)c["CarIndex"] + 1), ["pictureUrl"] = "" }),
		});

		On("/tire/present/list/", (a, r) => new JsonObject { ["presents"] = Rows(a.Gifts, GiftJson) });
		On("/tire/present/recv/", (a, r) =>
		{
			Gift gift = a.Gifts.FirstOrDefault(g => g.Seq == (long)r["presentSeq"]) ?? throw new ServerError("SVC_4021");
			long total = Receive(a, gift);
			return new JsonObject { ["recvType"] = gift.Type, ["recvQty"] = total, ["itemNo"] = gift.ItemNo };
		});
		On("/tire/present/recvAll/", (a, r) =>
		{
			foreach (Gift gift in a.Gifts.ToList()) Receive(a, gift);
			return new JsonObject();
		});
		On("/tire/present/send/", (a, r) =>
		{
			long target = (long)r["targetAccountSeq"];
			if (!m_Accounts.TryGetValue(target, out Account friend)) throw new ServerError("SVC_1003");
			if (friend == a || !friend.CanPresent) throw new ServerError("SVC_8002");
			if (!a.TireSentTo.Add(target)) throw new ServerError("SVC_8001");
			friend.Gifts.Add(new Gift { Seq = friend.NextGiftSeq++, Sender = a.Seq, Type = "001", Qty = 1 });
			return new JsonObject
			{
				["dormancyTireSendCnt"] = 0, ["dormancyGoldAmt"] = 0, ["dormancyScore"] = 0, ["carSeq"] = 0,
				["records"] = new JsonArray(), ["Achievements"] = new JsonArray(),
			};
		});

		On("/friend/list", (a, r) => new JsonObject
		{
			["gameFriends"] = Rows(a.Friends.Select(s => m_Accounts[s]), f => new JsonObject
			{
				["accountSeq"] = f.Seq, ["nickName"] = f.NickName, ["pictureUrl"] = f.PictureUrl, ["lastLoginTime"] = 0, ["isDelete"] = f.Withdrawn,
			}),
		});
		On("/friend/recommend/list", (a, r) => FriendRows(m_Accounts.Values.Where(x => x != a && !a.Friends.Contains(x.Seq))));
		On("/friend/request/list", (a, r) => FriendRows(a.FriendRequests.Select(s => m_Accounts[s])));
		Handler request = (a, r) =>
		{
			Account target = Target(r);
			if (target == a || a.Friends.Contains(target.Seq)) throw new ServerError("SVC_8301");
			if (!target.FriendRequests.Contains(a.Seq)) target.FriendRequests.Add(a.Seq);
			return new JsonObject { ["Achievements"] = new JsonArray() };
		};
		On("/friend/request", request);
		On("/friend/request/ingame/", request);
		On("/friend/request/accept", (a, r) =>
		{
			Account target = Target(r);
			if (!a.FriendRequests.Remove(target.Seq)) throw new ServerError("SVC_8302");
			a.Friends.Add(target.Seq);
			target.Friends.Add(a.Seq);
			return new JsonObject();
		});
		On("/friend/request/reject", (a, r) => { a.FriendRequests.Remove(Target(r).Seq); return new JsonObject(); });
		On("/friend/break", (a, r) =>
		{
			Account target = Target(r);
			a.Friends.Remove(target.Seq);
			target.Friends.Remove(a.Seq);
			return new JsonObject();
		});

		On("/invitation/list/", (a, r) => new JsonObject
		{
			["invitations"] = Rows(a.Invited, id => new JsonObject { ["userId"] = id, ["inviteDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd") }),
		});
		// Each new invitation counts for the invite achievement's tires, at most InvitesPerDay of them, whose remaining count
		// is answered; the tire balance is kept, as the game keeps it. The ids come comma-joined.
		On("/invitation/invite/", (a, r) =>
		{
			string[] ids = ((string)r["targetUserId"] ?? "").Split(',');
			if (ids.Any(a.Invited.Contains)) throw new ServerError("SVC_8113");
			if (a.Invited.Count + ids.Length > InvitesPerDay) throw new ServerError("SVC_8114");
			a.Invited.AddRange(ids);
			return new JsonObject { ["inviteCnt"] = a.Invited.Count, ["remainTireCnt"] = InvitesPerDay - a.Invited.Count, ["records"] = new JsonArray(), ["Achievements"] = new JsonArray() };
		});

		On("/ladder/get/myInfo/", (a, r) => new JsonObject
		{
			["ladderRoundNumber"] = 1, ["myLadderRate"] = LadderRate(a), ["ladderClassNo"] = 1, ["ladderGroupNo"] = 1, ["myPoint"] = a.LadderPoint,
			["lastWeekMyLadderRate"] = LadderRate(a), ["lastWeekLadderClassNo"] = 1, ["lastWeekLadderGroupNo"] = 1, ["resetTime"] = WeekEnd(),
		});
		On("/ladder/get/myGroup/", (a, r) => new JsonObject
		{
			["groupList"] = Rows(m_Accounts.Values.OrderByDescending(x => x.BestScore), x => new JsonObject
			{
				["channelUserId"] = x.Cn, ["nickName"] = Encrypt(x.NickName), ["pictureUrl"] = Encrypt(x.PictureUrl), ["carNo"] = SelectedCar(x).CarNo,
				["carClass"] = SelectedCar(x).Class, ["score"] = x.BestScore, ["useSkillList"] = "", ["isProfileDisplayAgreement"] = x.Privacy,
			}),
		});
		Handler ladderClasses = (a, r) => new JsonObject
		{
			["classList"] = Rows(Enumerable.Range(1, 3), c => new JsonObject
			{
				["ladderClassNo"] = c, ["standType"] = "RATE", ["startValue"] = (c - 1) * 33.3, ["endValue"] = c * 33.3,
				["upgradeRange"] = 10, ["downGradeRange"] = 10, ["rewardTypeName"] = "GOLD", ["rewardQuantity"] = 1000 * (4 - c),
			}),
		};
		On("/ladder/reward/resource/get/", ladderClasses);
		On("/ladder/reward/", (a, r) =>
		{
			int reward = a.LadderRewarded ? 0 : 3000;
			a.LadderRewarded = true;
			if (reward > 0) Give(a, "003", reward);
			return new JsonObject { ["rewardQuantity"] = reward, ["remainPoint"] = a.LadderPoint };
		});
		// One roulette, of the normal kind (type 2, GlobalRankingDefine.eRouletteType.NormalGotya + 1) that the game shows.
		On("/ladder/roulette/resource/", (a, r) => new JsonObject
		{
			["productTypeList"] = new JsonArray(new JsonObject { ["rouletteType"] = 2, ["deductPoint"] = LadderRouletteCost }),
			["productList"] = Rows(LadderProducts, p => new JsonObject
			{
				["productNo"] = p.no, ["productName"] = p.name, ["productType"] = p.type, ["imgUrl"] = "", ["remainProductCount"] = 99, ["rouletteType"] = 2,
			}),
		});
		On("/ladder/roulette/result/get/", (a, r) =>
		{
			if (a.LadderPoint < LadderRouletteCost) throw new ServerError("SVC_8201");
			a.LadderPoint -= LadderRouletteCost;
			var p = LadderProducts[m_Random.Next(LadderProducts.Length)];
			long gold = p.type == 2 ? p.qty : 0, trophy = p.type == 3 ? p.qty : 0;
			a.Gold += gold;
			a.Trophy += trophy;
			a.LadderWins.Add(p.no);
			return new JsonObject
			{
				["remainGoldAmount"] = a.Gold, ["remainTrophyCount"] = a.Trophy, ["getGold"] = gold, ["getTrophy"] = trophy,
				["rouletteResultSeq"] = a.LadderWins.Count, ["deductPoint"] = LadderRouletteCost, ["remainPoint"] = a.LadderPoint,
				["productNo"] = p.no, ["productType"] = p.type,
			};
		});
		On("/ladder/roulette/winner/info/", (a, r) => new JsonObject
		{
			["productList"] = Rows(a.LadderWins.Select((no, i) => (no, i)), w => new JsonObject
			{
				["imgUrl"] = "", ["productName"] = LadderProducts.First(p => p.no == w.no).name, ["productGetDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd"),
				["isAgree"] = true, ["productType"] = LadderProducts.First(p => p.no == w.no).type, ["rouletteResultSeq"] = w.i + 1,
			}),
		});
	}

	// More prizes than the wheel's twelve slots, which it cycles through; of the kinds whose balances the result gives (2 gold, 3 trophies).
	static readonly (int no, string name, int type, long qty)[] LadderProducts = Enumerable.Range(1, 13)
		.Select(n => n % 4 == 0 ? (n, "Trophy " + n, 3, (long)n) : (n, "Gold " + n * 500, 2, n * 500L)).ToArray();

	static string LadderRate(Account a) => "50.0";

	// The end of the current ranking week, as local yyyyMMddHHmm: the next start of a week (the login's newWeekStart, day 6).
	static string WeekEnd() => DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 1) % 7).ToString("yyyyMMddHHmm");

	Account Target(JsonObject r) => m_Accounts.TryGetValue((long?)r["targetAccountSeq"] ?? 0, out Account t) ? t : throw new ServerError("SVC_1003");

	// The player and the friends named in the request (friendsUserIds); a friend's record is made on first mention.
	IEnumerable<Account> Circle(Account a, JsonObject r)
	{
		var ids = (r["friendsUserIds"] as JsonArray ?? new JsonArray()).Select(id => (string)id).Where(id => !string.IsNullOrEmpty(id)).ToList();
		if (!ids.Contains(a.Cn)) ids.Insert(0, a.Cn);
		return ids.Distinct().Select(AccountOf).ToList();
	}

	JsonObject RankRows(Account a, JsonObject r, Func<Account, long> drive, Func<Account, long> boss)
	{
		var rows = new JsonArray();
		foreach (Account x in Circle(a, r))
			foreach (var (mode, score) in new[] { ("001", drive(x)), ("002", boss(x)) })
				rows.Add(new JsonObject
				{
					["userId"] = x.Cn, ["accountSeq"] = x.Seq, ["gameMode"] = mode, ["score"] = score,
					["carNo"] = SelectedCar(x).CarNo, ["carClass"] = SelectedCar(x).Class,
					["canPresent"] = x.CanPresent && x != a, ["sentPresent"] = a.TireSentTo.Contains(x.Seq), ["boastReject"] = x.BoastReject,
					["isDormancy"] = false, ["grade"] = "", ["ladderClassNo"] = 1, ["isGameFriend"] = a.Friends.Contains(x.Seq),
				});
		return new JsonObject { ["friends"] = rows, ["resetTime"] = WeekEnd() };
	}

	JsonNode TimeAttackRow(Account x, long score) => new JsonObject
	{
		["accountSeq"] = x.Seq, ["score"] = score, ["carNo"] = SelectedCar(x).CarNo, ["carClass"] = SelectedCar(x).Class,
	};

	// A new ranking week has begun since the last login: the login says so, and last week's rewards are paid.
	public bool NewWeek { get; set; }

	static readonly long[] RankGold = { 1000, 500, 300 };
	readonly HashSet<long> m_PrevRewarded = new HashSet<long>();

	// Last week's place among the player and the friends, and the friends overtaken; the rewards go to the mailbox once.
	JsonObject PrevRankReward(Account a, JsonObject r)
	{
		var circle = Circle(a, r).ToList();
		int rank = 1 + circle.Count(x => x.PrevScore > a.PrevScore), overtaken = circle.Count(x => x.PrevScore < a.PrevScore);
		long rankGold = a.PrevScore > 0 && rank <= RankGold.Length ? RankGold[rank - 1] : 0, tires = a.PrevScore > 0 ? Math.Min(overtaken / 5, 6) + 1 : 0;
		if (NewWeek && m_PrevRewarded.Add(a.Seq))
		{
			if (rankGold > 0) Give(a, "003", rankGold);
			if (tires > 0) Give(a, "001", tires);
		}
		JsonObject answer = RankReward(a);
		answer["rankRewardQty"] = rankGold;
		answer["winFriendsRewardQty"] = tires;
		return answer;
	}

	static JsonObject RankReward(Account a) => new JsonObject
	{
		["rankRewardQty"] = 0, ["winFriendsRewardQty"] = 0,
		["rankRewardInfo"] = Rows(RankGold.Select((gold, i) => (i + 1, gold)), x => new JsonObject { ["rewardType"] = "003", ["rewardQty"] = x.Item2, ["maxGoalValue"] = x.Item1 }),
		// Friends overtaken, in brackets of five up to thirty and more (the reward table's seven rows): a tire more per bracket.
		["winRewardInfo"] = Rows(Enumerable.Range(0, 7), i => new JsonObject { ["rewardType"] = "001", ["rewardQty"] = i + 1, ["minGoalValue"] = 5 * i, ["maxGoalValue"] = i < 6 ? 5 * i + 4 : 99 }),
	};

	JsonObject FriendRows(IEnumerable<Account> accounts) => new JsonObject
	{
		["recommendFriends"] = Rows(accounts, x => new JsonObject
		{
			["targetAccountSeq"] = x.Seq, ["carNo"] = SelectedCar(x).CarNo, ["carClass"] = SelectedCar(x).Class, ["lastLoginTime"] = 0, ["nickName"] = x.NickName,
		}),
	};

	static JsonNode GiftJson(Gift g) => new JsonObject
	{
		["presentSeq"] = g.Seq, ["senderType"] = g.Sender == 0 ? "SYSTEM" : "100", ["accountSeq"] = g.Sender, ["presentType"] = g.Type,
		["presentQty"] = g.Qty, ["acceptableDate"] = DateTime.UtcNow.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss"), ["itemNo"] = g.ItemNo,
	};

	// Types: 001 tires, 002 trophies, 003 gold (the answer is the new total), 004 race item (the answer is the count given).
	static long Receive(Account a, Gift g)
	{
		if (g.Type == "004" && a.Items.GetValueOrDefault(g.ItemNo) + g.Qty > MaxItemCount) throw new ServerError("SVC_4019");
		if (g.Type == "001" && a.Tires + g.Qty > MaxTireStock) throw new ServerError("SVC_8003");
		a.Gifts.Remove(g);
		switch (g.Type)
		{
			case "001": return a.Tires += g.Qty;
			case "002": return a.Trophy += g.Qty;
			case "003": return a.Gold += g.Qty;
			default: a.Items[g.ItemNo] = a.Items.GetValueOrDefault(g.ItemNo) + (int)g.Qty; return g.Qty;
		}
	}

	void Give(Account a, string type, long qty, int itemNo = 0) => a.Gifts.Add(new Gift { Seq = a.NextGiftSeq++, Type = type, Qty = qty, ItemNo = itemNo });
}
