/*
 * Runs a car trade-in popup. The player gives up an owned, tradeable car that is not class C,
 * takes an unowned tradeable car, and pays a trophy price reduced by the given-up car's discount.
 * Build fills m_CarList from CarInfoManager and picks the starting pair. The arrow handlers step
 * through m_CarList in its enumeration order, and on the buy side, wrapping past either end flips
 * the viewed class between S and R and switches originPrice between 120 and 260. SetCarNameBoard
 * refreshes the price labels once both sides are chosen, and confirming sends the trade to the
 * server, applies the reply and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static CRSystem;
using System.Text;

public class TradeCarPop : PopupBase {
		/// <summary>
		/// Slot indexes into slider_sell and slider_buy. Both arrays need at least four entries,
		/// because Weight indexes slot 3.
		/// </summary>
		public enum eGaugeType {
		Speed, Accel,  Oil,  Weight,  MaxCount,
	}

	public UISprite carIcon_Sell;
	public UISprite carIcon_Buy;
	public UISprite carClassSprite_Sell;
	public UISprite carClassSprite_Buy;
	public UISprite m_CarClassSprite_SellName;
	public UISprite m_CarClassSprite_BuyName;
	public UISlider[] slider_sell;
	public UISlider[] slider_buy;
	public UILabel tradeSellTrophy;
	public UILabel popTradeSellTrophy;
	public UILabel carNameLabel_Sell;
	public UILabel carNameLabel_Buy;
	public UILabel tradeOriginTrophyLabel;
	public UILabel tradeSaleTrophyLabel;
	public UILabel popTradeSaleTrophy;
	public UILabel popTradeCarName;
	/// <summary>
	/// Every car from CarInfoManager, keyed by car name. Its enumeration order is the order the
	/// arrow buttons step through, and navigation wraps at both ends.
	/// </summary>
	private Dictionary<string, CarDynamicData> m_CarList = new Dictionary<string, CarDynamicData>();
	
	CarDynamicData curCarInfo_Buy;
	CarDynamicData curCarInfo_Sell;
	int[] TrophyValueArray;
	/// <summary>
	/// Base trophy price before the discount. The buy-side wrap logic sets it to 120 while class S
	/// is viewed and to 260 while class R is viewed.
	/// </summary>
	public int originPrice = 120;

	eCarClassType m_CurCarClass_Buy;
	eCarClassType m_CurCarClass_Sell;
	
	public enum eTradeType
	{
		CarSell,
		CarBuy,
		None,
	}

	public UILabel m_TitleName;
	
	/// <summary>
	/// The one live popup. Create releases any previous one before making a new one.
	/// </summary>
	static TradeCarPop ms_Instance = null;
	
	/// <summary>
	/// Class shown for the buy car. It starts at S in Build and changes only when buy navigation
	/// wraps, and it drives the buy icon, the gauges, the price and the class sent to the server.
	/// </summary>
	eCarClassType m_CurCarClassView_Buy;
	
	public static TradeCarPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		// The temporary instance only serves to call SetPopup. ms_Instance is then replaced by the
		// component on the loaded prefab, and that component is the one that gets the handler and
		// runs Build.
		ms_Instance = new TradeCarPop();
		GameObject obj = ms_Instance.SetPopup("UI/Prefabs/TradeCarPop");
		ms_Instance = obj.GetComponent<TradeCarPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Build();
		
		return ms_Instance;
	}

	public static void ReleaseObject() {
		if(ms_Instance == null) {
			return;
		}

		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}

	void Build() {
		
		m_TitleName.text = Localization.instance.Get("TradeCarTitleName");
		bool SellAct = false;
		bool BuyAct = false;
		
		m_CurCarClassView_Buy = eCarClassType.S;
		ArrayList carInfoArrayContainer = CarInfoManager.instance.carInfoArrayContainer;
		
		// Every car is added, so a duplicate carName makes Dictionary.Add throw. Each qualifying
		// car overwrites the previous pick, so the last qualifying car in the container becomes
		// the initial sell or buy choice.
		for(int i = 0; i < carInfoArrayContainer.Count; ++i) {
			CarDynamicData carInfo = carInfoArrayContainer[i] as CarDynamicData;
			m_CarList.Add(carInfo.carName, carInfo);
			if (carInfo.isHaveCar && carInfo.isPossibleTradeCar && !carInfo.IsUserClassType(eCarClassType.C))
            {
				curCarInfo_Sell = carInfo;
				setCarIcon(eTradeType.CarSell);
				GetCarAbilityBySell(curCarInfo_Sell);
				SetCarNameBoard(curCarInfo_Sell.carName, curCarInfo_Sell.userCarClassType, eTradeType.CarSell);
				SellAct = true;
			}
			
			if(!carInfo.isHaveCar && carInfo.isPossibleTradeCar) {
				curCarInfo_Buy = carInfo;
				setCarIcon(eTradeType.CarBuy);
				GetCarAbilityByBuy(curCarInfo_Buy.carName, m_CurCarClassView_Buy);
				SetCarNameBoard(curCarInfo_Buy.carName, m_CurCarClassView_Buy, eTradeType.CarBuy);
				BuyAct = true;
			}
		}
		
		// The buy side is checked first, so when neither side has a car only the no-buy message
		// appears. Either missing side closes the popup at once with a Cancel result.
		if(BuyAct == false)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "TradeCarNoting_Buy");
			OnExit();
		}
		else
		{
			if(SellAct == false)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "TradeCarNoting_Sell");
				OnExit();
			}
		}
	}

	void SetCarNameBoard(string carName, eCarClassType classType, eTradeType tradeType) {
		if(tradeType == eTradeType.CarSell) {
			// Only the sell side is recoloured here. The buy side's red or white is set by the
			// wrap logic in GetNextCarName_Buy and GetPrevCarName_Buy.
			if(classType == eCarClassType.R) {
                carClassSprite_Sell.color = Color.red;
                m_CarClassSprite_SellName.color = Color.red;
            }
			else{
                carClassSprite_Sell.color = Color.white;
                m_CarClassSprite_SellName.color = Color.white;
            }
			
			carClassSprite_Sell.spriteName = "PTMyCarClass" + classType.ToString();
			carNameLabel_Sell.text = Localization.instance.Get("CarName_" + carName.ToString());
			m_CurCarClass_Sell = classType;
		}
		if (tradeType == eTradeType.CarBuy)
        {
			carClassSprite_Buy.spriteName = "PTMyCarClass" + classType.ToString();
			carNameLabel_Buy.text = Localization.instance.Get("CarName_" + carName.ToString());	
			m_CurCarClass_Buy = classType;
		}
		
		// Prices are shown only once both sides are set, since during Build the first call can
		// come before any buy car is chosen. The discount is capped at originPrice: with 120 and a
		// discount of 150, curPrice becomes 0, popTradeSellTrophy shows 120 and tradeSellTrophy
		// shows the full 150.
		if(curCarInfo_Sell != null && curCarInfo_Buy != null) {
			int Discount = TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell);
			tradeSellTrophy.text = Discount.ToString();
			
			int originPrice = this.originPrice;
			tradeOriginTrophyLabel.text = originPrice.ToString();
		
			int curPrice = originPrice - Discount;
			if(curPrice < 0) curPrice = 0;
			
			popTradeSellTrophy.text = (originPrice-curPrice).ToString();
			popTradeSaleTrophy.text = curPrice.ToString();
			tradeSaleTrophyLabel.text = curPrice.ToString();
			string str = string.Format(Localization.instance.Get("TradeCarNameMessage"), carNameLabel_Buy.text, m_CurCarClass_Buy.ToString(), carNameLabel_Sell.text, m_CurCarClass_Sell.ToString());
			popTradeCarName.text = str;
		}
	}

	//차 아이콘 세팅
	public void setCarIcon(eTradeType _tradeType) {
		
		StringBuilder strCarIconName = new StringBuilder();
		
		// Sprite names follow carName_class. The buy side uses the viewed class and the sell side
		// uses the class the player owns, so a car X viewed at R uses sprite X_R.
		if(_tradeType == eTradeType.CarBuy) {
			carIcon_Buy.atlas = AssetBundleManager.instance.GetResourceUIAtlas(curCarInfo_Buy.carIconAtlasName, curCarInfo_Buy.carIconAtlasName);
			strCarIconName.Append(curCarInfo_Buy.carName);
			strCarIconName.Append("_");
			strCarIconName.Append(m_CurCarClassView_Buy.ToString());
			carIcon_Buy.spriteName = strCarIconName.ToString();
		}
		if((_tradeType == eTradeType.CarSell))
        {
			carIcon_Sell.atlas = AssetBundleManager.instance.GetResourceUIAtlas(curCarInfo_Sell.carIconAtlasName, curCarInfo_Sell.carIconAtlasName);
			strCarIconName.Append(curCarInfo_Sell.carName);
			strCarIconName.Append("_");
			strCarIconName.Append(curCarInfo_Sell.userCarClassType.ToString());
			carIcon_Sell.spriteName = strCarIconName.ToString();
		}
	}
	
	public void	OnBuyTradeCar()
	{

		//원가 - 할인가 = 추가금액
		int originPrice = this.originPrice;
		// Same formula as SetCarNameBoard: 120 minus a discount of 40 gives 80, and a negative
		// result is clamped to 0 before the trophy check.
		int tradeCost = originPrice - TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell);

		Vector3 offset = new Vector3(0.0f, 0.0f, -630.0f);
		string carName = "CarName_" + curCarInfo_Buy.carName.ToString();
		string buyCarName = Localization.instance.Get(carName);
		if(tradeCost < 0) tradeCost = 0;
		// With too few trophies, the popup offers OnBuyTrophy on this object. Otherwise,
		// confirming calls TradeBuyCarOK, which starts the server request.
		if(CheckTrophy(tradeCost) == false)
		{
			PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
		}
		else
		{
			PopUp.Create(offset, PopUp.eStyle.YesNo, gameObject, "TradeBuyCarOK", string.Empty, "BuyTradeCar", buyCarName, tradeCost, m_CurCarClassView_Buy);  
		}
		
	}
	
	//20130606 Check Trophy
	bool CheckTrophy(long cost)
	{
		// An equal balance passes, so 80 trophies cover a cost of 80.
		if(PlayerDataBase.instance.trophy >= cost) return true;
		return false;
	}
	
	//20130606 Buy Trophy
	void OnBuyTrophy() {

		// The trophy shop opens only when online. In offline mode the failure popup is shown
		// instead.
		if(OfflineManager.instance.isOfflineMode) {
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

		Vector3 offset = new Vector3(0.0f, 0.0f, -150.0f);
		ShopTrophy.Create( offset, HTTP.instance.accountSeq );
	}
	
	public void OnSellRightBtn()
	{
		// Steps forward with wrap-around until a car is owned, tradeable and not class C.
		// curCarInfo_Sell is reassigned at each step, even to cars that fail the test, and when
		// the starting car qualifies the loop stops at it after at most one lap. An empty name
		// means the current name was not found.
		while(true)
		{
			string name = GetNextCarName(curCarInfo_Sell.carName);
			if(name == string.Empty)
				break;
			
			curCarInfo_Sell = GetCurCarInfo(name);
			if (curCarInfo_Sell.isHaveCar && curCarInfo_Sell.isPossibleTradeCar == true && !curCarInfo_Sell.IsUserClassType(eCarClassType.C))
            {
				break;
			}	
		}
		
		setCarIcon(eTradeType.CarSell);
		GetCarAbilityBySell(curCarInfo_Sell);
		tradeSellTrophy.text = TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell).ToString();
		SetCarNameBoard(curCarInfo_Sell.carName, curCarInfo_Sell.userCarClassType, eTradeType.CarSell);

	}
	
	public void OnSellLeftBtn()
	{
		// Mirror of OnSellRightBtn using GetPrevCarName, so it walks backward with the same stop
		// rule.
		while(true)
		{
			string name = GetPrevCarName(curCarInfo_Sell.carName);
			if(name == string.Empty)
				break;
			
			curCarInfo_Sell = GetCurCarInfo(name);
			if (curCarInfo_Sell.isHaveCar && curCarInfo_Sell.isPossibleTradeCar == true && !curCarInfo_Sell.IsUserClassType(eCarClassType.C))
            {
				break;
			}	
		}
		
		setCarIcon(eTradeType.CarSell);
		GetCarAbilityBySell(curCarInfo_Sell);
		tradeSellTrophy.text = TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell).ToString();
		SetCarNameBoard(curCarInfo_Sell.carName, curCarInfo_Sell.userCarClassType, eTradeType.CarSell);		
	}
	
	public void OnBuyRightBtn()
	{
		// Buy cars must be unowned and tradeable. This handler walks through GetPrevCarName_Buy,
		// so crossing the first entry flips the viewed class and originPrice before the icon,
		// gauges and price below are refreshed.
		while(true)
		{
			string name = GetPrevCarName_Buy(curCarInfo_Buy.carName);
			if(name == string.Empty)
				break;
			
			curCarInfo_Buy = GetCurCarInfo(name);
			if(curCarInfo_Buy.isHaveCar == false && curCarInfo_Buy.isPossibleTradeCar == true)
				break;
		}
		
		setCarIcon(eTradeType.CarBuy);
		GetCarAbilityByBuy(curCarInfo_Buy.carName, m_CurCarClassView_Buy);
		SetCarNameBoard(curCarInfo_Buy.carName, m_CurCarClassView_Buy, eTradeType.CarBuy);
	}
	
	public void OnBuyLeftBtn()
	{
		while(true)
		{
			// Walks forward through GetNextCarName_Buy. Passing the last entry flips S and R, so
			// the buy list runs through every car at one class and then every car at the other.
			string name = GetNextCarName_Buy(curCarInfo_Buy.carName);
			if(name == string.Empty)
				break;
				
			curCarInfo_Buy = GetCurCarInfo(name);
			if(curCarInfo_Buy.isHaveCar == false && curCarInfo_Buy.isPossibleTradeCar == true)
				break;
		}
		
		setCarIcon(eTradeType.CarBuy);
		GetCarAbilityByBuy(curCarInfo_Buy.carName, m_CurCarClassView_Buy);
		SetCarNameBoard(curCarInfo_Buy.carName, m_CurCarClassView_Buy, eTradeType.CarBuy);
	}
	
	public CarDynamicData GetCurCarInfo(string CurCarName)
	{
		// Linear scan over m_CarList that returns null when no key matches.
		foreach(KeyValuePair<string, CarDynamicData> pair in m_CarList)
		{
			string carName = pair.Key;
			if(carName == CurCarName)
			{
				return pair.Value;
			}
		}

		return null;
	}

	public string GetNextCarName(string CurCarName)
	{
		// Taken as IDictionaryEnumerator so that Reset can restart it. For keys A, B, C: B gives C
		// and C wraps to A, a single key returns itself, and an unknown name gives an empty
		// string.
		IDictionaryEnumerator em = m_CarList.GetEnumerator();
		while(em.MoveNext())
		{
			string Carname = em.Key.ToString();

			if(Carname == CurCarName)
			{
				if(em.MoveNext())
				{
					return em.Key.ToString();
				}
				else
				{
					em.Reset();
					em.MoveNext();
					return em.Key.ToString();
				}
			}
		}

		return string.Empty ;
	}

	public string GetPrevCarName(string CurCarName)
	{
		IDictionaryEnumerator em = m_CarList.GetEnumerator();
		// prevName trails one key behind. For keys A, B, C: B gives A, and A, having no
		// predecessor, rewinds to the end and gives C.
		string prevName = string.Empty;
		while(em.MoveNext())
		{
			string carName = em.Key.ToString();
			if(carName == CurCarName)
			{
				if(prevName == string.Empty)
				{
					em.Reset();
					while(em.MoveNext())
					{
						prevName = em.Key.ToString();
					}
				}
				
				return prevName;
			}
			prevName = carName;
		}

		return string.Empty ;
	}
	
	public string GetNextCarName_Buy(string CurCarName)
	{
		IDictionaryEnumerator em = m_CarList.GetEnumerator();
		while(em.MoveNext())
		{
			string carName = em.Key.ToString();
			if(carName == CurCarName)
			{
				if(em.MoveNext())
				{
					return em.Key.ToString();
				}
				else
				{
					// Passing the last key toggles the viewed class and its price, S to R at 260
					// in red or R to S at 120 in white, before returning the first key. For any
					// other class neither branch runs, the exhausted enumerator ends the outer
					// loop and an empty string is returned.
					if(m_CurCarClassView_Buy == eCarClassType.S)
					{
						carClassSprite_Buy.color = Color.red;
						m_CarClassSprite_BuyName.color = Color.red;
						m_CurCarClassView_Buy = eCarClassType.R;
						originPrice = 260;
						em.Reset();
						em.MoveNext();
						return em.Key.ToString();
					}
					else if(m_CurCarClassView_Buy == eCarClassType.R)
					{
						carClassSprite_Buy.color = Color.white;
						m_CarClassSprite_BuyName.color = Color.white;
						m_CurCarClassView_Buy = eCarClassType.S;
						originPrice = 120;
						em.Reset();
						em.MoveNext();
						return em.Key.ToString();
					}
					
				}
			}	


		}
		
		return string.Empty ;
	}

	public string GetPrevCarName_Buy(string CurCarName)
	{
		IDictionaryEnumerator em = m_CarList.GetEnumerator();
		string prevName = string.Empty;
		while(em.MoveNext())
		{
			string carName = em.Key.ToString();
			if(carName == CurCarName)
			{
				// Passing the first key flips the class the same way as GetNextCarName_Buy and
				// returns the last key. For a class other than S or R, prevName stays empty and
				// the empty string is returned.
				if(prevName == string.Empty)
				{
					if(m_CurCarClassView_Buy == eCarClassType.R)
					{
						carClassSprite_Buy.color = Color.white;
						m_CarClassSprite_BuyName.color = Color.white;
						m_CurCarClassView_Buy = eCarClassType.S;
						originPrice = 120;
						em.Reset();
						while(em.MoveNext())
						{
							prevName = em.Key.ToString();
						}
					}
					else if(m_CurCarClassView_Buy == eCarClassType.S)
					{
						carClassSprite_Buy.color = Color.red;
						m_CarClassSprite_BuyName.color = Color.red;
						m_CurCarClassView_Buy = eCarClassType.R;
						originPrice = 260;
						em.Reset();
						while(em.MoveNext())
						{
							prevName = em.Key.ToString();
						}
					}
				}
				
				return prevName;
			}
			prevName = carName;
		}

		return string.Empty ;
	}
	
	//능력치를 가져 옴
	public void GetCarAbilityBySell(CarDynamicData carInfo) {
		
		// Each of the four abilities is turned into a slider rate by
		// LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity before being written to the sell
		// sliders.
		float tradeAccel 	= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Accel, carInfo.GetCurrentLateAccelAbility());
		float tradeSpeed 	= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Speed, carInfo.GetCurrentMaxSpeedAbility());
		float tradeOil 		= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Oil, carInfo.GetCurrentOilMileageAbility());
		float tradeWeight 	= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Weight, carInfo.carWeight);
		
		SetSellGauge(tradeAccel, tradeSpeed , tradeOil, tradeWeight);
	}
	
	public void GetCarAbilityByBuy(string carName, eCarClassType eClassType) {
		
		// The car record from CarInfoManager has its userCarClassType overwritten with the viewed
		// class, so the ability getters read that class. Reset is called on it once the gauges are
		// set.
		CarDynamicData carInfo = CarInfoManager.instance.GetCarDataByName(carName);
		carInfo.userCarClassType = eClassType;
		float buyAccel 	= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Accel, carInfo.GetCurrentLateAccelAbility());
		float buySpeed 	= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Speed, carInfo.GetCurrentMaxSpeedAbility());
		float buyOil 	= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Oil, carInfo.GetCurrentOilMileageAbility());
		float buyWeight	= LobbyMyCarHouseMainPage.GenerateGaugeBarRateByAblity(LobbyMyCarHouseMainPage.eGaugeType.Weight, carInfo.carWeight);
			
		SetBuyGauge(buyAccel, buySpeed , buyOil, buyWeight);
		carInfo.Reset();
	}
	
	void SetBuyGauge(float accel, float speed, float oil, float weight) {
		// Each value goes to the slot named by eGaugeType, whatever the parameter order.
		slider_buy[ (int)eGaugeType.Accel ].sliderValue 	= accel;
		slider_buy[ (int)eGaugeType.Speed ].sliderValue 	= speed;
		slider_buy[ (int)eGaugeType.Oil ].sliderValue 		= oil;
		slider_buy[ (int)eGaugeType.Weight ].sliderValue 	= weight;
	}
	
	void SetSellGauge(float accel, float speed, float oil, float weight) {
		slider_sell[ (int)eGaugeType.Accel ].sliderValue 	= accel;
		slider_sell[ (int)eGaugeType.Speed ].sliderValue 	= speed;
		slider_sell[ (int)eGaugeType.Oil ].sliderValue 		= oil;
		slider_sell[ (int)eGaugeType.Weight ].sliderValue 	= weight;
	}
	
	public void OnExit() {
		
		// Cancel is sent before ReleaseObject destroys the popup and clears ms_Instance.
		SendResult(PopupResult.eResultType.Cancel);
		ReleaseObject();
	}

	void TradeBuyCarOK()
	{
		// Runs when the confirmation popup is accepted. The viewed buy class is sent as a string.
		int buyCarNo = curCarInfo_Buy.index;
		int junkCarNo = curCarInfo_Sell.index;
		long junkCarSeq = curCarInfo_Sell.carSeq;
		StartCoroutine(WaitForTradeBuyCar(buyCarNo, junkCarNo, junkCarSeq, m_CurCarClassView_Buy.ToString()));
	}

	IEnumerator WaitForTradeBuyCar(int buyCarNo, int junkCarNo, long junkCarSeq, string compensateClass) {
		Loading.Create("WaitForTradeBuyCar");

		NetQuery.TradeBuyCar query = new NetQuery.TradeBuyCar();
		query.Build(buyCarNo, junkCarNo, junkCarSeq, compensateClass);

		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync(query, netResult, true));

		// On failure nothing is applied and the popup stays open. The loading overlay is released
		// either way.
		if(netResult.isSuccess) {
			NetRecive.TradeBuyCar packet = netResult.GetReciveData<NetRecive.TradeBuyCar>();
			TradeBuyCarCompleteServer(packet);
		}

		Loading.ReleaseObject();
	}

	void TradeBuyCarCompleteServer(NetRecive.TradeBuyCar packet)
	{
		// The sell index and class are read before UpdateServerData receives curCarInfo_Sell, so
		// the log records the values from before that call.
		long sellCarIndex = curCarInfo_Sell.index;
		string sellCarClass = curCarInfo_Sell.userCarClassType.ToString();

		CarInfoManager.UpdateServerData(packet, curCarInfo_Buy, curCarInfo_Sell, m_CurCarClassView_Buy);

		if(m_CurCarClassView_Buy == eCarClassType.R)
		{
			StartCoroutine(GameServer_SkillList());
		}

		// The reply carries the new balance, and trophies spent are the old balance minus it: 500
		// before and 420 after gives 80.
		long usedTrophy = PlayerDataBase.instance.trophy - packet.trophyValue;
		PlayerDataBase.instance.trophy = packet.trophyValue;

		Generic_HTTP_Log.TradeBuyCar(sellCarIndex, sellCarClass, curCarInfo_Buy.index, m_CurCarClassView_Buy.ToString(), usedTrophy, PlayerDataBase.instance.trophy);

		CompleteBuyMent.Create(new Vector3(0.0f, 0.0f, -480.0f), new Color(0.0f, 0.0f, 0.0f, 0.5f), "BuyComplete");
		SendResult(PopupResult.eResultType.Ok, curCarInfo_Buy);

		// For an S purchase the popup closes here. For an R purchase it stays open until
		// GameServer_SkillList succeeds and releases it.
		if(m_CurCarClassView_Buy == eCarClassType.S)
		{
			ReleaseObject();
		}
	}

	IEnumerator GameServer_SkillList() {
		Loading.Create("GameServerSkillList");

		NetQuery.CarSkillList query = new NetQuery.CarSkillList();
		query.Build();

		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync(query, netResult, true));

		// The loading overlay is removed before the result is handled. On failure the popup is
		// left open.
		Loading.ReleaseObject();

		if(netResult.isSuccess) {
			NetRecive.CarSkillList packet = netResult.GetReciveData<NetRecive.CarSkillList>();
			CarInfoManager.UpdateServerData(packet);
			ReleaseObject();
		}
	}

	bool IsPossibleTradeCar(CarDynamicData _carInfo, eTradeType _tradeType)
	{
		// Rejects fixed car names for each side, and the sell side excludes one more name than the
		// buy side.
		if(_tradeType == eTradeType.CarBuy)
		{
			if(_carInfo.carName == "Taegeuk" || _carInfo.carName == "Pony")
				return false;
		}
		else if(_tradeType == eTradeType.CarSell)
		{
			if(_carInfo.carName == "AVEO" || _carInfo.carName == "Taegeuk" || _carInfo.carName == "Pony")
				return false;
		}

		return true;
	}

}
