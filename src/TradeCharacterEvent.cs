/*
 * Drives a driver-trade panel. The player gives up an owned driver and receives an unowned one
 * marked tradeable, paying the buy driver's cost minus the sold driver's trade value. InitTrade
 * splits DriverManager's drivers into two lists, and the arrow handlers move wrapping indexes over
 * them and refresh the labels and pictures. Confirming checks the trophy balance and sends the
 * trade to the server; on success it updates local ownership and closes the TradeCharacterPop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static CRSystem;

public class TradeCharacterEvent : MonoBehaviour {
	public UILabel[] sellInfoLabels;
	public UILabel[] buyInfoLabels;
	public UILabel[] commonInfoLabels;
	
	public UISprite sellCharPic;
	public UISprite buyCharPic;
	
	private int buyCharIndex;
	private int sellCharIndex;
	
	private int buy_CharNum;
	private int sell_CharNum;
	
	private long buyCost;
	private long sellCost;
	private long tradeCost;
	
	private enum eBuyInfo{
		charName,
		charExp,
		originPrice
	}
	
	private enum eSellInfo{
		charName,
		charExp,
		tradePrice
	}
	
	private enum eCommonInfo{
		tradeDesc,
		finalTradePrice
	}
	
	NetRecive.CharacterRewardSellInfo m_SellInfoPacket;
	NetRecive.CharacterRewardBuyInfo m_BuyInfoPacket;
	
	public TradeCharacterPop tradeCharPop;
	
	private List<long> m_HaveDriverList = new List<long>();
	private List<long> m_DoNotHaveDriverList = new List<long>();
	
	public void InitTrade()
	{
		// DriverData is looked up before the ownership check but is used only for unowned drivers.
		// Owned drivers with key 0 are left out of the sell list.
		foreach (KeyValuePair<long, Driver> item in DriverManager.instance.dic)
		{
			DriverData data = DriverDataBase.inst.GetDriverDataFromServerIndex(item.Key);
			
			if (item.Value.haveDriver)
			{
				if(item.Key != 0)
					m_HaveDriverList.Add(item.Key);
				continue;
			}
		
			if (data.isTrade == true)
				m_DoNotHaveDriverList.Add(item.Key);
		}
		
		// Both pictures share one atlas, so later updates only change sprite names.
		UIAtlas mAtlasDriver = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
		
		sellCharPic.atlas = mAtlasDriver;
		buyCharPic.atlas = mAtlasDriver;
		UpdataAll();
	}
	
	void UpdataAll(){
		SetBuyUI();
		SetSellUI();
		SetCommonUI();
	}
	
	void SetBuyUI()
	{

		// Needs a non-empty list, and the long server key is cast to int for the lookup. The text
		// key is the client index plus one, so client index 0 shows Char1 and Char1Exp while the
		// sprite is PTDriverPc0.
		buy_CharNum = (int)m_DoNotHaveDriverList[buyCharIndex];
		
		DriverData curData = DriverDataBase.inst.GetDriverDataFromServerIndex(buy_CharNum);
		long curClientIndex = (int)curData.clientIndex;

		buyCharPic.spriteName = "PTDriverPc" + curClientIndex;
		buyInfoLabels[(int)eBuyInfo.charName].text = Localization.instance.Get("Char" + (curClientIndex+1));
		buyInfoLabels[(int)eBuyInfo.charExp].text = Localization.instance.Get("Char" + (curClientIndex+1) + "Exp");
		buyInfoLabels[(int)eBuyInfo.originPrice].text = curData.cost .ToString();
		buyCost = curData.cost;
		
		SetCommonUI();
	}
	
	void SetSellUI()
	{
		sell_CharNum = (int)m_HaveDriverList[sellCharIndex];
		
		DriverData curData = DriverDataBase.inst.GetDriverDataFromServerIndex(sell_CharNum);
		long curClientIndex = (int)curData.clientIndex;
		
		sellCharPic.spriteName = "PTDriverPc" + curClientIndex;
		// eBuyInfo indexes the sell labels here. Its values 0 to 2 line up with eSellInfo, so the
		// third label shows the trade value.
		sellInfoLabels[(int)eBuyInfo.charName].text = Localization.instance.Get("Char" + (curClientIndex+1));
		sellInfoLabels[(int)eBuyInfo.charExp].text = Localization.instance.Get("Char" + (curClientIndex+1) + "Exp");
		sellInfoLabels[(int)eBuyInfo.originPrice].text = curData.tradeCost.ToString();
		sellCost = curData.tradeCost;
		
		SetCommonUI();
	}
	
	void SetCommonUI()
	{

		// A cost of 300 against a trade value of 100 gives 200, while a trade value of 400 clamps
		// the price to 0.
		tradeCost = buyCost - sellCost;
		
		if(tradeCost < 0)
			tradeCost = (int)0;
		
		commonInfoLabels[(int)eCommonInfo.tradeDesc].text = string.Format(Localization.instance.Get("TradeChar_TradeDesc"), sellInfoLabels[(int)eSellInfo.charName].text, buyInfoLabels[(int)eBuyInfo.charName].text);
		
		commonInfoLabels[(int)eCommonInfo.finalTradePrice].text = tradeCost.ToString();
	}
	
	void OnSellRightBtn()
	{
		// Indexes wrap: past the last entry goes to 0, and before 0 goes to the last. With one
		// entry the index stays at 0.
		if(sellCharIndex >= m_HaveDriverList.Count -1)
		{
			sellCharIndex = 0;
		}
		else
			sellCharIndex += 1;
		
		SetSellUI();
	}
	
	void OnSellLeftBtn()
	{
		if(sellCharIndex <= 0)
		{
			sellCharIndex = m_HaveDriverList.Count - 1;
		}
		else
			sellCharIndex -= 1;
		
		SetSellUI();
	}
	
	void OnBuyRightBtn()
	{
		if(buyCharIndex >=  m_DoNotHaveDriverList.Count - 1)
		{
			buyCharIndex = 0;
		}
		else
			buyCharIndex += 1;
		
		SetBuyUI();
	}
	
	void OnBuyLeftBtn()
	{
		if(buyCharIndex <= 0)
		{
			buyCharIndex = m_DoNotHaveDriverList.Count - 1;
		}
		else
			buyCharIndex -= 1;
		
		SetBuyUI();
	}
	
	void OnBuyTradeChar()
	{
		PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "OnBuyTradeCharOK", string.Empty, "TradeChar_Confirm", sellInfoLabels[(int)eSellInfo.charName].text, buyInfoLabels[(int)eBuyInfo.charName].text);
	}
	
	void OnBuyTradeCharOK()
	{
		// tradeCost is the value from the last UI refresh.
		if(PlayerDataBase.instance.trophy >= tradeCost)
		{
			StartCoroutine( CharacterRewardBuyConfirm() );
		}
		else
		{
			PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
		}
	}

	//트로피 구매 화면으로 이동 
	void OnBuyTrophy() {
		
		if(OfflineManager.instance.isOfflineMode) {
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

		Vector3 offset = new Vector3(0.0f, 0.0f, -150.0f);
		ShopTrophy.Create( offset, HTTP.instance.accountSeq );
	}

	IEnumerator CharacterRewardBuyConfirm() {
		Loading.Create("CharacterRewardBuy");

		NetQuery.CharacterRewardBuy query = new NetQuery.CharacterRewardBuy();
		query.Build(sell_CharNum, buy_CharNum); //1 - sourceCharacter var, 2 - virtualCharacter var  

		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync(query, netResult, true));

		if(netResult.isSuccess) {
			PopUp.Create(PopUp.eStyle.Ok, this.gameObject, string.Empty, string.Empty, "TradeChar_TradeSuccess");
			NetRecive.CharacterRewardBuy packet = netResult.GetReciveData<NetRecive.CharacterRewardBuy>();
			PlayerDataBase.instance.trophy = packet.trophyValue;

			// Local ownership flips for the sold driver and for the driver number the server
			// returns in newCharNo.
			DriverManager.instance.dic[sell_CharNum].haveDriver = false;
			DriverManager.instance.dic[packet.newCharNo].haveDriver = true;
			DriverData sellDriver = DriverDataBase.inst.GetDriverDataFromServerIndex(sell_CharNum);
			
			// isModifyDriverInfo is raised when either driver has isVisibleStore set to false.
			if(sellDriver.isVisibleStore == false)
			{
				DriverManager.instance.isModifyDriverInfo = true;
			}
			else
			{
				DriverData buyDriver = DriverDataBase.inst.GetDriverDataFromServerIndex(packet.newCharNo);
				if(buyDriver.isVisibleStore == false)
				{
					DriverManager.instance.isModifyDriverInfo = true;
				}
			}
			
			DriverManager.instance.trade_sourceCharNo = sell_CharNum;
			DriverManager.instance.trade_newCharNo = packet.newCharNo;
			
			Generic_HTTP_Log.DriverTrade(sell_CharNum, packet.newCharNo, tradeCost, packet.trophyValue);

			// The panel closes only on success. The loading overlay is released either way.
			tradeCharPop.ExitPopup(true);
		}

		Loading.ReleaseObject();
	}

	void ReciveFail(string errorCode){
		PopUp.Create(PopUp.eStyle.Ok, this.gameObject ,string.Empty, string.Empty, "TradeChar_TradeFail", errorCode);
		
	}
}
