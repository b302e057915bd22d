// Stand-in for the game server: title, login, account, settings and billing requests.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int MaxTires = 5, TireSeconds = 600;
	readonly Dictionary<string, (long account, string item)> m_Transactions = new Dictionary<string, (long, string)>();

	void AddTitle()
	{
		OnOpen("/service/inspection/check/", (a, r) => new JsonObject
		{
			["isCheckService"] = Maintenance, ["ClientFlag"] = false, ["startTime"] = MaintenanceStart, ["endTime"] = MaintenanceEnd,
		});
		OnOpen("/setting/echo/", (a, r) => new JsonObject { ["isCheckService"] = Maintenance, ["ClientFlag"] = false });
		OnOpen("/user/auth/whiteList/", (a, r) => new JsonObject { ["isWhiteList"] = WhiteList.Contains((string)r["cn"] ?? "") });
		OnOpen("/user/auth/login/", (a, r) =>
		{
			string cn = (string)r["cn"];
			if (string.IsNullOrEmpty(cn)) throw new ServerError("SVC_1000");
			if (Maintenance && !WhiteList.Contains(cn)) throw new ServerError("SVC_9002");
			Account account = m_Accounts.Values.FirstOrDefault(x => x.Cn == cn);
			bool registered = account != null;
			account ??= NewAccount(cn);
			account.Token = m_Random.NextInt64(1, long.MaxValue);
			int attend = Attend(account);
			var answer = new JsonObject
			{
				["token"] = account.Token, ["securityToken"] = Guid.NewGuid().ToString("N"),
				["cryptoKey"] = CryptoKey, ["initialVector"] = InitialVector,
				["blockExpire"] = "", ["attend_resultCode"] = attend, ["attend_ivalue"] = account.AttendDay,
				["result"] = new JsonObject
				{
					["accountSeq"] = account.Seq, ["registered"] = registered, ["takeTrophy"] = false, ["newWeek"] = NewWeek,
					["newWeekStart"] = "6", ["newPresent"] = account.Gifts.Count > 0, ["purchased"] = account.Confirmed.Count > 0, ["awardYN"] = false,
				},
			};
			if (account.Withdrawn)
			{
				answer["success"] = false;
				answer["errorCode"] = "SVC_1002";
				throw new LoginRefused(answer);
			}
			return answer;
		});
		OnOpen("/user/auth/app/check/", (a, r) => new JsonObject());
		On("/user/auth/logout/", (a, r) => new JsonObject());
		On("/user/auth/withdrawal/", (a, r) => { a.Withdrawn = true; return new JsonObject(); });
		On("/user/auth/cancelwithdrawal/", (a, r) => { a.Withdrawn = false; return new JsonObject(); });

		On("/user/info/get/", (a, r) => UserInfo(a));
		On("/user/info/update/", (a, r) =>
		{
			a.NickName = (string)r["nickName"] ?? a.NickName;
			a.PictureUrl = (string)r["pictureUrl"] ?? a.PictureUrl;
			return new JsonObject();
		});
		On("/user/info/profile/display/agree/", (a, r) => { a.Privacy = (string)r["agreement"] == "Y"; return new JsonObject(); });
		On("/user/boast/set/", (a, r) => { a.BoastReject = (bool?)r["boastReject"] ?? a.BoastReject; return new JsonObject(); });
		On("/setting/present/allow/", (a, r) => { a.CanPresent = (bool?)r["allow"] ?? a.CanPresent; return new JsonObject(); });
		OnOpen("/setting/control/", (a, r) => new JsonObject
		{
			["feature"] = Rows(Features, f => new JsonObject { ["featureName"] = f.Key, ["isEnable"] = f.Value }),
			["isRewardStart"] = false, ["isPointUseStart"] = PointUseStart, ["chanceFirstTrophy"] = 0, ["chanceRetryTrophy"] = 0,
			["AddCarViewFlag"] = false, ["pushTime"] = 3, ["goldPlusEvent"] = 0,
			["isDiscountTrophy"] = false, ["isDiscountGold"] = false, ["isDiscountTire"] = false,
			["isTradeCarEvent"] = true,
		});
		OnOpen("/service/resource/messagelist/", (a, r) => new JsonObject { ["messages"] = new JsonArray() });
		On("/user/tire/check/", (a, r) =>
		{
			RecoverTires(a);
			return new JsonObject { ["result"] = new JsonObject { ["tireCnt"] = a.Tires, ["remainTime"] = TireRemain(a) } };
		});

		On("/billing/regist", (a, r) =>
		{
			string id = Guid.NewGuid().ToString("N");
			m_Transactions[id] = (a.Seq, (string)r["itemId"] ?? "");
			return new JsonObject { ["transactionId"] = id };
		});
		// Only a purchase the store reported paid reaches here with its registered transaction; each is credited once.
		On("/billing/confirm", (a, r) =>
		{
			var results = new JsonObject();
			foreach (JsonNode p in r["purchases"] as JsonArray ?? new JsonArray())
			{
				string id = (string)p["transactionId"] ?? "";
				if (!m_Transactions.TryGetValue(id, out var t) || t.account != a.Seq || a.Confirmed.Contains(id)) continue;
				a.Confirmed.Add(id);
				a.Trophy += ProductTrophies(t.item);
				results[id] = true;
			}
			return new JsonObject { ["results"] = results };
		});
		On("/shop/billing/raven/cancel/", (a, r) => new JsonObject());
		On("/shop/billing/raven/remain/transaction/", (a, r) => new JsonObject { ["result"] = new JsonArray() });
	}

	// A store product id ends with its trophy count (e.g. "trophy_50").
	static long ProductTrophies(string itemId)
	{
		string digits = new string(itemId.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
		return digits.Length > 0 ? long.Parse(digits) : 0;
	}

	void RecoverTires(Account a)
	{
		if (a.Tires >= MaxTires) { a.TireTime = DateTime.UtcNow; return; }
		long steps = (long)(DateTime.UtcNow - a.TireTime).TotalSeconds / TireSeconds;
		a.Tires = Math.Min(MaxTires, a.Tires + steps);
		a.TireTime = a.TireTime.AddSeconds(steps * TireSeconds);
	}

	// At the top count the next tire is a whole period away: the period starts with the first tire spent.
	static int TireRemain(Account a) => a.Tires >= MaxTires ? TireSeconds : TireSeconds - (int)(DateTime.UtcNow - a.TireTime).TotalSeconds % TireSeconds;

	OwnedCar SelectedCar(Account a) => a.Cars.FirstOrDefault(c => c.Seq == a.SelectedCarSeq) ?? a.Cars[0];

	JsonObject UserInfo(Account a)
	{
		RecoverTires(a);
		OwnedCar car = SelectedCar(a);
		return new JsonObject
		{
			["info"] = new JsonObject
			{
				["tireCnt"] = a.Tires, ["tireRemainSecs"] = TireRemain(a), ["canPresent"] = a.CanPresent, ["isProfileDisplayAgreement"] = a.Privacy,
				["gold"] = a.Gold, ["trophyCnt"] = a.Trophy,
				["characterNo"] = a.SelectedDriver + 1, ["randomCharacterNo"] = a.RandomSelected ? a.RandomDriver + 1 : 0,
				["carNo"] = car.CarNo, ["carSeq"] = car.Seq, ["carClass"] = car.Class,
				["carAccel"] = car.Accel + 1, ["carSpeed"] = car.Speed + 1, ["carFuleCost"] = car.Oil + 1,
				["maxDistance"] = 0, ["maxPoint"] = a.BestScore, ["maxCombo"] = 0, ["maxGold"] = 0, ["maxScore"] = a.BestScore, ["maxSpeed"] = 0,
				["goldAmt"] = a.Gold, ["goldUse"] = 0, ["playCount"] = a.PlayCount, ["crashCount"] = 0, ["jumpCount"] = 0,
				["item1Use"] = 0, ["item2Use"] = 0, ["item3Use"] = 0, ["item4Use"] = 0, ["item5Use"] = 0, ["item6Use"] = 0, ["item7Use"] = 0,
				["totalDistance"] = a.TotalDistance, ["totalCombo"] = 0, ["maxSpeedCrashCount"] = 0, ["totalCarDestroyCount"] = 0,
				["friendInviteCnt"] = a.Invited.Count, ["dormancyTireSendCnt"] = 0, ["dormancyScore"] = 0,
				["isDormancyRewardPopup"] = false, ["isRewardFlag"] = false, ["newWeekStart"] = "6",
				["nickName"] = a.NickName, ["pictureUrl"] = a.PictureUrl, ["isRewardCompleteFlag"] = a.LadderRewarded, ["isExistGroup"] = true,
				["rivalWinCount"] = 0, ["totalRankRewardInit"] = "", ["friendInviteAcceptCnt"] = 0,
				["carClassUpgradeCnt"] = 0, ["carTuneCnt"] = 0, ["LastSyncKeyValue"] = a.LastSyncKey, ["isCompleteTutorial"] = a.TutorialDone,
			},
			["missions"] = new JsonArray(), ["records"] = new JsonArray(), ["Achievements"] = new JsonArray(),
		};
	}
}

public class LoginRefused : ServerError
{
	public System.Text.Json.Nodes.JsonObject Answer { get; }
	public LoginRefused(System.Text.Json.Nodes.JsonObject answer) : base((string)answer["errorCode"]) { Answer = answer; }
}
