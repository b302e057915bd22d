using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static CRSystem;
using static GameRun;

public class ShopTests
{
	internal const string Page = "LobbyShopPage(Clone)", Popup = "popup(Clone)";

	internal static GameServer.Account ToShop(GameRun run, Action<GameServer.Account> before = null)
	{
		run.ToLobby();
		run.Frames(60);
		GameServer.Account account = run.Player;
		Engine.Exceptions.Clear();
		if (before != null)
		{
			// The lobby may open on the shop tab kept from an earlier run: the shop is entered afresh.
			before(account);
			run.Send("LobbyTabButtonContents", "OnRankTab");
			run.Frames(60);
		}
		run.Send("LobbyTabButtonContents", "OnShopTab");
		run.Frames(60);
		Assert.True(GameObject.Find(Page) != null && Engine.Exceptions.Count == 0, "shop page: " + Errors());
		return account;
	}

	// A race item costs its price in gold and adds one to the game's and the server's count;
	// when the gold is short the code's own "GoldEmpty" popup comes and nothing is bought.
	[Fact]
	public void BuyARaceItem()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToShop(run);
			long gold = account.Gold;
			run.Send(Page, "OnNos");
			run.Send(Page, "OnBuyItem");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.Equal(gold - 800, account.Gold);
			Assert.Equal(account.Gold, PlayerDataBase.instance.gold_f);
			Assert.Equal(1, account.Items[(int)eItemCode.Nos]);
			Assert.Equal(1, UserItemData.itemInfo.GetItemCount(eItemCode.Nos));

			run.Send(Page, "OnEmergency");
			for (int i = 0; i < 5 && account.Gold >= 1500; i++)
			{
				run.Send(Page, "OnBuyItem");
				run.Frames(60);
			}
			long left = account.Gold;
			int count = account.Items[(int)eItemCode.Emergency];
			Assert.True(count > 0 && left < 1500);
			Assert.Equal(count, UserItemData.itemInfo.GetItemCount(eItemCode.Emergency));
			run.Send(Page, "OnBuyItem");
			run.Frames(60);
			Assert.Equal("GoldEmpty", PopupKey());
			Assert.Equal(left, account.Gold);
			Assert.Equal(left, PlayerDataBase.instance.gold_f);
			Assert.Equal(count, UserItemData.itemInfo.GetItemCount(eItemCode.Emergency));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}

	// Trophies buy gold through the gold shop; the game and the server show the same sums.
	[Fact]
	public void TrophiesBuyGold()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToShop(run);
			long gold = account.Gold, trophies = account.Trophy;
			run.Send(Page, "OnGold");
			run.Frames(30);
			run.Send("ShopGoldMain(Clone)", "OnBuyGold_1");
			run.Frames(5);
			Assert.Equal("BuyGoldExp", PopupKey());
			run.Send(Popup, "OnOkClick");
			run.Frames(60);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.Equal("BuyCompleteGold", PopupKey());
			Assert.Equal(gold + 2500, account.Gold);
			Assert.Equal(trophies - 5, account.Trophy);
			Assert.Equal(account.Gold, PlayerDataBase.instance.gold_f);
			Assert.Equal(account.Trophy, PlayerDataBase.instance.trophySelectCar);
		}
	}

	// Trophies bought with money go through the billing chain to the store, which answers unpaid:
	// the code's own "FailPurchase" popup comes and no trophy is added.
	[Fact]
	public void BuyTrophiesWithMoneyFailsUnpaid()
	{
		using (var run = new GameRun())
		{
			GameServer.Account account = ToShop(run);
			long trophies = account.Trophy;
			run.Send(Page, "OnTrophy");
			run.Frames(30);
			run.Send("ShopTrophyMain(Clone)", "OnTrophy0");
			run.Frames(5);
			Assert.Equal("TrophyPopupMent", PopupKey());
			run.Send(Popup, "OnOkClick");
			Assert.True(run.Until(() => PopupKey() == "FailPurchase", 300), "fail popup: " + PopupKey() + "\n" + Errors());
			Assert.Equal("R_2000", ((PopUp)UnityEngine.Object.FindObjectOfType(typeof(PopUp))).list[0]);
			run.Send(Popup, "OnOkClick");
			run.Frames(30);
			Assert.True(Engine.Exceptions.Count == 0, Errors());
			Assert.Null(GameObject.Find("ShopTrophyMain(Clone)"));
			Assert.Equal(trophies, account.Trophy);
			Assert.Equal(trophies, PlayerDataBase.instance.trophy);
		}
	}
}
