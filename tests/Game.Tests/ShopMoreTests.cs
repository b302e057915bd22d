using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static CRSystem;
using static GameRun;
using static ShopTests;

public class ShopMoreTests
{
	static string RebuyLabel(int i)
	{
		return GameObject.Find("ToolBoxBoughtInfoPopup(Clone)").GetComponent<UIToolBoxInfo>().m_popupLabel[i].text;
	}

	// At 99 of an item the code's own "SVC_5003" popup comes and nothing is bought.
	[Fact]
	public void RaceItemStopsAt99()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToShop(run, a => a.Items[(int)eItemCode.Nos] = 99);
			long gold = account.Gold;
			Assert.Equal(99, UserItemData.itemInfo.GetItemCount(eItemCode.Nos));
			run.Send(Page, "OnNos");
			run.Send(Page, "OnBuyItem");
			run.Frames(30);
			Assert.Equal("SVC_5003", PopupKey());
			Assert.Equal(gold, account.Gold);
			Assert.Equal(gold, PlayerDataBase.instance.gold_f);
			Assert.Equal(99, account.Items[(int)eItemCode.Nos]);
			Assert.Equal(99, UserItemData.itemInfo.GetItemCount(eItemCode.Nos));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Offline: with no network the item is bought locally (one more, gold less its price) and the
	// purchase is saved as an offline record; a tool box needs the server: the code's offline popup.
	[Fact]
	public void RaceItemBoughtOffline()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToShop(run);
			long gold = account.Gold;
			Application.internetReachability = NetworkReachability.NotReachable;
			run.Send(Page, "OnNos");
			run.Send(Page, "OnBuyItem");
			run.Frames(30);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.Equal(1, UserItemData.itemInfo.GetItemCount(eItemCode.Nos));
			Assert.Equal(gold - 800, PlayerDataBase.instance.gold_f);
			Assert.Equal(1, PlayerPrefs.GetInt("OfflineSaveCount", 0));
			string record = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector).Decrypt(PlayerPrefs.GetString("OfflineQueryData_0"));
			Assert.EndsWith("_0", record);
			Assert.Equal(gold, account.Gold);
			Assert.False(account.Items.ContainsKey((int)eItemCode.Nos));

			run.Send(Page, "OnBox");
			run.Send(Page, "OnBuyItem");
			run.Frames(30);
			Assert.Equal("OfflineCoutionPopup", PopupKey());
			Assert.Equal(1, PlayerPrefs.GetInt("OfflineSaveCount", 0));
			run.Send(Popup, "OnOkClick");
			run.Frames(5);
			run.Send(Page, "OnTrophy");
			run.Frames(5);
			Assert.Equal("OfflineCoutionPopup", PopupKey());
			Assert.Null(GameObject.Find("ShopTrophyMain(Clone)"));
		}
	}

	// A tool box draws two tool-box items; the re-roll draws again for the re-roll price, which
	// the server raises, and the shop's refresh keeps the draw; with too little gold for it the code's
	// own "GoldEmpty" popup comes; a race spends the box, and the next costs the box's price again.
	[Fact]
	public void ToolBoxReRoll()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToShop(run);
			long gold = account.Gold;
			run.Send(Page, "OnBox");
			run.Send(Page, "OnBuyItem");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.NotNull(GameObject.Find("ToolBoxBoughtInfoPopup(Clone)"));
			Assert.Equal(gold - 600, account.Gold);
			Assert.Equal(account.Gold, PlayerDataBase.instance.gold_f);
			Assert.True(account.ToolBoxDraw > 0);
			LobbyShopPage page = GameObject.Find(Page).GetComponent<LobbyShopPage>();
			Assert.Equal(GameServer.Server.ToolBoxRebuyPrice, page.toolboxReBuyGold);
			Assert.Equal("300", RebuyLabel(1));
			Assert.NotEqual("", RebuyLabel(0));

			long before = account.Gold;
			run.Send("ToolBoxBoughtInfoPopup(Clone)", "OnRebuy");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.Equal(before - GameServer.Server.ToolBoxRebuyPrice, account.Gold);
			Assert.Equal(account.Gold, PlayerDataBase.instance.gold_f);
			Assert.Equal(1, account.ToolBoxRetry);
			Assert.Equal(400, page.toolboxReBuyGold);
			Assert.Equal("400", RebuyLabel(1));
			run.Send("ToolBoxBoughtInfoPopup(Clone)", "OnCancel");
			run.Send("LobbyTabButtonContents", "OnRankTab");
			run.Frames(60);
			run.Send("LobbyTabButtonContents", "OnShopTab");
			run.Frames(60);
			ItemDataBase.inst.GetItemIndexFromRandomIndex(account.ToolBoxDraw, out var drawn);
			Assert.All(drawn, code => Assert.Equal(1, UserItemData.itemInfo.GetItemCount(code)));
			Assert.Equal(drawn.Select(code => code.ToString()), page.labels.Take(2).Select(l => l.text));
			run.Send(Page, "OnBox");
			run.Send(Page, "OnBuyItem");
			run.Frames(60);
			Assert.Equal(2, account.ToolBoxRetry);

			while (account.Gold >= page.toolboxReBuyGold)
			{
				run.Send("ToolBoxBoughtInfoPopup(Clone)", "OnRebuy");
				run.Frames(60);
			}
			long left = account.Gold;
			int retries = account.ToolBoxRetry;
			run.Send("ToolBoxBoughtInfoPopup(Clone)", "OnRebuy");
			run.Frames(30);
			Assert.Equal("GoldEmpty", PopupKey());
			Assert.Equal(retries, account.ToolBoxRetry);
			Assert.Equal(left, account.Gold);
			Assert.Equal(left, PlayerDataBase.instance.gold_f);
			Assert.True(Engine.Exceptions.Count == 0, Errors());

			run.Send(Popup, "OnCancelClick");
			run.Send("ToolBoxBoughtInfoPopup(Clone)", "OnCancel");
			RaceTests.ToRace(run);
			RaceTests.QuitToLobby(run);
			run.Frames(60);
			run.Send("LobbyTabButtonContents", "OnShopTab");
			run.Frames(60);
			Assert.Equal(0, account.ToolBoxDraw);
			run.Send(Page, "OnBox");
			Assert.Equal(600, GameObject.Find(Page).GetComponent<LobbyShopPage>().itemCost);
		}
	}

	// Trophies buy tires from the top bar's tire board; the game and the server show the same
	// sums; a pack dearer than the trophies held gives the code's own "ShortTrophy" popup.
	[Fact]
	public void TrophiesBuyTires()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(60);
			GameServer.Account account = run.Player;
			long tires = account.Tires, trophies = account.Trophy;
			Engine.Exceptions.Clear();
			run.Send("m_TireBoard", "OnBuyTire");
			run.Frames(30);
			run.Send("ShopTireMain(Clone)", "OnBuyTire_2");
			run.Frames(5);
			Assert.Equal("BuyTireExp", PopupKey());
			run.Send(Popup, "OnOkClick");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.Equal("BuyCompleteTire", PopupKey());
			Assert.Equal(tires + 12, account.Tires);
			Assert.Equal(trophies - 10, account.Trophy);
			Assert.Equal(account.Tires, PlayerDataBase.instance.tireCount);
			Assert.Equal(account.Trophy, PlayerDataBase.instance.trophySelectCar);
			run.Send(Popup, "OnOkClick");
			run.Frames(5);

			run.Send("ShopTireMain(Clone)", "OnBuyTire_6");
			run.Frames(5);
			Assert.Equal("ShortTrophy", PopupKey());
			Assert.Equal(trophies - 10, account.Trophy);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Paid: the Raven setting picks the Raven-style processor (BillingProcessorForGlobal), which
	// registers the purchase, pays through the store (made to pay by this test's own call) and confirms
	// it; the server adds the product's trophies once and the game shows them. At the next login the player is a buyer:
	// the lobby, with the first-purchase offer on and five races played, makes no offer.
	[Fact]
	public void BuyTrophiesWhenTheStorePays()
	{
		using (var run = new GameRun())
		{
			run.server.Features["FirstApproval"] = true;
			GameServer.Account account = ToShop(run);
			long trophies = account.Trophy;
			run.Send(Page, "OnTrophy");
			run.Frames(30);
			run.Send("ShopTrophyMain(Clone)", "OnTrophy0");
			run.Frames(5);
			Assert.Equal("TrophyPopupMent", PopupKey());
			Device.storePays = true;
			try
			{
				run.Send(Popup, "OnOkClick");
				run.Frames(1);
				GameObject processor = GameObject.Find("BillingProcessor");
				Assert.True(processor != null && processor.GetComponent<BillingProcessorForGlobal>() != null, "processor");
				Assert.True(run.Until(() => PopupKey() == "BuyCompleteTrophy", 300), "complete popup: " + PopupKey() + "\n" + Errors());
			}
			finally { Device.storePays = false; }
			Assert.Equal("10", ((PopUp)UnityEngine.Object.FindObjectOfType(typeof(PopUp))).list[0]);
			Assert.Single(account.Confirmed);
			Assert.Equal(trophies + 10, account.Trophy);
			Assert.Equal(account.Trophy, PlayerDataBase.instance.trophy);
			Assert.True(Engine.Exceptions.Count == 0, Errors());

			OfflineTests.Relaunch(run);
			Player.instance.playCount = 5;
			Generic_Title title = GameObject.Find("Title").GetComponent<Generic_Title>();
			Assert.True(run.Until(() => title.m_GuestPlayButton.gameObject.activeInHierarchy, 3000), Errors());
			run.Send("Title", "OnClickGuestPlay");
			run.Frames(5);
			run.Send("Title", "OnSkipIntro");
			// The offer would come first of the lobby's popups, before the attendance and the tutorial.
			Assert.True(run.Until(() => new[] { "NoneBuyUser(Clone)", "SevenDayAttendEventPop(Clone)", "Tutorial_Reward(Clone)" }.Any(p => GameObject.Find(p) != null), 6000), Errors());
			Assert.Null(GameObject.Find("NoneBuyUser(Clone)"));
		}
	}

	// Pending: the store paid (this test's own call) but the game left the lobby before confirming;
	// the next shop open finds the store's unconsumed purchase, confirms it and shows the trophies added.
	[Fact]
	public void PendingPurchaseIsConfirmedOnShopOpen()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToShop(run);
			long trophies = account.Trophy;
			run.Send(Page, "OnTrophy");
			run.Frames(30);
			run.Send("ShopTrophyMain(Clone)", "OnTrophy0");
			run.Frames(5);
			Device.storePays = true;
			try
			{
				run.Send(Popup, "OnOkClick");
				Assert.True(run.Until(() => BillingPlatform.instance.currentRequestCommand == BillingPlatform.eCurrnetRequestCommand.Command_Purchase, 300), "store");
				Application.LoadLevel("Lobby");
				run.Frames(120);
			}
			finally { Device.storePays = false; }
			Assert.Equal(trophies, account.Trophy);
			Engine.Exceptions.Clear();
			run.Send("LobbyTabButtonContents", "OnShopTab");
			run.Frames(60);
			run.Send(Page, "OnTrophy");
			Assert.True(run.Until(() => PopupKey() == "BuyTransactionTrophy", 300), "transaction popup: " + PopupKey() + "\n" + Errors());
			Assert.Equal("10", ((PopUp)UnityEngine.Object.FindObjectOfType(typeof(PopUp))).list[0]);
			Assert.Equal(trophies + 10, account.Trophy);
			Assert.Equal(account.Trophy, PlayerDataBase.instance.trophy);
			Assert.True(Engine.Exceptions.Count == 0, Errors());

			run.Send(Popup, "OnOkClick");
			run.Send("ShopTrophyMain(Clone)", "OnExit");
			run.Frames(30);
			run.Send(Page, "OnTrophy");
			run.Frames(60);
			Assert.Null(PopupKey());
			Assert.Equal(trophies + 10, account.Trophy);
		}
	}

	// First-purchase offer: with the server's FirstApproval switch on, a player who has not bought
	// and has five races this session (set here in place of the races) meets the offer on entering the
	// lobby; its purchase goes through the billing chain: unpaid gives the code's own "FailPurchase",
	// paid (this test's own call) adds the offer's 20 trophies on the server and in the game.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FirstPurchaseOffer(bool pays)
	{
		using (var run = new GameRun())
		{
			run.server.Features["FirstApproval"] = true;
			Player.instance.playCount = 5;
			run.ToLobby();
			Assert.True(run.Until(() => GameObject.Find("NoneBuyUser(Clone)") != null, 600), "offer: " + Errors());
			GameServer.Account account = run.Player;
			long trophies = account.Trophy;
			Device.storePays = pays;
			try
			{
				run.Send("NoneBuyUser(Clone)", "BuyOk");
				run.Until(() => PopupKey() == "FailPurchase" || GameObject.Find("NoneBuyUser(Clone)") == null, 300);
			}
			finally { Device.storePays = false; }
			if (!pays)
			{
				Assert.Equal("FailPurchase", PopupKey());
				Assert.Equal("R_2000", ((PopUp)UnityEngine.Object.FindObjectOfType(typeof(PopUp))).list[0]);
				run.Send(Popup, "OnOkClick");
				run.Frames(30);
			}
			Assert.Null(GameObject.Find("NoneBuyUser(Clone)"));
			Assert.Equal(pays ? trophies + 20 : trophies, account.Trophy);
			Assert.Equal(account.Trophy, PlayerDataBase.instance.trophy);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// The shop's coupon button opens the coupon page for the player, its request sealed with the
	// session's key; the free-trophy button opens the notice page; the trophy shop's coupon button
	// opens the coupon page and closes the shop.
	[Fact]
	public void CouponAndNoticePages()
	{
		using (var run = new GameRun())
		{
			ToShop(run);
			run.Send(Page, "OnCoupon");
			run.Frames(5);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			const string coupon = "http://coupon-webview.example/coupon/form?couponReq=/";
			Assert.StartsWith(coupon, Engine.LastOpenedURL);
			string request = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector).Decrypt(Engine.LastOpenedURL.Substring(coupon.Length));
			Assert.Contains("\"channelId\":\"" + SocialPlatformDataBase.instance.userData.gameServerUserID + "\"", request);
			Assert.NotNull(GameObject.Find("WebView(Clone)"));
			run.Send("WebView(Clone)", "OnWebViewExit");
			run.Frames(5);
			Assert.Null(GameObject.Find("WebView(Clone)"));

			run.Send(Page, "OntrophyFreeCharge");
			run.Frames(5);
			Assert.Equal("http://notice.example/mobilenotice/game/", Engine.LastOpenedURL);
			run.Send("WebView(Clone)", "OnWebViewExit");

			run.Send(Page, "OnTrophy");
			run.Frames(30);
			run.Send("ShopTrophyMain(Clone)", "OnCoupon");
			run.Frames(5);
			Assert.StartsWith(coupon, Engine.LastOpenedURL);
			Assert.Null(GameObject.Find("ShopTrophyMain(Clone)"));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
