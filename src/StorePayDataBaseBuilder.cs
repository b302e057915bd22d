using UnityEngine;

/// <summary>
/// Sets up the in-app purchases database.
/// </summary>
public class StorePayDataBaseBuilder
{
    public StorePayDataBaseBuilder()
    {
        // NOP
    }

    public static void Build(StorePayDataBase dataBase)
    {
        // USD is set as the price currency; both KRW and USD prices are still added to every item.
        dataBase.priceCurrencyType = StorePayDataBase.ePriceCurrency.USD;
        
        // 아이템 상품 1 Coins
        StorePayData tmpData = null;

        tmpData = new StorePayData();
       
        // Code, trophy count and prices come from localization keys; a missing or non-numeric
        // value makes Convert.ToInt32 or float.Parse throw and stops the rest of the build.
        tmpData.Init(
            StorePayDataBase.eItemCode.ShopItem_1,
            Localization.instance.Get("ShopItemCode_1"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_1"))
        );
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_1")));
        // float.Parse uses the current culture, so a comma decimal locale reads a dot price
        // differently or throws.
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_1")));
       
        dataBase.AddData(tmpData);
       
        // 아이템 상품 2 Coins
        tmpData = new StorePayData();
       
        tmpData.Init(
            StorePayDataBase.eItemCode.ShopItem_2,
            Localization.instance.Get("ShopItemCode_2"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_2"))
        );
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_2")));
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_2")));
        
        dataBase.AddData(tmpData);
       
        // 아이템 상품 3 Coins
        tmpData = new StorePayData();
       
        tmpData.Init(
            StorePayDataBase.eItemCode.ShopItem_3,
            Localization.instance.Get("ShopItemCode_3"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_3"))
        );
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_3")));
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_3")));
        
        dataBase.AddData(tmpData);

        // 아이템 상품 4 Coins
        tmpData = new StorePayData();
       
        tmpData.Init(
            StorePayDataBase.eItemCode.ShopItem_4,
            Localization.instance.Get("ShopItemCode_4"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_4"))
        );
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_4")));
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_4")));
       
        dataBase.AddData(tmpData);
       
        // 아이템 상품 5 Coins
        tmpData = new StorePayData();
       
        tmpData.Init(
            StorePayDataBase.eItemCode.ShopItem_5,
            Localization.instance.Get("ShopItemCode_5"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_5"))
        );
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_5")));
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_5")));
        
        dataBase.AddData(tmpData);
       
        // 아이템 상품 6 Coins
        tmpData = new StorePayData();
       
        tmpData.Init(
            StorePayDataBase.eItemCode.ShopItem_6,
            Localization.instance.Get("ShopItemCode_6"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_6"))
        );
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_6")));
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_6")));
        
        dataBase.AddData(tmpData);

        // 이벤트용 재구매 유저 상품
        tmpData = new StorePayData();

        // Event items follow the same pattern under their own key suffixes.
        tmpData.Init(
            StorePayDataBase.eItemCode.Event_BuyUserRebuy,
            Localization.instance.Get("ShopItemCode_RebuyUser"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_RebuyUser"))
        );

        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_RebuyUser")));
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_RebuyUser")));

        dataBase.AddData(tmpData);

        // 이벤트용 미구매 유저 상품
        tmpData = new StorePayData();

        tmpData.Init(
            StorePayDataBase.eItemCode.Event_NoneBuyUser,
            Localization.instance.Get("ShopItemCode_NoneBuyUser"),
            System.Convert.ToInt32(Localization.instance.Get("ShopItemTrophy_NoneBuyUser"))
        );
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, System.Convert.ToInt32(Localization.instance.Get("ShopItemPrice_KRW_NoneBuyUser")));
        tmpData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, float.Parse(Localization.instance.Get("ShopItemPrice_USD_NoneBuyUser")));

        dataBase.AddData(tmpData);
    }

}
