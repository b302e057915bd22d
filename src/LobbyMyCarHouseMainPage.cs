/*
 * Runs the lobby's garage page. It fills a 3D car viewport with either the owned cars or the cars
 * for sale, lets the player step through them by arrows or a swipe, and rebuilds labels, gauges,
 * sale marks and buttons for the car in view. Tuning, class-up, buying, the GotYa draw, trial runs
 * and race start each check currency, confirm through a popup that calls back by method name, send
 * a request in a coroutine and apply the reply in a *CompleteServer method. m_TabSelectedCarData
 * keeps one selection per tab. m_ServerSyncTempData carries the target car and payment to the
 * reply handler. CRSystem.eej.eex blocks car moves and tab changes while a popup or a move is
 * running. OnInitialize must run before OnActive.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

using CarData;

/// <summary>
/// OnInitialize must run before OnActive and the UI refreshers. It sets up the LocalizePool, the
/// synergy view, the sale mark controller and the popup result handles, and later code reads all of
/// them without checking for null.
/// </summary>
public class LobbyMyCarHouseMainPage : NNTabDialogPage
{
    #region EnumDefines
    /// <summary>
    /// Each value is used as an index into the sprite array, so the order of the sprite entries set
    /// in the Inspector must follow this enum.
    /// </summary>
    public enum eSprite
    {
        ClassType,
        Class,
        ClassUpThrophy,
        ClassUpCoin,
        CostMark,
        GameStart,
    } // end of eSprite

    /// <summary>
    /// funcButton takes Tuning, CarClassUp or Skill, and OnUpgrade dispatches on those three
    /// values. buyCarOrUnLock takes Unlock or BuyCar, and OnBuyOrUnLock dispatches on those two.
    /// </summary>
    public enum eButtonFunc
    {
        Tuning,
        CarClassUp,
        Skill,
        Unlock,
        BuyCar,
    }

    /// <summary>
    /// Each value is used as an index into audioChoiceClip and audioEquipClip, so the clips must be
    /// stored in the same order as the carVoice strings.
    /// </summary>
    enum eVoiceType
    {
        POLY,
        AMBER,
        ROI,
        HELLY,
    }

    enum eVoice
    {
        CHOICE,
        EQUIP,

        Count
    }
    #endregion

    public  LobbyMain m_MainMenu = null;
    
    private CarTabProcessManager m_CarTabProcessor = new CarTabProcessManager();

    public UnityEngine.AudioClip[] audioEquipClip;
    public UnityEngine.AudioClip[] audioChoiceClip;
    /// <summary>
    /// Threshold for the swipe test in Update, which divides the frame's horizontal touch delta by
    /// 20 before comparing. With the default of 1.0, a finger has to move more than 20 pixels in a
    /// single frame to change car.
    /// </summary>
    public float m_TouchStdValue   = 1.0f;

    /// <summary>
    /// Kept in the same order as eVoiceType so that a clip slot and its voice name share one index.
    /// </summary>
    private string[] carVoice = { "POLY", "AMBER", "ROI", "HELLY" };
    
    public UILabel[]    tbNameLabel;
    public UILabel      pageCountLabel;

    /// <summary>
    /// One-based position of the car in view and the number of cars in the current tab, shown as
    /// "index / max". InitPageCount sets them, and the arrow coroutines step the index with
    /// wrap-around.
    /// </summary>
    private int         curPageCarMaxcount;
    private int         curPageCarIndex;

    public GameObject[] particlePos;
    public GameObject   upgradeBoard;
    public GameObject   nameBoard;
    public GameObject   carBoard;
    public GameObject   pageBoard;

    public GameObject FreeChargeBtn;
    public GameObject buyCarNewMark;

    public UIButton     upgradeButton;
    public UIButton     buyButton;
    public UIButton     gameStartButton;
    public UIButton     leftArrowButton;

    public UIButton     m_GotYaButton;

    public UIButton     tuneAccelButton;
    public UIButton     tuneSpeedButton;
	public UIButton     tuneOilButton;
    public UIButton     inviteButton;
    public UIButton     trialStartButton;
    public GameObject   trialMark;

    public UISlider[]   slider;
    public UISlider[]   nextSlider;
    public UISprite[]   sprite;
    public UISprite		newMark;
    public GameObject   saleMark;

    protected MyCarHouseSaleMark        m_SaleMarkController = null;

    public TweenAlpha   tweenAlpha;

    public GameObject   bossMark;
    
    public GameObject   m_SliderLT;
    public GameObject   m_SliderRB;
    /// <summary>
    /// Cap on the displayed tune level. TuneCompleteServer shows "Max" once the server's level plus
    /// one goes past this value.
    /// </summary>
    public readonly int maxTuneLevel = 3;
    public UILabel      m_lbAveoEventRate;

	public GameObject   carInfoButton;

	/// <summary>
	/// Set by _GeneratePosibleCarMove from the size of the tab's car list. CheckPossibleCarMove
	/// refuses arrow and swipe moves while it is false.
	/// </summary>
	private bool		m_IsPossibleCarScrolling;

    /// <summary>
    /// Last value written to the TireCount_Label. SetTireCountUI compares against it so the label,
    /// which is polled every frame, is only rewritten when the value changes.
    /// </summary>
    private long _tireCount;

    [HideInInspector]
    public float m_GotYaDirectingNextTime = 0.5f;

	public  ClassUpGuide   classUpGuide;
    /// <summary>
    /// Raised when the mission label shows the player's gold amount. UpdateCarInfoUIByEvent checks
    /// it, so gold-change events redraw the page only while that label depends on gold.
    /// </summary>
    private bool           isUpdateGoldMisssion;
	
	public eButtonFunc	   funcButton;
	public eButtonFunc	   buyCarOrUnLock;

	private LocalizePool   local;

    /// <summary>
    /// One selected car per tab, indexed by the int value of CarTabProcessManager.TabType. This
    /// file writes the owned selection to slot 1 and the shop selection to slot 0 and reads them
    /// back through Tab_Have and Tab_DontHave. OnDeactive indexes the same array with
    /// eBtnState.HaveCar, so these numeric values must stay in step.
    /// </summary>
    public  CarDynamicData[]    m_TabSelectedCarData = new CarDynamicData[2];
    public  TuneMax[]           tuneMax;
    public  GameObject[]        arrowMent;

    /// <summary>
    /// Target fill ratios per eGaugeType slot (Accel, Speed, Oil, Weight): nextGaugeBar for the
    /// next tune level and tuneGaugeBar for the current one. Update moves the slider and nextSlider
    /// arrays toward them, so both arrays need at least four entries.
    /// </summary>
    private float[] nextGaugeBar = new float[4];
    private float[] tuneGaugeBar = new float[4];

    /// <summary>
    /// Class-up fireworks state. UpgradeCompleteServer raises doClassUpEffect, and Update adds time
    /// to showParticle and counts the bursts in showParticleCount.
    /// </summary>
    private bool doClassUpEffect;
    private float showParticle;
    private int showParticleCount;

    public UIButton eventCarBtn;
    public UIButton tradeCarBtn;

    public GameObject m_premiumMent;
    public GameObject m_LeftTouchMent;  //바퀴돌리기 
    public GameObject m_GotYaObject = null;

    public GameObject m_NewCarMark = null;
    /// <summary>
    /// Holds the car and price between a purchase or tuning request and the handler that applies
    /// its reply. OnBuyOrUnLock and the GotYa start fill it, and the completion handlers read and
    /// then clear it.
    /// </summary>
    private ServerSyncTempData m_ServerSyncTempData = new ServerSyncTempData();
    /// <summary>
    /// Set once a race start is accepted, whether locally or by the server. From then on Update
    /// returns at once, which stops the gauge animation, the tire label refresh and swipe input.
    /// </summary>
    private bool       isGameStart = false;

    /// <summary>
    /// Resting positions of the upgrade board, the car board and viewPortPos[2]. The tuning tweens
    /// start from these positions and return to them.
    /// </summary>
    private Vector3 baseUpgradeBoardPos = new Vector3(-1020, 100, 0);
    private Vector3 baseCarBoardPos     = new Vector3(-70, 26, 0);
    private Vector3 baseViewPortTopPos  = new Vector3(-640, 230, 0);

    private bool m_IsInitVoice;

    protected PopupStd.ResultHandle     m_EventSalePopupResultHandle;
    protected PopupStd.ResultHandle     m_TradeCarPopupResultHandle;
    protected PopupStd.ResultHandle     m_RClassSkillPopupResultHandle;
    protected PopupStd.ResultHandle     m_CarInfoPopupResultHandle;
    protected PopupStd.ResultHandle     m_IntroTutorialResultHandle;
    protected PopupStd.ResultHandle     m_TutorialResultHandle;

    // 시너지
    private SynergyView m_SynergyUI;
    public GameObject m_SynergyObj;

    // 차고 클래스 변경 버튼 관련
    public  GameObject[]        m_PageBtn;

    // 차고 업글 관련
    public  CarUpgradePopup     m_CarUpgradePop;
    public  bool                isUpgradePop { get { return m_IsUpgradePop; } set { m_IsUpgradePop = value; } }

    private eBtnState           m_BtnState;
    public  TweenPosition[]     m_CarShopTabTweenAni;
    public  TweenPosition[]     m_PurchasedCarTabTweenAni;
    public  GameObject          m_ButtonDecoObj;

    public  UILabel             Trial_Label;

    public  bool                isPossibleCarScrolling { get { return m_IsPossibleCarScrolling; } set { m_IsPossibleCarScrolling = value; } }

    /// <summary>
    /// Carries the request target across the network yield. Clear resets the tune type to MaxCount
    /// and the payments to zero, so a stale tune type is not left behind between requests.
    /// </summary>
    private class ServerSyncTempData
    {
        public CarDynamicData           sendCarInfo;
        public CRSystem.eTurningType    sendTuneType;
        public long                     paymentGold;
        public long                     paymentTrophy;

        public void Clear()
        {
            sendCarInfo = null;
            sendTuneType = CRSystem.eTurningType.MaxCount;
            paymentGold = 0;
            paymentTrophy = 0;
        }
    }


    protected override void Awake()
    {
        base.Awake();

        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log("LobbyMyCarHouseMainPage : Awake");
        }
    }

    /// <summary>
    /// Caches the parent LobbyMain, sets the buttons that depend on content or spec flags, and
    /// builds the popup result handles once so the popups opened later all report back to the same
    /// delegates.
    /// </summary>
    public override void OnInitialize()
    {
        base.OnInitialize();

        m_MainMenu = m_Parent as LobbyMain;

        // The LocalizePool is fetched and initialised only the first time, so calling OnInitialize
        // again does not run Init twice.
        if (local == null)
        {
            local = GetComponent<LocalizePool>();
            local.Init();
        }

        foreach (TuneMax t in tuneMax)
        {
            NGUITools.SetActive(t.gameObject, false);
        }

        NGUITools.SetActive(saleMark, false);

        // The trade button shows only when the TradeCar content is enabled, and the event sale
        // button only when the localisation spec enables the sale shop.
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TradeCar))
        {
            NGUITools.SetActive(tradeCarBtn.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(tradeCarBtn.gameObject, false);
        }

        if (Glocalization.instance.spec.enableSaleShop)
        {
            NGUITools.SetActive(eventCarBtn.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(eventCarBtn.gameObject, false);
        }

        // The trial button and trial mark start hidden. _UpdateFunctionUI and SetTrialMark show
        // them later for the selected car.
        NGUITools.SetActive(trialStartButton.gameObject, false);
        NGUITools.SetActive(trialMark, false);

        VisibleHelpArrow();

		// The new-car badge is shown or hidden through alpha rather than activation, based on
		// whether CarInfoManager reports a new car in its data.
		if( CarInfoManager.instance.isNewCarInDataBase == true )
		{
			this.newMark.alpha = 1;
		}
		else
		{
			this.newMark.alpha = 0;
		}

        // Falls back to searching the children when no guide was assigned in the Inspector.
        // Visible is called right after, so one must exist.
        if (classUpGuide == null)
        {
            classUpGuide = GetComponentInChildren<ClassUpGuide>();
        }
        classUpGuide.Visible(false);

        m_premiumMent.gameObject.SetActive(false);
        m_LeftTouchMent.gameObject.SetActive(false);

        m_SynergyUI = m_SynergyObj.GetComponentInChildren<SynergyView>();

        m_CarTabProcessor.tabType = CarTabProcessManager.TabType.Tab_Have;

        m_EventSalePopupResultHandle    = new PopupStd.ResultHandle(OnEventSalePopupResult);
        m_TradeCarPopupResultHandle     = new PopupStd.ResultHandle(OnTradeCarPopupResult);
        m_RClassSkillPopupResultHandle  = new PopupStd.ResultHandle(OnRClassSkillPopupResult);
        m_CarInfoPopupResultHandle      = new PopupStd.ResultHandle(OnCarInfoPopupResult);
        m_IntroTutorialResultHandle     = new PopupStd.ResultHandle(OnIntroTutorialResult);
        m_TutorialResultHandle          = new PopupStd.ResultHandle(OnPurchasedTutorialResult);

        m_SaleMarkController = saleMark.GetComponent<MyCarHouseSaleMark>();
        isGameStart = false;  
    }

    private void InitVoice()
    {
        if (m_IsInitVoice)
        {
            return;
        }
    }

    /// <summary>
    /// Sets up the page each time it is shown: it subscribes to gold events, shows the viewport,
    /// resets the gauges, and then builds either the trial (shop-tab) view or the owned-car view
    /// depending on CRSystem.eej.ࡌ.
    /// </summary>
    public override void OnActive()
    {
        LobbyTopBarContents.instance.pageName = Localization.instance.Get("Garage");

        base.OnActive();

        // Paired with the unsubscribe in OnDeactive. Without it, a gold change while this page is
        // hidden would still call UpdateCarInfoUIByEvent.
        PlayerDataBase.edj.Event_GoldAmt += UpdateCarInfoUIByEvent;

        OSPlatformBehaviour.instance.m_MyCarHousePage = this;

        ViewPortCar.instance.SetVisible(true);

		// 차를 구매 한 이후에 창에 진입하는 것인지 확인 해서 N 이미지를 껏다 켰다 한다.
		if( MissionDataBase.instance.isCompletedBuyCarMission == true )
		{
			MissionDataBase.instance.isCompletedBuyCarMission = false;
			NGUITools.SetActive(buyCarNewMark, true);
		}
		else
		{
			NGUITools.SetActive(buyCarNewMark, false);
		}

		// 차를 새로고침 했을 때 부스팅에 진입 한 다음 창에 돌아 왔을 경우 부스팅 게이지 바가 초기화
		// 되지 않는 문제를 해결 하기 위해 로드가 될 때 부스팅 게이지와 아이템의 게이지를 초기화 한다.
        CRSystem.eej.eew = CRSystem.eej.eew + 1;

        // Zeroing both the targets and the sliders makes Update animate the gauges up from empty
        // once the car's targets are set.
        _ResetGaugeBarUI();
        
        InitVoice(); 
        EnableControlButtons(true);
        NGUITools.SetActive(inviteButton.gameObject,   false);
        NGUITools.SetActive(buyButton.gameObject,      false);
        NGUITools.SetActive(m_GotYaButton.gameObject,  false);

        SetTireCountUI(PlayerDataBase.edj.ࠅ);

        NGUITools.SetActive(leftArrowButton.gameObject, true);
        
        NGUITools.SetActive(pageBoard, true);
        NGUITools.SetActive(nameBoard, true);


        ViewPortCar.instance.Init(ViewPortCar.eUseViewPort.MyCarRoom);
        
        // When CRSystem.eej.ࢎ is set, the name in eff is copied into ࡅ and the flag is cleared.
        // _GenerateCurrentHaveCarData and _GenerateCurrentTrialCarData read ࡅ to choose the car.
        if ( CRSystem.eej.ࢎ )
        {
            CRSystem.eej.ࡅ = CRSystem.eej.eff;
            CRSystem.eej.ࢎ = false;
        }

        // The trial branch opens the shop tab on the stored car. The other branch rebuilds the
        // owned list around the stored car and may show the intro tutorial.
        if (CRSystem.eej.ࡌ)
        {
            _GenerateCurrentTrialCarData();
        }
        else
        {
            // The stored car name goes into the owned slot first, so
            // _RebuildCarListAndVisibleHaveCar selects that car instead of the first one in the
            // list.
            _GenerateCurrentHaveCarData();
            var CarData = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );
            _RebuildCarListAndVisibleHaveCar( CarData );
    
            CRSystem.eej.eex = false;
            VisibleHelpArrow();

            // The boards and the viewport anchor are put back at their resting positions, in case
            // the page was left while the tuning layout had moved them.
            upgradeBoard.transform.localPosition = baseUpgradeBoardPos;
            carBoard.transform.localPosition = baseCarBoardPos;
            ViewPortCar.instance.viewPortPos[2].localPosition = baseViewPortTopPos;

            NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.MyCarHouse);
        
            CheckActiveBtn(eBtnState.HaveCar);

            var carInfo = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );
            // A synergyDriver of -1 or below means no synergy, and the panel is hidden. Any other
            // value is passed to the viewer.
            if (carInfo.staticData.synergyDriver > -1)
            {
                NGUITools.SetActive(m_SynergyObj, true);
                m_SynergyUI.InitSynergyViewer(carInfo.staticData.synergyDriver);
            }
            else
            {
                NGUITools.SetActive(m_SynergyObj, false);
            }

            CheckTutorialComplete();
        }
    }
    

    /// <summary>
    /// Hides the viewport and tells the server which owned car is selected. When no owned car was
    /// selected, it falls back to the name stored in CRSystem.eej.ࡅ and writes the final name back
    /// there.
    /// </summary>
    public override void OnDeactive()
    {
        base.OnDeactive();
        var viewPortCar = ViewPortCar.instance;
        viewPortCar.SetVisible(false);
        
        var carInfo = m_TabSelectedCarData[(int)eBtnState.HaveCar];
        if (carInfo == null)
        {
            carInfo = CarInfoManager.instance.GetCarDataByName( CRSystem.eej.ࡅ );
        }
        CRSystem.eej.ࡅ = carInfo.carName;

        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log( "Send Select Car : " + carInfo.carName );
        }
        m_MainMenu.GameServer_SelectCar(carInfo.index, carInfo.carSeq);

        // The gold event subscription made in OnActive is removed only when PlayerDataBase.bys()
        // returns true.
        if (PlayerDataBase.bys())
        {
            PlayerDataBase.edj.Event_GoldAmt -= UpdateCarInfoUIByEvent;
        }
    }

    protected override void Start()
    {
        base.Start();
        // BuyGold passes this handle to GoldMain.Create, so Start must have run before BuyGold is
        // called.
        m_GoldPopResultHandle = new PopupStd.ResultHandle(this.GoldPopResult);
    }

    public void GoldPopResult(PopupResult Result)
    {
    }

    private void CheckTutorialComplete()
    {
        // 튜토리얼 No1 - 오버레이 UI
        if ( !CRSystem.eej.ࢡ )
        {
            Tutorial_Intro_MyCarHouse.Create(m_IntroTutorialResultHandle, this);
        }
    }

    /// <summary>
    /// 차고 씬 초기화
    /// </summary>
    private void _GenerateCurrentHaveCarData()
    {
        // Looks up the car named in CRSystem.eej.ࡅ and stores it as the owned-tab selection (slot
        // 1). Callers then read it back through Tab_Have.
        string carName = CRSystem.eej.ࡅ;
        CarDynamicData selectcarInfo = CarInfoManager.instance.GetCarDataByName(carName);
        m_TabSelectedCarData[1] = selectcarInfo;        
    }

    /// <summary>
    /// Builds the shop-tab view for a trial. The stored car goes into slot 0, the tab processor is
    /// reset, and the shop tab is forced open even if it is already current. Then the layout, the
    /// notify popups, the page buttons and the synergy panel are set up the same way as in the
    /// owned path.
    /// </summary>
    private void _GenerateCurrentTrialCarData()
    {
        string carName = CRSystem.eej.ࡅ;
        CarDynamicData selectcarInfo = CarInfoManager.instance.GetCarDataByName(carName);
        m_TabSelectedCarData[0] = selectcarInfo;        

        var GotYaCarData = GetSelectedCarData(CarTabProcessManager.TabType.Tab_DontHave);

        m_CarTabProcessor.Init();
        SetSelectedCarData(CarTabProcessManager.TabType.Tab_DontHave, GotYaCarData);
        StartCoroutine(ChagneCurrentTab(CarTabProcessManager.TabType.Tab_DontHave, true));
        
        CRSystem.eej.eex = false;
        VisibleHelpArrow();

        upgradeBoard.transform.localPosition = baseUpgradeBoardPos;
        carBoard.transform.localPosition = baseCarBoardPos;
        ViewPortCar.instance.viewPortPos[2].localPosition = baseViewPortTopPos;
        
        NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.MyCarHouse);

        CheckActiveBtn(eBtnState.CarShop);
        
        if (GotYaCarData.staticData.synergyDriver > -1)
        {
            NGUITools.SetActive(m_SynergyObj, true);
            m_SynergyUI.InitSynergyViewer(GotYaCarData.staticData.synergyDriver);
        }
        else
        {
            NGUITools.SetActive(m_SynergyObj, false);
        }
    }

    /// <summary>
    /// These helpers read or write m_TabSelectedCarData through the tab processor's current tab or
    /// an explicit tab. The Current variants follow whatever tab ChagneCurrentTab last set.
    /// </summary>
    private CarDynamicData GetCurrentSelectedCarData()
    {
        return m_TabSelectedCarData[(int)m_CarTabProcessor.tabType];
    }

    private CarTabProcessManager.TabType GetCurrentTabType()
    {
        return m_CarTabProcessor.tabType;
    }

    private void SetCurrentSelectedCarData(CarDynamicData CarData)
    {
        m_TabSelectedCarData[(int)m_CarTabProcessor.tabType] = CarData;
    }

    private void SetSelectedCarData(CarTabProcessManager.TabType type, CarDynamicData CarData)
    {
        m_TabSelectedCarData[(int)type] = CarData;
    }

    private CarDynamicData GetSelectedCarData(CarTabProcessManager.TabType TabType)
    {
        return m_TabSelectedCarData[(int)TabType];
    }

    /// <summary>
    /// Clears both gauge sets: the sliders drop to zero at once and their targets are zeroed too,
    /// so nothing animates until new targets are set.
    /// </summary>
    public void _ResetGaugeBarUI()
    {
        _ResetCurrentGaugeBarUI();
        _ResetNextGaugeBarUI();
    }

    public void _ResetCurrentGaugeBarUI()
    {
        for (int iter = 0; iter < tuneGaugeBar.Length; iter++)
        {
            slider[iter].sliderValue = 0;
            tuneGaugeBar[iter] = 0;
        }
    }

    public void _ResetNextGaugeBarUI()
    {
        for (int iter = 0; iter < nextGaugeBar.Length; iter++)
        {
            nextSlider[iter].sliderValue = 0;
            nextGaugeBar[iter] = 0;
        }
    }

    // NOT USED
    void _ChangeTabButtonsUI(CarTabProcessManager.TabType TypeType)
    {
    }

    /// <summary>
    /// Car moves are allowed only with at least two cars. A tab with zero or one car turns
    /// scrolling off.
    /// </summary>
    void _GeneratePosibleCarMove(int CarCount)
    {
        if (CarCount <= 1)
        {
            isPossibleCarScrolling = false;
        }
        else
        {
            isPossibleCarScrolling = true;
        }
    }

    /// <summary>
    /// Stores the tab's car count and turns the viewport's index for the named car into the
    /// one-based index shown on the page label.
    /// </summary>
    private void InitPageCount(int maxCount, string curCarName)
    {
        curPageCarMaxcount = maxCount;
        curPageCarIndex = ViewPortCar.instance.GetCarIndex(curCarName) + 1;
    }

    private void SetPageCount()
    {
        // For example, index 3 with seven cars shows "3 / 7".
        pageCountLabel.text = string.Format("{0} / {1}", curPageCarIndex, curPageCarMaxcount);
    }

    /// <summary>
    /// Switches the viewport to a tab's car list. The loop body runs once: every path ends in yield
    /// break or the final break.
    /// </summary>
    System.Collections.IEnumerator ChagneCurrentTab(CarTabProcessManager.TabType TabType, bool Force)
    {
        while ( true )
        {
            // Tab_Max is not a real tab. It is logged as an error and nothing changes.
            if (TabType == CarTabProcessManager.TabType.Tab_Max)
            {
                Debug.LogError("ChagneCurrentTab");
                yield break;
            }

            // Without Force, asking for the current tab does nothing. The rebuild paths pass true
            // because the list contents can change while the tab stays the same.
            if ( Force == false && m_CarTabProcessor.tabType == TabType )
            {
                yield break;
            }

            m_CarTabProcessor.tabType = TabType;
            List<CarDynamicData> carInfoList = m_CarTabProcessor.GetCurrentTabTypeCarList();
            _GeneratePosibleCarMove(carInfoList.Count);
            // The old car models are cleared before the empty-list check. An empty tab therefore
            // leaves the viewport blank and the previous labels on screen.
            ViewPortCar.instance.ClearCarList();

            if (carInfoList.Count == 0)
            {
                 if ( Glocalization.instance.spec.isDebugLog )
                 {
                    Debug.Log("Tabcar count is zero");
                 }
                 
                 yield break;
            }
            
            for (int iter = 0; iter < carInfoList.Count; iter++)
            {
                var info = carInfoList[iter];

                ViewPortCar.instance.CreateCar(info);
            }

            // With no stored selection for the tab, the first car in the list is chosen and
            // stored, so the tab's slot is filled from here on.
            var carData = m_TabSelectedCarData[(int)TabType];
            if (carData == null)
            {
                carData = carInfoList[0];
                m_TabSelectedCarData[(int)TabType] = carData;
            }
            // The car's asset bundle has to finish loading before VisibleCar can show the model.
            yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carData.carName.ToString()));
            ViewPortCar.instance.VisibleCar(carData.carName, true, true);

            InitPageCount(carInfoList.Count, carData.carName);
            UpdateCarinfoUI(carData);

            if (carData.staticData.synergyDriver > -1)
            {
                NGUITools.SetActive(m_SynergyObj, true);
                m_SynergyUI.InitSynergyViewer(carData.staticData.synergyDriver);
            }
            else
            {
                NGUITools.SetActive(m_SynergyObj, false);
            }

            
            break;
        }
    }

    /// <summary>
    /// Each frame: refreshes the tire label, eases the gauges toward their targets, spawns class-up
    /// fireworks, and turns a horizontal swipe over the slider area into a car move.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if ( isGameStart )
        {
            return;
        }
        SetTireCountUI(PlayerDataBase.edj.ࠅ);

        for (int iter = 0; iter < tuneGaugeBar.Length; iter++)
        {
            // MoveTowards with Time.deltaTime moves each slider by at most 1.0 per second, so
            // going from 0 to a target of 0.5 takes about half a second. The next-level slider
            // waits until the current slider has reached its target.
            slider[iter].sliderValue = Mathf.MoveTowards(slider[iter].sliderValue, tuneGaugeBar[iter], Time.deltaTime);
            if (Mathf.Approximately(slider[iter].sliderValue, tuneGaugeBar[iter]))
            { // 본래 값에 도달 했을때만
                nextSlider[iter].sliderValue = Mathf.MoveTowards(nextSlider[iter].sliderValue, nextGaugeBar[iter], Time.deltaTime);
            }
        }

        if (doClassUpEffect)
        {
            // One firework spawns every half second at particlePos[0] through particlePos[3].
            // After the fourth one the effect stops and the counters reset, so the show lasts
            // about two seconds.
            showParticle += Time.deltaTime;

            if (showParticle > 0.5f)
            {
                showParticle = 0;

                GameObject effectObj = (GameObject)Instantiate(Resources.Load("Prefabs/fireworks_2d")) as GameObject;

                if (showParticleCount < 4)
                {
                    effectObj.transform.position = particlePos[showParticleCount].transform.position;

                    Vector3 chgPos = effectObj.transform.localPosition;
                    // The z coordinate is set to -1 so the effect is drawn in front of the page.
                    chgPos.z = -1.0f;
                    effectObj.transform.localPosition = chgPos;

                    showParticleCount += 1; 
                }
            }

            if (showParticleCount >= 4)
            {
                doClassUpEffect = false;
                showParticle = 0;
                showParticleCount = 0;
            }
        }

        // Swipes count only while the left arrow is shown; the tuning layout hides it.
        // CheckPossibleCarMove also blocks swipes during a move, because the move coroutine raises
        // CRSystem.eej.eex before its first yield.
        if (NGUITools.GetActive(leftArrowButton.gameObject))
        {
            if (CheckPossibleCarMove() && Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (CheckPositionInSliderRect(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0) == true)
                    {
                        Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
                        float fTmpX = deltaPosition.x;
                        fTmpX = fTmpX / 20;

                        // A leftward drag gives a negative value and shows the next car. For
                        // example, a delta of -30 pixels gives -1.5, which is below -1.0 and calls
                        // OnRightArrow. A rightward drag shows the previous car.
                        if (fTmpX < -m_TouchStdValue)
                        {
                            OnRightArrow();
                        }
                        else if (fTmpX > m_TouchStdValue)
                        {
                            OnLeftArrow();
                        }
                    }
                }
            }
        }
    }
        
    private System.Collections.IEnumerator SetVoiceSound()
    {
        audioEquipClip = new AudioClip[carVoice.Length];
        for (int i = 0; i < carVoice.Length; i++)
        {
            StringBuilder key = new StringBuilder();
            key.Append(carVoice[i]);
            key.Append("_VOX_");
            key.Append(eVoice.EQUIP.ToString());

            yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carVoice[i].ToString()));
            audioEquipClip[i] = AssetBundleManager.instance.GetResourceAudioClip(carVoice[i].ToString(), key.ToString());
        }

        audioChoiceClip = new AudioClip[carVoice.Length];
        for (int i = 0; i < carVoice.Length; i++)
        {
            StringBuilder key = new StringBuilder();
            key.Append(carVoice[i]);
            key.Append("_VOX_");
            key.Append(eVoice.CHOICE.ToString());

            yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carVoice[i].ToString()));
            audioChoiceClip[i] = AssetBundleManager.instance.GetResourceAudioClip(carVoice[i].ToString(), key.ToString());
        }
        m_IsInitVoice = true;
    }

    /// <summary>
    /// Plays the choice voice for the four car names listed here and nothing for other names. Each
    /// name is mapped to its eVoiceType slot in audioChoiceClip.
    /// </summary>
    public void PlayChoiceVoice(CarDynamicData carInfo)
    {
        switch (carInfo.carName)
        {
            case "Amber":
                AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.AMBER], Vector3.zero);
                break;
            case "Roy":
                AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.ROI], Vector3.zero);
                break;
            case "Poli":
                AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.POLY], Vector3.zero);
                break;
            case "helly":
                AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.HELLY], Vector3.zero);
                break;
        }
    }

    /// <summary>
    /// Same name-to-slot mapping as PlayChoiceVoice, but taken from audioEquipClip.
    /// </summary>
    public void PlayEquipVoice(CarDynamicData carInfo)
    {
        switch (carInfo.carName)
        {
            case "Amber":
                AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.AMBER], Vector3.zero);
                break;
            case "Roy":
                AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.ROI], Vector3.zero);
                break;
            case "Poli":
                AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.POLY], Vector3.zero);
                break;
            case "helly":
                AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.HELLY], Vector3.zero);
                break;
        }
    }

    void VisibleHelpArrow()
    {
        // The help arrows are hidden when CRSystem.eej.ࡲ equals 1. Any other value leaves them as
        // they were.
        if (CRSystem.eej.ࡲ == 1)
        {
            foreach (GameObject iter in arrowMent)
            {
                NGUITools.SetActive(iter, false);
            }
        }
    }    

    /// <summary>
    /// Counts the tbNameLabel entries used for toolbox item names. MAXCOUNT is 2, so at most two
    /// item names are shown.
    /// </summary>
    enum eToolBoxLabel
    {
        Label_1,
        Label_2,
        MAXCOUNT,
    }

    //고가의 차량에 대한 잠금풀기 미션
    private void _VisibleMissionCommentUI(bool Flag)
    {
        local.SetLabelActive("Mission_Label", Flag);
    }
    /// <summary>
    /// Sets the boss mark and the mission hint for a car. Checks run in order: robots show the
    /// robot message until their mission is complete. Owned cars and cars without a mission hide
    /// the hint. Cars whose mission is complete hide it. Any other car shows its mission text,
    /// filled in with the player's current progress.
    /// </summary>
    private void UpdateMissionCommentUI(CarDynamicData info)
    {
        isUpdateGoldMisssion = false;

        // 보스 전용 차량
        if ( info.staticData.BossConnectIndex > -1 )
        {
            NGUITools.SetActive(bossMark, true);
        }
        else
        {
            NGUITools.SetActive(bossMark, false);
        }

        if (info.isRobot)
        {
            if (info.IsComplateMission == false)
            {
                _VisibleMissionCommentUI(true);

                // The localised car name is put into the RobocarMessage format through its {0}
                // slot.
                string carKey = "CarName_" +info.carName;
                string carName = Localization.instance.Get(carKey);

                UILabel label = local.GetLabel("Mission_Label");
                
                if( label != null )
                {
                    string strmsg = Localization.instance.Get("RobocarMessage");
                    strmsg = string.Format(strmsg , carName );
                    label.text = strmsg;
                }
                return;
            }
            else
            {
                _VisibleMissionCommentUI(false);
                return;
            }
        }

        if (info.isHaveCar || info.isMission == false)
        {
            _VisibleMissionCommentUI(false);
            return;
        }
        
        if (info != null && info.IsComplateMission == true)
        {
            _VisibleMissionCommentUI(false);
        }
        else
        {
            _VisibleMissionCommentUI(true);

            UILabel label = local.GetLabel("Mission_Label");
            int missionID = info.missionType;

            // The text key is "mission" followed by the mission id. Mission types that track a
            // player statistic insert that statistic's current value. Unknown types, or an id with
            // no mission data, show the raw text.
            MissionData missionData = MissionDataBase.instance.GetMissionInfo(missionID);
            if (missionData != null)
            {
                switch (missionData.carMissionType)
                {
                    case MissionData.eCarMissionType.totalDistance:
                        label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.edz);
                        break;
                    case MissionData.eCarMissionType.totalCombo:
                        label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.edy);
                        break;
                    case MissionData.eCarMissionType.goldAmt:
                        label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.ࡄ);
                        // A gold-based mission label goes out of date when gold changes, so this
                        // flag lets the gold event redraw the page.
                        isUpdateGoldMisssion = true;
                        break;
                    case MissionData.eCarMissionType.clashRecord:
                        label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.edt);
                        break;
                    case MissionData.eCarMissionType.upgradeCar:
                        label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.edl);
                        break;
                    default:
                        label.text = Localization.instance.Get("mission" + missionID);
                        break;
                }
            }
            else
            {
                label.text = Localization.instance.Get("mission" + missionID);
            }
        }
    }

    void CarListRecvFailServer()
    {
        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log("[CarListRecvFailServer]");
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// Writes the count to TireCount_Label only when it differs from the cached _tireCount. The
    /// cache is updated even when the label is missing.
    /// </summary>
    private void SetTireCountUI(long tireCount)
    {
        if (_tireCount != tireCount)
        {
            UILabel label = local.GetLabel("TireCount_Label");
            if (label != null)
            {
                label.text = tireCount.ToString();
            }
            _tireCount = tireCount;
        }
    }

    /// <summary>
    /// The base price comes from the upgrade cost table for the next class and depends on whether
    /// the current class's unlock mission is done. While a class-up event is active and has data
    /// for that class, the event cost replaces it. For example, a base of 5000 with an event entry
    /// of 3000 returns 3000.
    /// </summary>
    private int _GetNextClassUpgradeCost(CarDynamicData info)
    {
        UpgradeCostDB upgradeCostDB = CarDataBase.instance.upgradeCostDB;

        CRSystem.eCarClassType nextClassType = info.GetUserNextLevelClassType();
        int upgradeCost = upgradeCostDB.GetUpgradeCost(nextClassType, info.currentClassData.isCompletedUnlockMission);

        if (EventDataBase.instance.carClassUpDataBase.isEventActive)
        {
            EventCarClassUpData upData = EventDataBase.instance.carClassUpDataBase.GetData(nextClassType);
            if (upData != null)
            {
                upgradeCost = upData.cost;
            }
        }

        return upgradeCost;
    }

    /// <summary>
    /// Chooses what the upgrade button does and how it looks. R class leads to the skill popup.
    /// Fully tuned at the top class shows "TuningComplete" and keeps Tuning. Fully tuned below the
    /// top class offers class-up with a price and the guide. Otherwise the button offers tuning.
    /// </summary>
    private void UpdateCarUpgradeNotifyUI(CarDynamicData info)
    {
        if (info == null)
        {
            return;
        }

        // Resets the gold flag and hides the guide first, so only the branch taken below can turn
        // them back on.
        isUpdateGoldMisssion = false;
        classUpGuide.Visible(false);

        if (info.userCarClassType == CRSystem.eCarClassType.R)
        {
            upgradeButton.isEnabled = true;
            sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
            sprite[(int)eSprite.ClassUpCoin].alpha = 0;

            UILabel label = local.GetLabel("ClassUpgradeCount_Label");
            label.alpha = 0.0f;
            local.SetLocalize("Upgrade_Label", "SetSkill");
            funcButton = eButtonFunc.Skill;

            tweenAlpha.enabled = false;
        }
        else if (info.IsMaxTuneup() == true)
        {
            if (info.IsMaxClassType())
            {
                tweenAlpha.alpha = 0.0f;
                upgradeButton.isEnabled = true;
                sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
                sprite[(int)eSprite.ClassUpCoin].alpha = 0;

                UILabel label = local.GetLabel("ClassUpgradeCount_Label");
                label.alpha = 0.0f;
                local.SetLocalize("Upgrade_Label", "TuningComplete");

                tweenAlpha.enabled = false;
                funcButton = eButtonFunc.Tuning;
            }
            else
            {
                tweenAlpha.enabled = true;
                upgradeButton.isEnabled = true;
                // With the unlock mission done, the class-up is paid with the coin icon. Otherwise
                // the trophy icon and the mission hint for the class-up mission are shown.
                // _OnCarClassUpgradeButtonClick takes the same split between gold and trophies.
                if (info.currentClassData.isCompletedUnlockMission)
                {
                    sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
                    sprite[(int)eSprite.ClassUpCoin].alpha = 1;
                }
                else
                {
                    sprite[(int)eSprite.ClassUpThrophy].alpha = 1;
                    sprite[(int)eSprite.ClassUpCoin].alpha = 0;


                    _VisibleMissionCommentUI(true);
                    UILabel label = local.GetLabel("Mission_Label");
                    int missionID = info.currentClassData.carClassUpMission;
                    MissionData missionData = MissionDataBase.instance.GetMissionInfo(missionID);
                    if ( missionData != null )
                    {
                        switch (missionData.carMissionType)
                        {
                            case MissionData.eCarMissionType.totalDistance :
                                label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.edz);
                                break;
                            case MissionData.eCarMissionType.totalCombo :
                                label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.edy);
                                break;
                            case MissionData.eCarMissionType.goldAmt :
                                label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.ࡄ);
                                isUpdateGoldMisssion = true;
                                break;
                            case MissionData.eCarMissionType.clashRecord:
                                label.text = string.Format(Localization.instance.Get("mission" + missionID), PlayerDataBase.edj.edt);
                                break;
                            default :
                                label.text = Localization.instance.Get("mission" + missionID);
                                break;
                        }
                    }
                    else
                    {
                        label.text = Localization.instance.Get("mission" + missionID);
                    }
                }

                UILabel label2 = local.GetLabel("ClassUpgradeCount_Label");
                label2.alpha = 1.0f;

                // ---------------------------------------------
                // Cost
                int cost = _GetNextClassUpgradeCost(info);

                // The same cost that _OnCarClassUpgradeButtonClick charges, so the price on the
                // label matches the price in the popup.
                label2.text = cost.ToString();
                if ( Glocalization.instance.spec.isDebugLog )
                {
                    Debug.Log("Cost : " + cost + "ClassType : " + info.userCarClassType);
                }
                // ----------------------------------------------


                local.SetLocalize("Upgrade_Label", "UpgradeTitle");

                // The guide is shown only on the class-up path. Every other path leaves it hidden
                // from the reset above.
                classUpGuide.Visible(true, info);

                funcButton = eButtonFunc.CarClassUp;
            }

        }
        else
        {
            tweenAlpha.enabled = true;
            upgradeButton.isEnabled = true;
            local.SetColor("Upgrade_Label", new Color(1, 1, 1, 1));
            sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
            sprite[(int)eSprite.ClassUpCoin].alpha = 0;
            local.SetLocalize("Upgrade_Label", "Tuning");

            UILabel label = local.GetLabel("ClassUpgradeCount_Label");
            label.alpha = 0.0f;

            funcButton = eButtonFunc.Tuning;
        }
    }

    /// <summary>
    /// Turns the event sale and trade buttons on or off through their colliders, which blocks taps
    /// without hiding the buttons.
    /// </summary>
    private void SetEnableTabButtonUI(bool bEnable)
    {
        eventCarBtn.collider.enabled = bEnable;
        tradeCarBtn.collider.enabled = bEnable;
    }

    /// <summary>
    /// Starts a race with the owned selection. The value checked against zero has to be positive;
    /// when it is not, the YesNo popup calls BuyTireOk. When the HurdleMode content is on, a mode
    /// chooser opens and each of its four delegates sets the play level and sends the request.
    /// </summary>
    public void OnGameStart()
    {
        var carInfo = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );
        // The chosen car's name is stored before any mode is picked, so OnActive and OnDeactive
        // see this car afterwards.
        CRSystem.eej.ࡅ = carInfo.carName;

        if (PlayerDataBase.edj.ࠅ > 0)
        {
            if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.HurdleMode))
            {
                GameObject newObj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/DriveModeInfo")) as GameObject;
                // A missing prefab pauses the editor through Debug.Break and returns without
                // starting a race.
                if (newObj == null)
                {
                    if ( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log("UI/Prefabs/DriveModeInfo is Not Exist");
                    }

                    Debug.Break();

                    return;
                }
                DriveModeInfo infoView = newObj.GetComponent<DriveModeInfo>();
                infoView.m_delDriveMode += new DriveModeInfo.DEL_DriveModeSelect(GameStart_DriveMode);
                infoView.m_delHudleMode += new DriveModeInfo.DEL_DriveModeSelect(GameStart_HudleMode);
                infoView.m_delTimeAttackMode += new DriveModeInfo.DEL_DriveModeSelect(GameStart_TimeAttackMode);
                infoView.m_delBossMode += new DriveModeInfo.DEL_DriveModeSelect(GameStart_BossMode);

                // The chooser is parented under the object tagged "Popup" and placed at z -150.
                // When no such object exists, it stays where it was instantiated.
                GameObject parent = GameObject.FindGameObjectWithTag("Popup");
                if (parent != null)
                {
                    newObj.transform.parent = parent.transform;
                    newObj.transform.localPosition = new Vector3(0, 0, -150.0f);
                    newObj.transform.localRotation = Quaternion.identity;
                    newObj.transform.localScale = Vector3.one;
                }
            }
            else
            {
                GameStart_DriveMode();
            }
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTireOk", string.Empty, "ShortTire", new object[] { });
        }
    }

    /// <summary>
    /// Starts a trial race with the shop selection. It raises the trial flag, forces normal play,
    /// and passes a carSeq of 0 so RequestGameStart uses the query build that takes no sequence.
    /// </summary>
    public void OnTrialStart()
    {
        var carInfo = GetSelectedCarData( CarTabProcessManager.TabType.Tab_DontHave );
        CRSystem.eej.ࡅ = carInfo.carName;

        if (PlayerDataBase.edj.ࠅ > 0)
        {
            CRSystem.eej.ࡌ = true;
            CRSystem.eej.dlo = CRSystem.ePlayLevel.Normal;

            var SelectedCar = GetSelectedCarData( CarTabProcessManager.TabType.Tab_DontHave );
            StartCoroutine( RequestGameStart(0, SelectedCar.index, SelectedCar.userCarClassType.ToString(), true) );
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTireOk", string.Empty, "ShortTire", new object[] { });
        }
    }

    /// <summary>
    /// Each of the four mode handlers sets CRSystem.eej.dlo before calling RquestGameStart.
    /// RequestGameStart and SyncST read that value for the boss cost, the map type and the logged
    /// play type.
    /// </summary>
    void GameStart_DriveMode()
    {
        CRSystem.eej.dlo = CRSystem.ePlayLevel.Normal;
        RquestGameStart();
    }

    void GameStart_BossMode()
    {
        CRSystem.eej.dlo = CRSystem.ePlayLevel.Boss;
        RquestGameStart();
    }

    void GameStart_TimeAttackMode()
    {
        CRSystem.eej.dlo = CRSystem.ePlayLevel.TimeAttack;
        RquestGameStart();
    }

    void GameStart_HudleMode()
    {
        CRSystem.eej.dlo = CRSystem.ePlayLevel.Huddle;
        RquestGameStart();
    }

    /// <summary>
    /// Sends the start request for the owned selection after releasing the notify popup stage, when
    /// one exists.
    /// </summary>
    void RquestGameStart()
    {
        CarDynamicData SelectedCar = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );

        if ( NotifyPopupManager.IsMakeInstance())
        {
            NotifyPopupManager.instance.ReleaseStage();
        }

        StartCoroutine( RequestGameStart(SelectedCar.carSeq, SelectedCar.index, SelectedCar.userCarClassType.ToString(), false) );
    }

    /// <summary>
    /// Applies a race start locally. This runs in offline mode or when the server reports a
    /// non-system failure. It charges 1, or 2 for boss mode (gameMode 1), from the count checked in
    /// OnGameStart, saves it for offline sync, locks the page, starts loading the map and logs the
    /// start.
    /// </summary>
    private void SyncST(int gameMode)
    {
        int costST = 1;
        if (gameMode == 1)
        {
            costST = 2;
        }
        PlayerDataBase.edj.ࠅ -= costST;
        OfflineManager.instance.SaveOfflineST(gameMode);

        StringBuilder itemStr = new StringBuilder();
        
        GameObject downST = (GameObject)Resources.Load("UI/Prefabs/EffectNumber");
        GameObject numberEffect = (GameObject)Instantiate(downST) as GameObject;
        GOStatic.SetParent(numberEffect, gameStartButton.gameObject);

        CRSystem.eej.ࡗ = false;
        isGameStart = true;

        ViewPortCar.instance.OnStart(this);

        // The map type is a direct cast of the play level, so the numeric values of the two enums
        // must correspond.
        MapDataBase.MapType mapType = (MapDataBase.MapType)CRSystem.eej.dlo;
        StartCoroutine(AssetBundleManager.instance.ReserveLoadResourceToGame(mapType));

        CarDynamicData cursorCarInfo;
        if ( CRSystem.eej.ࡌ )
        {
            cursorCarInfo = GetSelectedCarData(CarTabProcessManager.TabType.Tab_DontHave);
        }
        else
        {
            cursorCarInfo = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
        }

        CRSystem.ItemInfo itemInfo = CRSystem.eej.eeq;
        // Walks the item codes from BestOil through AI_1 and records only the four listed codes
        // that the player holds. Each code is written with a trailing comma, so two items give
        // "a,b,".
        for (CRSystem.eItemCode itemCode = CRSystem.eItemCode.BestOil; itemCode <= CRSystem.eItemCode.AI_1; ++itemCode)
        {
            int itemCount = itemInfo.GetItemCount(itemCode);
            if (itemCount > 0)
            {
                if ( itemCode == CRSystem.eItemCode.BestOil
                    || itemCode == CRSystem.eItemCode.FrontSensor
                    || itemCode == CRSystem.eItemCode.OneShot
                    || itemCode == CRSystem.eItemCode.ToolBox
                    )
                {
                    itemStr.Append((int)(itemCode));
                    itemStr.Append(",");
                }   
            }
        }

        // Normal play logs as "N". Time attack, hurdle and boss log as "T", "H" and "B".
        string playType = "N";
        switch (CRSystem.eej.dlo)
        {
            case CRSystem.ePlayLevel.TimeAttack:
                playType = "T";
                break;
            case CRSystem.ePlayLevel.Huddle:
                playType = "H";
                break;
            case CRSystem.ePlayLevel.Boss:
                playType = "B";
                break;
        }
        Generic_HTTP_Log.RacingStart(playType, CRSystem.eej.doc(), cursorCarInfo.index, costST, itemStr.ToString(), CRSystem.eej.ࡌ);
    }

    /// <summary>
    /// Sends the race start and applies the reply. A sequence of 0 selects the build without a car
    /// sequence, which is the trial path. Success runs GameStartCompleteServer and may fetch
    /// special missions. A non-system failure falls back to SyncST. A system error does nothing,
    /// which leaves isGameStart false.
    /// </summary>
    System.Collections.IEnumerator RequestGameStart( long carSeq, int carIndex, string carClass, bool isTrial )
    {
        int gameMode = 0;
        if (CRSystem.eej.dlo == CRSystem.ePlayLevel.Boss)
        {
            gameMode = 1;
        }

        if (OfflineManager.instance.isOfflineMode)
        {
            SyncST(gameMode);
            yield break;
        }
        
        NetQuery.GameStart query = new NetQuery.GameStart();
        if (carSeq == 0)
        {
            query.Build(carIndex, carClass, isTrial);
        }
        else
        {
            query.Build(carSeq, carIndex, carClass, isTrial);
        }

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        Loading.Create("RequestGameStart");
        // The loading overlay stays up only for the network wait. It is released before the result
        // is handled, on every outcome.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
        Loading.ReleaseObject();
        if (dispatcherResult.isSuccess == true)
        {
            NetRecive.GameStart recivePacket = dispatcherResult.GetReciveData<NetRecive.GameStart>();

            GameStartCompleteServer(recivePacket, isTrial);

            
            // Special missions are requested only while the achievement table is empty. The
            // coroutine is started by its name.
            if (AchievementManager.GetAchievementTable().Count == 0)
            {
                yield return StartCoroutine("RequestSpecialMissionInfo");
            }

            ThirdParytSDKManager.instance.GrowMobileAction("start_$mode", ThirdParytSDKManager.GrowMobileEvent.normal.ToString());
        }
        else if (dispatcherResult.isSystemError == false)
        {
            SyncST(gameMode);
        }        
    }
    
    /// <summary>
    /// Applies the server's start reply. It picks the trial or owned selection to match the
    /// request, passes the reply and the car to CRSystem.eej.doe, copies reply values into Player
    /// and CRSystem, then locks the page and starts loading the map like SyncST does.
    /// </summary>
    void GameStartCompleteServer(NetRecive.GameStart gameStart, bool isTrial)
    {
        CRSystem.eej.ࡖ();
        CarDynamicData cursorCarInfo;
        if ( isTrial )
        {
            cursorCarInfo = GetSelectedCarData(CarTabProcessManager.TabType.Tab_DontHave);
        }
        else
        {
            cursorCarInfo = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
        }
        CRSystem.eej.doe( gameStart, cursorCarInfo );

        SetTireCountUI(PlayerDataBase.edj.ࠅ);

        GameObject downST = (GameObject)Resources.Load("UI/Prefabs/EffectNumber");
        GameObject numberEffect = (GameObject)Instantiate(downST) as GameObject;
        GOStatic.SetParent(numberEffect, gameStartButton.gameObject);
        

        Player.instance.ࢦ = gameStart.dus;
        Player.instance.ecp = gameStart.ࡏ;

        CRSystem.eej.ࡗ = false;

        isGameStart = true;

        ViewPortCar.instance.OnStart(this);

        MapDataBase.MapType mapType = (MapDataBase.MapType)CRSystem.eej.dlo;
        CRSystem.eej.efj = gameStart.duu;
        StartCoroutine(AssetBundleManager.instance.ReserveLoadResourceToGame(mapType));
    }

    /// <summary>
    /// Releases the loading overlay and clears isGameStart, so Update resumes its per-frame work.
    /// </summary>
    public void GameStartFailServer()
    {
        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log("[ViewPortCar::GameStartFailServer]");
        }
        Loading.ReleaseObject();
        isGameStart = false;
    }
    
    /// <summary>
    /// Handles the upgrade button, except in offline mode. It raises the blocking flag, marks the
    /// upgrade popup open, and then opens tuning, class-up or the R-class skill popup according to
    /// funcButton, which UpdateCarUpgradeNotifyUI set.
    /// </summary>
    void OnUpgrade()
    {
		if( OfflineManager.instance.isOfflineMode )
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

        CRSystem.eej.eex = true;
        m_IsUpgradePop = true;
		m_CarUpgradePop.SetActiveExit( true );

        if (funcButton == eButtonFunc.Tuning)
        {
            _OnTuningButtonClick();
        }
        else if (funcButton == eButtonFunc.CarClassUp)
        {
            _OnCarClassUpgradeButtonClick();
        }
        else if (funcButton == eButtonFunc.Skill)
        {
            CarDynamicData info = GetCurrentSelectedCarData();

            XClassPop.Create(info, m_RClassSkillPopupResultHandle);
        }
    }

    /// <summary>
    /// These popup results lower CRSystem.eej.eex, which the opening code raised. Until they do,
    /// car moves and tab switches stay blocked.
    /// </summary>
    private void OnRClassSkillPopupResult(PopupResult Result)
    {
        CRSystem.eej.eex = false;
    }

    private void OnCarInfoPopupResult(PopupResult Result)
    {
        CRSystem.eej.eex = false;
    }

    private void OnIntroTutorialResult(PopupResult Result)
    {
    }

    private void OnPurchasedTutorialResult(PopupResult Result)
    {
        CRSystem.eej.eex = false;
    }
    
    void OnFinishMoveUpgradeForm()
    {
        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log("OnFinishMoveUpgradeForm");
        }
    }

    /// <summary>
    /// Opens the detail popup for the current tab's selection, looked up again by name. The flag it
    /// raises is lowered by OnCarInfoPopupResult.
    /// </summary>
    void OnCarInfoBtn()
    {
        CarDynamicData info = CarInfoManager.instance.GetCarDataByName(m_TabSelectedCarData[(int)GetCurrentTabType()].carName);
        CRSystem.eej.eex = true;

        CarInfoDescPop.Create( info, m_CarInfoPopupResultHandle );
    }

    /// <summary>
    /// Shows or hides the browsing controls around the tuning layout. With false it hides the tab
    /// buttons, the boards, the arrows and the hints. With true it brings them back and recomputes
    /// the mission hint for the current car.
    /// </summary>
    private void _UpgradeFormWithoutUISwitch(bool Flag)
    {
        SetEnableTabButtonUI(Flag);
        NGUITools.SetActive(pageBoard, Flag);
        NGUITools.SetActive(nameBoard, Flag);
        NGUITools.SetActive(leftArrowButton.gameObject, Flag);

        EnableControlButtons(Flag);

        if (Flag)
        {
            UpdateMissionCommentUI( GetCurrentSelectedCarData() );
        }
        else
        {
            classUpGuide.Visible(false);
            _VisibleMissionCommentUI(false);
        }
    }

    /// <summary>
    /// Switches to the tuning layout. It hides the browsing controls, fills the tuning form, and
    /// then slides the upgrade board, the car board and the viewport anchor from their resting
    /// positions to their tuning positions over 0.5 seconds.
    /// </summary>
    private void _OnTuningButtonClick()
    {
        _UpgradeFormWithoutUISwitch(false);

        NGUITools.SetActive(upgradeBoard, true);
        var CarData = GetCurrentSelectedCarData();
        UpdateUpgradeFormUI(CarData);

        upgradeBoard.transform.localPosition = baseUpgradeBoardPos;
        TweenPosition upgradeTween = TweenPosition.Begin(upgradeBoard, 0.5f, new Vector3(-245, 100, 0));
        upgradeTween.method = UITweener.Method.EaseInOut;
        upgradeTween.eventReceiver = gameObject;
        upgradeTween.callWhenFinished = "OnFinishMoveUpgradeForm";

        carBoard.transform.localPosition = baseCarBoardPos;
        TweenPosition carTween = TweenPosition.Begin(carBoard, 0.5f, new Vector3(240, 26, 0));
        carTween.method = UITweener.Method.EaseInOut;

        GameObject viewPortParent = ViewPortCar.instance.viewPortPos[2].gameObject;
        TweenPosition viewportTween = TweenPosition.Begin(viewPortParent, 0.5f, new Vector3(-40, 230, 0));
        viewportTween.method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// Handles class-up for the owned tab only, and not at the top class. With the unlock mission
    /// done, the price is compared with the player's gold and the popup uses "GoldUnlock".
    /// Otherwise it is compared with trophies and uses "TrophyUnlock". A yes calls
    /// OnUpgradeClassOk, and a shortfall offers the gold or trophy shop.
    /// </summary>
    private void _OnCarClassUpgradeButtonClick()
    {
        if (GetCurrentTabType() != CarTabProcessManager.TabType.Tab_Have)
        {
            Debug.LogWarning("Fail : call error");
            return;
        }

        var CarData = GetCurrentSelectedCarData();

        if (CarData.IsMaxClassType())
        {
            Debug.LogWarning("Fail : class already Max");
            return;
        }
        
        if (CarData.currentClassData.isCompletedUnlockMission)
        {
            int upgradeCost = _GetNextClassUpgradeCost(CarData);
            if ( PlayerDataBase.edj.ࡩ >= upgradeCost )
            {
                CRSystem.eej.eex = true;
                CRSystem.eCarClassType nextClassTypeCurrentCar = CarData.GetUserNextLevelClassType();
                PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnUpgradeClassOk",
                            "OnExitPopup", "GoldUnlock", new object[] { upgradeCost, nextClassTypeCurrentCar.ToString() });

                m_ServerSyncTempData.paymentGold = upgradeCost;
            }
            else
            {
                PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGold", "OnExitPopup", "GoldEmpty", new object[] { });
            }

        }
        else
        {
            int upgradeCost = _GetNextClassUpgradeCost(CarData);
            if (PlayerDataBase.edj.edm >= upgradeCost)
            {
                CRSystem.eej.eex = true;
                CRSystem.eCarClassType nextClassTypeCurrentCar = CarData.GetUserNextLevelClassType();
                PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnUpgradeClassOk",
                            "OnExitPopup", "TrophyUnlock", new object[] { upgradeCost, nextClassTypeCurrentCar.ToString() });

                m_ServerSyncTempData.paymentGold = upgradeCost;
            }
            else
            {
                PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTrophy", "OnExitPopup", "TrophyEmpty", new object[] { });
            }
        }        
    }

    /// <summary>
    /// Lowers CRSystem.eej.eex after a confirmation popup is dismissed without going ahead.
    /// </summary>
    private void OnExitPopup()
    {
        CRSystem.eej.eex = false;
    }

    /// <summary>
    /// Leaves the tuning layout by tweening the three positions back over 0.5 seconds. The browsing
    /// UI is restored only when the viewport tween finishes and calls OnLeaveFinishMoveUpgradeForm,
    /// so the controls do not appear while things are still moving.
    /// </summary>
    public void OnExitTune()
    {
        OnExitPopup();
        
		m_CarUpgradePop.SetActiveExit( false );
        
        TweenPosition upgradeTween = TweenPosition.Begin(upgradeBoard, 0.5f, baseUpgradeBoardPos);
        upgradeTween.method = UITweener.Method.EaseInOut;

        TweenPosition carTween = TweenPosition.Begin(carBoard, 0.5f, baseCarBoardPos);
        carTween.method = UITweener.Method.EaseInOut;

        GameObject viewPortParent = ViewPortCar.instance.viewPortPos[2].gameObject;
        TweenPosition viewportTween = TweenPosition.Begin(viewPortParent, 0.5f, baseViewPortTopPos);
        viewportTween.method = UITweener.Method.EaseInOut;

        viewportTween.eventReceiver = gameObject;
        viewportTween.callWhenFinished = "OnLeaveFinishMoveUpgradeForm";
        
        m_IsUpgradePop = false;
    }


    public bool UpgradePopVisible()
    {
        // When the upgrade popup is open, this closes it through OnExitTune.
        if (isUpgradePop)
        {
            OnExitTune();
        }
        return isUpgradePop;
    }

    /// <summary>
    /// Runs when the exit tween ends. It clears the next-level gauges, brings back the browsing
    /// controls and redraws the car info for the current selection.
    /// </summary>
    void OnLeaveFinishMoveUpgradeForm()
    {
        _ResetNextGaugeBarUI();

        _UpgradeFormWithoutUISwitch(true);
        var CarData = GetCurrentSelectedCarData();
        UpdateCarinfoUI(CarData);
    }

    void BuyTireOk()
    {
        // The tire shop is not opened in offline mode. The offline failure popup is shown instead.
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        ShopTire.Create(gameObject);
    }

    /// <summary>
    /// The class-up request is made for whichever car is current when the popup is confirmed.
    /// </summary>
    void OnUpgradeClassOk()
    {
        CRSystem.eej.eex = false;
        var CarData = GetCurrentSelectedCarData();
        StartCoroutine(_NetSyncClassUp(CarData));
    }

    /// <summary>
    /// Sends the class-up for the car's sequence. Success applies the reply. A "disconnectNetwork"
    /// code shows the disconnect popup. Other non-system errors show their code in a popup. The
    /// loading overlay is released on every path.
    /// </summary>
    protected System.Collections.IEnumerator _NetSyncClassUp(CarDynamicData curCarData)
    {
        Loading.Create("_NetSyncClassUp");

        NetQuery.CarUpgrade carUpgradeQuery = new NetQuery.CarUpgrade();
        carUpgradeQuery.ࡺ(curCarData.carSeq);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(carUpgradeQuery, netResult ));

        if (netResult.isSuccess)
        {
            UpgradeCompleteServer(netResult, curCarData);
        }
        else if(  netResult.errorCode == "disconnectNetwork"  )
        {
            OfflineManager.instance.DisConnectPop();
        }
        else if (netResult.isSystemError == false)
        {
            // Error 문구 처리
            PopUp.Create(PopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, netResult.errorCode, null);
        }
        
        Loading.ReleaseObject();
    }

    /// <summary>
    /// Applies a class-up reply. It updates the car data, shows the completion popup, raises
    /// achievement alerts, rebuilds the 3D model for the new class, logs the spend, stores the new
    /// balance and starts the fireworks.
    /// </summary>
    private void UpgradeCompleteServer(NetDispatcherResult netResult, CarDynamicData curCarData)
    {
        NetRecive.CarUpgrade netRecive = netResult.GetReciveData<NetRecive.CarUpgrade>();
        CarInfoManager.UpdateServerData(netRecive, curCarData);
        PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "UpgradeComplete", new object[] { curCarData.userCarClassType.ToString() });

        // The reply carries a count and per-index accessors. Each entry updates
        // AchievementManager, and the collected list is shown in one alarm popup.
        if (netRecive.dsx != 0)
        {
            AchievementData achievementdata = new AchievementData();
            List<AchievementData> achievementdatalist = new List<AchievementData>();

            for (int iter = 0; iter < netRecive.dsx; ++iter)
            {
                AchievementManager.UpdateAchievementData(netRecive.ayk(iter), netRecive.ayl(iter));

                achievementdata.id = netRecive.ayk(iter);
                achievementdata.missionType = netRecive.ayj(iter);
                achievementdata.cdnNo = netRecive.ࢰ(iter);
                achievementdata.target_val = netRecive.ayl(iter);
                achievementdata.cur_val = netRecive.ayl(iter);
                
                achievementdatalist.Add(achievementdata);
            }

            AchievementAlarmPopup.Create(achievementdatalist.ToArray());
        }

        ViewPortcarSub.CarObject carObject = ViewPortCar.instance.GetCar(curCarData.carName);
        carObject.RebuildModel();

        // A negative gold field in the reply marks a trophy spend. Otherwise gold was spent and
        // its new value is logged. This matches the -1 rule in SetUserMoney.
        if (netRecive.dsv < 0)
        {
            // 트로피 소비
            long currentTrophy = PlayerDataBase.edj.edm - netRecive.ࢪ;
            Generic_HTTP_Log.UpgradeCar(curCarData.index, curCarData.userCarClassType.ToString(), currentTrophy, PlayerDataBase.edj.edm, 0, PlayerDataBase.edj.ࡩ);
        }
        else
        {
            // 골드 소비
            long currentGold = PlayerDataBase.edj.ࡩ - netRecive.dsv;
            Generic_HTTP_Log.UpgradeCar(curCarData.index, curCarData.userCarClassType.ToString(), 0, PlayerDataBase.edj.edm, currentGold, PlayerDataBase.edj.ࡩ);
        }

        SetUserMoney(netRecive.dsv, netRecive.ࢪ);

        UpdateCarinfoUI(curCarData);
        CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), "ClassUpgradeComplete");
        doClassUpEffect = true;
    }

    #region UnlockBuyCar
    /// <summary>
    /// The blocking flag is lowered before the request starts, so the page is no longer blocked
    /// while the request is on its way.
    /// </summary>
    void UnlockBuyOk()
    {
        CRSystem.eej.eex = false;
        StartCoroutine(RequestUnlockBuyCar());
    }

    /// <summary>
    /// Sends the unlock for the car stored in m_ServerSyncTempData by OnBuyOrUnLock. Success
    /// applies the reply. A code other than "disconnectNetwork" is shown in a popup. The disconnect
    /// popup runs only for "disconnectNetwork" that is not a system error.
    /// </summary>
    System.Collections.IEnumerator RequestUnlockBuyCar()
    {
        Loading.Create("RequestUnlockBuyCar");

        NetQuery.UnlockBuyCar query = new NetQuery.UnlockBuyCar();
        query.bfl(m_ServerSyncTempData.sendCarInfo.index);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess)
        {
            NetRecive.UnlockBuyCar packet = netResult.GetReciveData<NetRecive.UnlockBuyCar>();
            UnlockBuyCompleteServer(packet);
        }
        else if( netResult.errorCode != "disconnectNetwork" )
        {
            PopUp.Create(PopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, netResult.errorCode, null);
        }
        else if (netResult.isSystemError == false)
        {
            OfflineManager.instance.DisConnectPop();
        }
        
        Loading.ReleaseObject();
    }

    /// <summary>
    /// Applies an unlock purchase. It updates the car, clears its trial state, reopens the owned
    /// tab on the new car, stores the new trophy total, raises achievement alerts and logs.
    /// m_ServerSyncTempData is cleared only after the log has read the car and trophy payment.
    /// </summary>
    void UnlockBuyCompleteServer(NetRecive.UnlockBuyCar unlock)
    {
        CarInfoManager.UpdateServerData(unlock, m_ServerSyncTempData.sendCarInfo);
        BuyTrialCarDataReset(m_ServerSyncTempData.sendCarInfo);
        _RebuildCarListAndVisibleHaveCar(m_ServerSyncTempData.sendCarInfo);

        SetUserTrophy(unlock.ࢯ);

        if (unlock.ࢻ != 0)
        {
            AchievementData achievementdata = new AchievementData();
            List<AchievementData> achievementdatalist = new List<AchievementData>();

            for (int iter = 0; iter < unlock.ࢻ; ++iter)
            {
                AchievementManager.UpdateAchievementData(unlock.ࠏ(iter), unlock.bfo(iter));

                achievementdata.id = unlock.ࠏ(iter);
                achievementdata.missionType = unlock.bfm(iter);
                achievementdata.cdnNo = unlock.bfn(iter);
                achievementdata.target_val = unlock.bfo(iter);
                achievementdata.cur_val = unlock.bfo(iter);

                achievementdatalist.Add(achievementdata);
            }

            AchievementAlarmPopup.Create(achievementdatalist.ToArray());
        }

		Generic_HTTP_Log.BuyCar( m_ServerSyncTempData.sendCarInfo.index, m_ServerSyncTempData.paymentTrophy, unlock.ࢯ, 0, PlayerDataBase.edj.ࡩ );

        m_ServerSyncTempData.Clear();
        CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), "BuyComplete");
        CheckActiveBtn(eBtnState.HaveCar);
    }

    /// <summary>
    /// After a purchase, the matching trial entry has its tune levels reset to 0 and its ride count
    /// set to the maximum, so the remaining rides are zero. SetTrialData then marks the entry as
    /// not a trial car.
    /// </summary>
    private void BuyTrialCarDataReset(CarDynamicData SrcData)
    {
        foreach (CRSystem.TrialData iter in CRSystem.eej.dnb)
        {
            int curCarIndex = SrcData.index;
            if (iter.carNo == curCarIndex)
            {
                SrcData.accelLevel = 0;
                SrcData.speedLevel = 0;
                SrcData.oilLevel = 0;
                iter.currentRideCnt = iter.maxRideCnt;                
            }
        }
    }
    #endregion

    #region BuyCar

    /// <summary>
    /// Starts the gold purchase for the car stored by OnBuyOrUnLock and lowers the blocking flag.
    /// </summary>
    void BuyCarOk()
    {
        StartCoroutine(ReqeustBuyCar());		
        CRSystem.eej.eex = false;
    }

    System.Collections.IEnumerator ReqeustBuyCar()
    {
        Loading.Create("ReqeustBuyCar");

        NetQuery.BuyCar query = new NetQuery.BuyCar();
        query.ࢩ(m_ServerSyncTempData.sendCarInfo.index);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess)
        {
            NetRecive.BuyCar packet = netResult.GetReciveData<NetRecive.BuyCar>();
            BuyCarCompleteServer(packet);
        }
        else if( netResult.errorCode != "disconnectNetwork" )
        {
            PopUp.Create(PopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, netResult.errorCode, null);
        }
        else if (netResult.isSystemError == false)
        {
            OfflineManager.instance.DisConnectPop();
        }

        Loading.ReleaseObject();
        
    }

    /// <summary>
    /// Same steps as UnlockBuyCompleteServer, except that the reply's gold value is written
    /// straight into the player's balance and the log records the gold payment.
    /// </summary>
    void BuyCarCompleteServer(NetRecive.BuyCar buyCar)
    {
        CarInfoManager.UpdateServerData(buyCar, m_ServerSyncTempData.sendCarInfo);
        BuyTrialCarDataReset(m_ServerSyncTempData.sendCarInfo);
        _RebuildCarListAndVisibleHaveCar(m_ServerSyncTempData.sendCarInfo);
        PlayerDataBase.edj.ࡩ = buyCar.drr;
        if (buyCar.drv != 0)
        {
            AchievementData achievementdata = new AchievementData();
            List<AchievementData> achievementdatalist = new List<AchievementData>();

            for (int iter = 0; iter < buyCar.drv; ++iter)
            {
                AchievementManager.UpdateAchievementData(buyCar.axs(iter), buyCar.ࡏ(iter));

                achievementdata.id = buyCar.axs(iter);
                achievementdata.missionType = buyCar.axq(iter);
                achievementdata.cdnNo = buyCar.axr(iter);
                achievementdata.target_val = buyCar.ࡏ(iter);
                achievementdata.cur_val = buyCar.ࡏ(iter);

                achievementdatalist.Add(achievementdata);
            }

            AchievementAlarmPopup.Create(achievementdatalist.ToArray());
        }

		Generic_HTTP_Log.BuyCar( m_ServerSyncTempData.sendCarInfo.index, 0, PlayerDataBase.edj.edm, m_ServerSyncTempData.paymentGold, PlayerDataBase.edj.ࡩ );

        m_ServerSyncTempData.Clear();
        CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), "BuyComplete");
        CheckActiveBtn(eBtnState.HaveCar);
    }

    /// <summary>
    /// Handles the buy button, except in offline mode. It records the current car, then follows
    /// buyCarOrUnLock: Unlock charges trophies, using any sale event price, and BuyCar charges
    /// costGold. The OkCancel popup calls UnlockBuyOk or BuyCarOk. A shortfall offers the trophy or
    /// gold shop.
    /// </summary>
    void OnBuyOrUnLock()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        // The temp data is cleared first, so a payment left from an earlier request cannot reach
        // this purchase's log.
        m_ServerSyncTempData.Clear();
        CarDynamicData info = GetCurrentSelectedCarData();
        m_ServerSyncTempData.sendCarInfo = info;

        if (buyCarOrUnLock == eButtonFunc.Unlock)
        {
            int trophyCost = _GetPremiumCarBuyTrophyCost(info);
            m_ServerSyncTempData.paymentTrophy = trophyCost;

            if (PlayerDataBase.edj.edm >= trophyCost)
            {
                string carName = Localization.instance.Get("CarName_" + info.carName.ToString());
                CRSystem.eej.eex = true;

                // Trial cars get a different confirmation text, chosen by CheckTrialCar.
                string mentKey = CheckTrialCar(info) ? "BuyTrialCarMent" : "BuyCarMent";
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "UnlockBuyOk", "OnExitPopup", mentKey, new object[] { carName });
            }
            else
            {
                PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTrophy", string.Empty, "TrophyEmpty", new object[] { });
            }
        }
        else if (buyCarOrUnLock == eButtonFunc.BuyCar)
        {
            if (PlayerDataBase.edj.ࡩ >= info.costGold)
            {
                m_ServerSyncTempData.paymentGold = info.costGold;

                string carName = Localization.instance.Get("CarName_" + info.carName.ToString());
                CRSystem.eej.eex = true;

                string mentKey = CheckTrialCar(info) ? "BuyTrialCarMent" : "BuyCarMent";
                PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "BuyCarOk", "OnExitPopup", mentKey, new object[] { carName });
            }
            else
            {
                PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty", new object[] { });
            }
        }
    }
    #endregion

    public void SetUserTrophy(long value)
    {
        PlayerDataBase.edj.edm = value;
    }

    /// <summary>
    /// -1 is a marker for the currency that did not change. A gold of -1 stores the trophy value,
    /// and a trophy of -1 stores the gold value. For example, (-1, 120) sets trophies to 120. When
    /// neither is -1, nothing is written.
    /// </summary>
    public void SetUserMoney(long _gold, int _trophy)
    {
        if (_gold == -1)
        {
            PlayerDataBase.edj.edm = _trophy;
        }
        else if (_trophy == -1)
        {
            PlayerDataBase.edj.ࡩ = _gold;
        }
    }

    public void SetUserMoney(long _gold)
    {
        PlayerDataBase.edj.ࡩ = _gold;
    }

    #region Tune
    /// <summary>
    /// Applies a tuning reply for the car and tune type stored by _DoTuneUp. It updates the car and
    /// the player's gold, increments edl (the value shown by the upgradeCar mission), shows a
    /// completion message, refreshes the tuning form, raises achievements and logs. When the car is
    /// fully tuned, the tuning layout closes.
    /// </summary>
    void TuneCompleteServer(NetRecive.CarTuneUp tuneCar)
    {
        CarDynamicData targetCarInfo = m_ServerSyncTempData.sendCarInfo;
        CarInfoManager.UpdateServerData(tuneCar, targetCarInfo);

        PlayerDataBase.edj.edl += 1;

        SetUserMoney(tuneCar.dsp);

        StringBuilder name;
        StringBuilder level;
        string moneyText = Localization.instance.Get("TuneComplete");
        switch (m_ServerSyncTempData.sendTuneType)
        {
            case CRSystem.eTurningType.Accel:
                name = new StringBuilder(Localization.instance.Get("Acceleration"));
                // The displayed level is the reply's level plus one. A reply level of 2 shows "3",
                // and a reply level of 3 gives 4, which exceeds maxTuneLevel and shows "Max".
                int tuneLevel = tuneCar.dsq + 1;
                level = new StringBuilder(tuneLevel > maxTuneLevel ? "Max" : tuneLevel.ToString());

                moneyText = string.Format(moneyText, name, tuneCar.dsq.ToString(), level);
                targetCarInfo.accelLevel = tuneCar.dsq;
                break;
            case CRSystem.eTurningType.Speed:
                name = new StringBuilder(Localization.instance.Get("MaxSpeed"));
                int tuneLevel2 = tuneCar.ࢿ + 1;
                level = new StringBuilder(tuneLevel2 > maxTuneLevel ? "Max" : tuneLevel2.ToString());

                moneyText = string.Format(moneyText, name, tuneCar.ࢿ.ToString(), level);
                targetCarInfo.speedLevel = tuneCar.ࢿ;
                break;
            case CRSystem.eTurningType.Oil:
                name = new StringBuilder(Localization.instance.Get("Mileage"));
                int tuneLevel3 = tuneCar.ࡊ + 1;
                level = new StringBuilder(tuneLevel3 > maxTuneLevel ? "Max" : tuneLevel3.ToString());

                moneyText = string.Format(moneyText, name, tuneCar.ࡊ.ToString(), level);
                targetCarInfo.oilLevel = tuneCar.ࡊ;
                break;
            default:
                break;
        }

        CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), moneyText);
        UpdateUpgradeFormUI(m_ServerSyncTempData.sendCarInfo);

        if (tuneCar.dst != 0)
        {
            AchievementData achievementdata = new AchievementData();
            List<AchievementData> achievementdatalist = new List<AchievementData>();

            for (int iter = 0; iter < tuneCar.dst; ++iter)
            {
                AchievementManager.UpdateAchievementData(tuneCar.ayi(iter), tuneCar.ࡄ(iter));

                achievementdata.id = tuneCar.ayi(iter);
                achievementdata.missionType = tuneCar.ࢱ(iter);
                achievementdata.cdnNo = tuneCar.ࢄ(iter);
                achievementdata.target_val = tuneCar.ࡄ(iter);
                achievementdata.cur_val = tuneCar.ࡄ(iter);

                achievementdatalist.Add(achievementdata);
            }

            AchievementAlarmPopup.Create(achievementdatalist.ToArray());
        }
        
        // Levels and the tune type are logged one-based, matching the level labels.
        Generic_HTTP_Log.TuneCar(targetCarInfo.index, targetCarInfo.accelLevel + 1, targetCarInfo.speedLevel + 1, targetCarInfo.oilLevel + 1, m_ServerSyncTempData.paymentGold, tuneCar.dsp, targetCarInfo.userCarClassType.ToString(), (int)m_ServerSyncTempData.sendTuneType + 1);

        if (targetCarInfo.IsMaxTuneup())
        {
            OnExitTune();
        }
        
        m_ServerSyncTempData.Clear();
    }

    void OnTuneAccelButton()
    {
        var CarData = GetCurrentSelectedCarData();
        _DoTuneUp(CarData, CRSystem.eTurningType.Accel);
    }

    void OnTuneSpeedButton()
    {
        var CarData = GetCurrentSelectedCarData();
        _DoTuneUp(CarData, CRSystem.eTurningType.Speed);
    }

    void OnTuneOilButton()
    {
        var CarData = GetCurrentSelectedCarData();
        _DoTuneUp(CarData, CRSystem.eTurningType.Oil);
    }

    /// <summary>
    /// Starts one tuning step. The price comes from the tuning cost table for the car's class, the
    /// tune type and the current level. A stat that is already at its maximum is refused with a
    /// warning. Without enough gold, the gold shop is offered.
    /// </summary>
    void _DoTuneUp(CarDynamicData CarInfoData, CRSystem.eTurningType eTuneType)
    {
        int tuneLevel = CarInfoData.GetTuneLevel( eTuneType );

        TurningCostDB turningDB = CarDataBase.instance.turningCostDB;
        int moneyCost = turningDB.GetTurningCost( CarInfoData.userCarClassType, eTuneType, tuneLevel );

        if (CarInfoData.IsMaxTuneup(eTuneType) == true)
        {
            Debug.LogWarning("faild : tune level max");
            return;
        }

        if (PlayerDataBase.edj.ࡩ >= moneyCost)
        {
            StartCoroutine(RequestTuneUp(CarInfoData.carSeq, eTuneType));

            m_ServerSyncTempData.sendCarInfo = CarInfoData;
            m_ServerSyncTempData.sendTuneType = eTuneType;
            m_ServerSyncTempData.paymentGold = moneyCost;
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty", new object[] { });
        }
    }

    /// <summary>
    /// Sends the tuning request. Success applies the reply. The SVC_3006 code is shown in a popup.
    /// Any other non-system failure shows the disconnect popup. The loading overlay is released at
    /// the end.
    /// </summary>
    System.Collections.IEnumerator RequestTuneUp(long carSeq, CRSystem.eTurningType eTurningType)
    {
        Loading.Create("RequestTuneUp");
        NetQuery.CarTuneUp query = new NetQuery.CarTuneUp();
        query.ࢰ( carSeq, (int)(eTurningType) );

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess)
        {
            NetRecive.CarTuneUp packet = netResult.GetReciveData<NetRecive.CarTuneUp>();
            TuneCompleteServer(packet);
        }
        else if (netResult.errorCode == "SVC_3006")
        {
            PopUp.Create(PopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, netResult.errorCode, null);
        }
        else if (netResult.isSystemError == false)
        {
            OfflineManager.instance.DisConnectPop();
        }
        Loading.ReleaseObject();
    }
    #endregion


    /// <summary>
    /// Runs once the viewport has moved a new car in. It lowers the scrolling lock taken by the
    /// arrow coroutines, stores the car as the current tab's selection, redraws the page, plays the
    /// choice voice and updates the synergy panel.
    /// </summary>
    private void OnViewPortCarMoveFinish(string CarName)
    {
        UpdateCarScrollingDependencyUI(false);

        CarDynamicData info = CarInfoManager.instance.GetCarDataByName(CarName);
        SetCurrentSelectedCarData(info);
        
        UpdateCarinfoUI(info);
        PlayChoiceVoice(info);

        if (info.staticData.synergyDriver > -1)
        {
            NGUITools.SetActive(m_SynergyObj, true);
            m_SynergyUI.InitSynergyViewer(info.staticData.synergyDriver);
        }
        else
        {
            NGUITools.SetActive(m_SynergyObj, false);
        }
    }

    /// <summary>
    /// Sets the class letter sprite and its tint for R, S, A, B and C. Any other class leaves the
    /// sprites as they were.
    /// </summary>
    private void SetClassMark(CRSystem.eCarClassType classType)
    {
        switch (classType)
        {
            case CRSystem.eCarClassType.R :
                sprite[(int)eSprite.Class].spriteName = "PTMyCarClassR";
                sprite[(int)eSprite.ClassType].color = new Color(1.0f, 0.1f, 0.1f);
                sprite[(int)eSprite.Class].color     = new Color( 1.0f, 0.1f, 0.1f );
                break;
			case CRSystem.eCarClassType.S :
                sprite[(int)eSprite.Class].spriteName = "PTMyCarClassS";
                sprite[(int)eSprite.ClassType].color = new Color(255.0f, 0.0f, 209.0f);
                sprite[(int)eSprite.Class].color = new Color(255.0f, 0.0f, 209.0f);
                break;
            case CRSystem.eCarClassType.A :
                sprite[(int)eSprite.Class].spriteName = "PTMyCarClassA";
                sprite[(int)eSprite.ClassType].color = new Color(255.0f, 0.0f, 209.0f);
                sprite[(int)eSprite.Class].color = new Color(255.0f, 0.0f, 209.0f);
                break;
            case CRSystem.eCarClassType.B :
                sprite[(int)eSprite.Class].spriteName = "PTMyCarClassB";
                sprite[(int)eSprite.ClassType].color = new Color(0.0f, 234.0f, 255.0f);
                sprite[(int)eSprite.Class].color     = new Color( 0.0f, 234.0f, 255.0f );

                break;
            case CRSystem.eCarClassType.C :
                sprite[(int)eSprite.Class].spriteName = "PTMyCarClassC";
                sprite[(int)eSprite.ClassType].color = new Color(34.0f, 255.0f, 0.0f);
                sprite[(int)eSprite.Class].color     = new Color( 34.0f, 255.0f, 0.0f );
                break;

        }
    }

    /// <summary>
    /// Reports true when a trial entry whose carNo equals the car's index plus one is flagged as a
    /// trial car.
    /// </summary>
    private bool CheckTrialCar(CarDynamicData selectedCarInfo)
    {
        int curCarNo = selectedCarInfo.index + 1;

        foreach (CRSystem.TrialData iter in CRSystem.eej.dnb)
        {
            if (iter.carNo == curCarNo && iter.TrialCar == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// On the owned tab only, shows the trial mark for the first flagged trial entry that still has
    /// rides left and stops there. A flagged entry with no rides left hides the mark, and the loop
    /// goes on. Entries whose car cannot be found are skipped.
    /// </summary>
    void SetTrialMark()
    {
        if (m_CarTabProcessor.tabType != CarTabProcessManager.TabType.Tab_Have)
        {
            return;
        }

        if (CRSystem.eej.dnb != null)
        {
            foreach (CRSystem.TrialData iter in CRSystem.eej.dnb)
            {
                CarDynamicData selectedCarInfo = CarInfoManager.instance.GetCarDataByIndex(iter.carNo - 1);

                if (selectedCarInfo != null && iter.TrialCar == true)
                {
                    if (iter.maxRideCnt - iter.currentRideCnt > 0)
                    {
                        NGUITools.SetActive(trialMark, true);
                        return;
                    }
                    else
                    {
                        NGUITools.SetActive(trialMark, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets up the buttons for an owned car and lists toolbox items. Both labels are hidden first.
    /// With no ToolBox held, nothing more is shown. Otherwise the localised names of held items
    /// from WeightReduce_Lv1 up to MAXCOUNT fill the labels in code order.
    /// </summary>
    private void _UpdateFunctionUIHaveCar(CarDynamicData info)
    {
        NGUITools.SetActive(upgradeButton.gameObject, true);
        NGUITools.SetActive(gameStartButton.gameObject, true);
        NGUITools.SetActive(trialStartButton.gameObject, false);
        gameStartButton.isEnabled = true;
        upgradeButton.isEnabled = true;

        UpdateCarUpgradeNotifyUI(info);

        // Label ----------------------------
        string obtainitemKey = "GetEtcItem";
        int labelCount = (int)eToolBoxLabel.MAXCOUNT;
        for (int iter = 0; iter < labelCount; iter++)
        {
            tbNameLabel[iter].alpha = 0;
        }

        // ----------------------------------
        int havingToolBoxCount = CRSystem.eej.eeq.GetItemCount(CRSystem.eItemCode.ToolBox);
        if (havingToolBoxCount == 0)
        {
            return;
        }
        
        List<string> foundedItemCodeString = new List<string>();

        for ( int code = (int)CRSystem.eItemCode.WeightReduce_Lv1; code < (int)CRSystem.eItemCode.MAXCOUNT; ++code )
        {
            int curItemCount = CRSystem.eej.eeq.GetItemCount((CRSystem.eItemCode)(code));
            if (curItemCount == 0)
            {
                continue;
            }

            string itemCodeString = Localization.instance.Get(((CRSystem.eItemCode)(code)).ToString());
            foundedItemCodeString.Add(itemCodeString);
        }
        
        int labelIndex = 0;
        foreach (string iter in foundedItemCodeString)
        {
            tbNameLabel[labelIndex].text = iter;
            tbNameLabel[labelIndex].alpha = 1;
            ++labelIndex;

            // Only the first two names found are shown. For example, with three items held the
            // third is dropped.
            if (labelIndex >= labelCount)
            {
                break;
            }
        }
    }

    private bool _IsSaleEventCar(CarDynamicData info)
    {
        if (EventDataBase.instance.carSaleDataBase.isEventActive == false)
        {
            return false;
        }

        EventCarSaleData data = EventDataBase.instance.carSaleDataBase.GetData(info.index);
        return (data != null);
    }

    /// <summary>
    /// The base price is the car's unlockTrophy. An active sale event with an entry for the car's
    /// index replaces it with the event price.
    /// </summary>
    private int _GetPremiumCarBuyTrophyCost(CarDynamicData info)
    {
        int trophyCost = info.unlockTrophy;

        if (EventDataBase.instance.carSaleDataBase.isEventActive)
        {
            EventCarSaleData data = EventDataBase.instance.carSaleDataBase.GetData(info.index);
            if (data != null)
            {
                trophyCost = data.trophyCost;
            }
        }

        return trophyCost;
    }

    /// <summary>
    /// Sets up the purchase button for a car not yet owned and records in buyCarOrUnLock which
    /// purchase it makes. Premium cars go to the GotYa challenge, a gold price once their mission
    /// is complete, or a trophy price shown as "Free" when it is zero. Other cars use a trophy
    /// unlock for event cars and cars with unfinished missions, and gold otherwise.
    /// </summary>
    private void _UpdateFunctionUIDontHaveCar(CarDynamicData info)
    {
        if (info.isPremium)
        {
            buyCarOrUnLock = eButtonFunc.Unlock;
            if (info.isGotyaEvent)
            { // 갓야 추첨 이벤트
                sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
                int Trophycost = _GetPremiumGotyaCarBuyTrophyCost(info);

                string challengeMsg = string.Format(Localization.instance.Get("GotYaChallenge"), Trophycost);
                local.SetLabel("GotYaStart_Label", challengeMsg);
                NGUITools.SetActive(m_GotYaButton.gameObject, true);
            }
            else if (info.isMission && info.IsComplateMission) // 미션 잠금 해지 차량 처리
            {
                sprite[(int)eSprite.CostMark].spriteName = "PTMoneyIcon";
                local.SetLabel("BuyCost_Label", info.costGold.ToString());
                buyCarOrUnLock = eButtonFunc.BuyCar;
                NGUITools.SetActive(buyButton.gameObject, true);
            }
            else // 그 외 나머지....
            {
                int trophyCost = _GetPremiumCarBuyTrophyCost(info);
                if (trophyCost == 0)
                {
                    string freeMsg = Localization.instance.Get("Free");
                    local.SetLabel("BuyCost_Label", freeMsg);
                }
                else
                {
                    sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
                    local.SetLabel("BuyCost_Label", trophyCost.ToString(), new object[] { });
                }
                NGUITools.SetActive(buyButton.gameObject, true);
            }
        }
        else
        {
            NGUITools.SetActive(buyButton.gameObject, true);
            bool bFlagUnlock = false;
            if ( info.isEventCar )
            {
                bFlagUnlock = true;
            }
            else if (info.isMission && !info.IsComplateMission)
            {
                bFlagUnlock = true;
            }

            // 트로피로 잠금 해제 구입
            if (bFlagUnlock)
            {
                sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
                local.SetLabel("BuyCost_Label", info.unlockTrophy.ToString(), new object[] { });
                UILabel labelUnlock = local.GetLabel("UnlockBuy_Label");
                string unlockMsg = Localization.instance.Get("UnlockBuy");
                labelUnlock.text = unlockMsg;
                buyCarOrUnLock = eButtonFunc.Unlock;
            }
            // 일반 차량 골드 구입
            else
            {
                sprite[(int)eSprite.CostMark].spriteName = "PTMoneyIcon";
                local.SetLabel("BuyCost_Label", info.costGold.ToString(), new object[] { });
                buyCarOrUnLock = eButtonFunc.BuyCar;
            }

            // A car that costs nothing in either currency shows its gold price, which is 0, on the
            // cost label.
            if (info.costGold == 0 && info.unlockTrophy == 0)
            {
                local.SetLabel("BuyCost_Label", info.costGold.ToString(), new object[] { });
            }
        }

    }
    
    /// <summary>
    /// Shows or hides the trial button for a shop car and writes the given tune levels and trial
    /// flag straight into the car and its trial entry. For example, a maximum of 3 rides with 1
    /// used shows 2 rides left.
    /// </summary>
    private void _UpdateTrialCarUI(CarDynamicData SrcData, CRSystem.TrialData iter, int accelLevel, int speedLevel, int oilLevel, bool isTrialCar )
    {
        if (isTrialCar)
		{
			int freeChangeCount = ( iter.maxRideCnt - iter.currentRideCnt );

			string text = string.Format (Localization.instance.Get ("Experience_Count"), freeChangeCount);
			Trial_Label.text = string.Format (text);

            NGUITools.SetActive(trialStartButton.gameObject, true);
            trialStartButton.isEnabled = true;
        }
        else
        {
            NGUITools.SetActive(trialStartButton.gameObject, false);
            trialStartButton.isEnabled = false;
        }
        
        SrcData.accelLevel = accelLevel;
        SrcData.speedLevel = speedLevel;
        SrcData.oilLevel = oilLevel;
        iter.TrialCar = isTrialCar;        
    }

    /// <summary>
    /// While the shop tab has a selection, every trial entry is flagged as a trial car exactly when
    /// its maximum rides exceed the rides used.
    /// </summary>
    private void SetTrialData(CarDynamicData info)
    {
        CarTabProcessManager.TabType tabType = CarTabProcessManager.TabType.Tab_DontHave;

        CarDynamicData SrcData = m_TabSelectedCarData[(int)tabType];
        if (SrcData != null)
        {
            foreach (CRSystem.TrialData iter in CRSystem.eej.dnb)
            {
                int trialCount = (iter.maxRideCnt - iter.currentRideCnt);
                if (trialCount > 0)
                {
                    iter.TrialCar = true;
                }
                else
                {
                    iter.TrialCar = false;
                }
            }
        }
    }

    /// <summary>
    /// Hides every function button and the guide, refreshes the trial flags, and then builds either
    /// the owned or the shop button set. CRSystem.eej.ࡌ is set to match (false for owned, true for
    /// shop), and OnActive and SyncST read it later.
    /// </summary>
    private void _UpdateFunctionUI(CarDynamicData info)
    {
        NGUITools.SetActive(upgradeButton.gameObject, false);
        NGUITools.SetActive(gameStartButton.gameObject, false);
        NGUITools.SetActive(m_GotYaButton.gameObject, false);
        NGUITools.SetActive(buyButton.gameObject, false);
        NGUITools.SetActive(trialStartButton.gameObject, false);

        classUpGuide.Visible(false);

        if (CRSystem.eej.dnb != null)
        {
            SetTrialData( info );
        }

        if (info.isHaveCar)
        {
            CRSystem.eej.ࡌ = false;
            _UpdateFunctionUIHaveCar(info);
        }
        else
        {
            NGUITools.SetActive(trialMark, false);
            CRSystem.eej.ࡌ = true;

            // A shop car with a matching trial entry is shown at tune level 3 in all three stats
            // while it is a trial car, and at level 0 otherwise. The gauges and the tuning form
            // then draw those levels.
            foreach (CRSystem.TrialData iter in CRSystem.eej.dnb)
            {
                if (iter.carNo == info.index)
                {
                    if (iter.TrialCar == true)
                    {
                        _UpdateTrialCarUI(info, iter, 3, 3, 3, true);
                    }
                    else
                    {
                        _UpdateTrialCarUI(info, iter, 0, 0, 0, false);
                    }
                }
            }

            _UpdateFunctionUIDontHaveCar(info);
        }

        SetTrialMark();
    }

    /// <summary>
    /// Gold-change event handler. It redraws only while the mission label shows a gold amount and a
    /// car is selected.
    /// </summary>
    private void UpdateCarInfoUIByEvent(long getMoney)
    {
        if (isUpdateGoldMisssion == false)
        {
            return;
        }

        CarDynamicData info = GetCurrentSelectedCarData();
        if (info == null)
        {
            return;
        }

        UpdateCarinfoUI(info);
    }

    /// <summary>
    /// Redraws everything for one car: class mark, name, new badge, page count, info button,
    /// function buttons, sale mark, gauge targets and mission hint. It also restarts the class
    /// cycling for a GotYa car that is not owned.
    /// </summary>
    private void UpdateCarinfoUI(CarDynamicData info)
    {
        SetClassMark(info.userCarClassType);

        string key = "CarName_" + info.carName.ToString();
        local.SetLocalize("CarName_Label", key);

        if (m_NewCarMark != null)
        {
            if (info.isHaveCar == false && info.isNewCar == true)
            {
                NGUITools.SetActive(m_NewCarMark, true);
            }
            else
            {
                NGUITools.SetActive(m_NewCarMark, false);
            }
        }
        
        SetPageCount();

        if (inviteButton != null && inviteButton.gameObject != null)
        {
            NGUITools.SetActive(inviteButton.gameObject, false);
        }
        
        if(info.isHaveCar)
        {
            carInfoButton.SetActive(false);
        }
        else
        {
            carInfoButton.SetActive(true);
        }

        _UpdateFunctionUI(info);
        _UpdateSaleMarkUI(info);
        
        UpdateGaugeBarUITarget(info, false);
        UpdateMissionCommentUI(info);

        // The cycle coroutine is stopped and started by its name. Unity's StopCoroutine with a
        // string stops only coroutines that were started with the string overload.
        StopCoroutine("UpdateGotYaCarClassChangeDisplay");
        if (info.isHaveCar == false 
			&& info.isGotyaEvent == true 
			)
        {
            StartCoroutine("UpdateGotYaCarClassChangeDisplay");
        }
    }

    /// <summary>
    /// Every m_GotYaDirectingNextTime seconds, the displayed class of a GotYa car that is not owned
    /// is stepped down one enum value. When it reaches R or lower it goes back to the car's
    /// starting class, and the model, class mark and gauges are redrawn. The loop ends only when no
    /// car is selected or when it is stopped by name.
    /// </summary>
    System.Collections.IEnumerator UpdateGotYaCarClassChangeDisplay()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_GotYaDirectingNextTime);

            CarDynamicData carInfo = GetCurrentSelectedCarData();
            if (carInfo == null)
            {
                yield break;
            }

            if (carInfo.isHaveCar == false && carInfo.isGotyaEvent == true)
            {
                carInfo.userCarClassType--;
                if (carInfo.userCarClassType <= CRSystem.eCarClassType.R)
                {
                    carInfo.userCarClassType = carInfo.staticData.eStartClassType;
                }

                ViewPortCar.instance.RebuildCarModel(carInfo);
                SetClassMark(carInfo.userCarClassType);
                UpdateGaugeBarUITarget(carInfo, false);
            }
        }
    }

    /// <summary>
    /// 차량 구입/클레스업/개조 세일 UI
    /// </summary>
    public void _UpdateSaleMarkUI(CarDynamicData info)
    {
        // The mark is hidden first and shown again only for an owned car below the top class with
        // a class-up event, or for a premium shop car, other than a GotYa car, that has a sale
        // entry.
        m_SaleMarkController.SetVisible(false);

        // 내 차고에 있는 차량일때
        if (info.isHaveCar == true)
        {
            // 클래스 업 처리
            if (info.IsMaxClassType())
            {
                return;
            }

            _UpdateSaleMarkUI_ClassUp(info);
        }
        else
        {
            // 프리미엄 구매차량
            if (info.isPremium == false)
            {
                return;
            }

            // 갓야의 차량은 여기서 처리하지 않겠다
            if (info.isGotyaEvent == false)
            {
                _UpdateSaleMarkUI_CarDiscount(info);
            }
        } // end of 차량구매
    }

    /// <summary>
    /// Shows the class-up sale mark with the regular table price, the event price and the event
    /// percentage, when the event has data for the car's next class.
    /// </summary>
    public void _UpdateSaleMarkUI_ClassUp(CarDynamicData info)
    {
        EventCarClassUpDataBase eventCarClassUpData = EventDataBase.instance.carClassUpDataBase;

        if (eventCarClassUpData.isEventActive == false)
        {
            return;
        }
                
        CRSystem.eCarClassType calcUserNextClassType = info.GetUserNextLevelClassType();
        EventCarClassUpData data = eventCarClassUpData.GetData(calcUserNextClassType);
        if (data == null)
        {
            return; // 이벤트 데이터들에 강화 해당차종 값이 없삼
        }

        int costAmount = data.cost;
        int salePercentage = data.salePercentage;

        UpgradeCostDB upgradeCostDB = CarDataBase.instance.upgradeCostDB;
        int upgradeCost = upgradeCostDB.GetUpgradeCost(calcUserNextClassType, info.currentClassData.isCompletedUnlockMission);

        m_SaleMarkController.SetVisible(true);
        m_SaleMarkController.Set(MyCarHouseSaleMark.eEventState.event_ClassUp, upgradeCost, costAmount, salePercentage);
    }

    /// <summary>
    /// Shows the discount mark with the regular unlockTrophy price, the event trophy price and the
    /// event percentage for the car's index.
    /// </summary>
    public void _UpdateSaleMarkUI_CarDiscount(CarDynamicData info)
    {
        EventCarSaleDataBase eventCarSaleData = EventDataBase.instance.carSaleDataBase;

        if (eventCarSaleData.isEventActive == false)
        {
            return;
        }

        EventCarSaleData data = eventCarSaleData.GetData(info.index);
        if (data == null)
        {
            return; // 일반차량 - 현 차량에 해당하는 세일 이벤트가 없다.
        }

        m_SaleMarkController.SetVisible(true);
        
        m_SaleMarkController.Set(MyCarHouseSaleMark.eEventState.event_DiscountCar, info.unlockTrophy, data.trophyCost, data.salePercentage);
    }

    /// <summary>
    /// Shows the GotYa discount when the event price differs from the car's regular GotYa price.
    /// The percentage is rounded down: a regular price of 200 and an event price of 150 give 25,
    /// and 200 and 133 give 33.5, shown as 33.
    /// </summary>
    public void _UpdateSaleMarkUI_GotyaDiscount(CarDynamicData info)
    {
        EventCarGotyaSaleDataBase eventCarGotyaSaleData = EventDataBase.instance.carGotyaSaleDataBase;

        if (eventCarGotyaSaleData.isEventActive == false)
        {
            return;
        }

        if (info.gotyaCost == eventCarGotyaSaleData.trophyCost)
        {
            return;
        }
                
        m_SaleMarkController.SetVisible(true);

        float rate = 1.0f - (float)eventCarGotyaSaleData.trophyCost / (float)info.gotyaCost;
        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log(rate);
        }
        
        rate *= 100.0f;
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log(rate);
        }

        int intRate = Mathf.FloorToInt(rate);
        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log(intRate);
        }

        m_SaleMarkController.Set(MyCarHouseSaleMark.eEventState.event_GotyaDiscount, info.gotyaCost, eventCarGotyaSaleData.trophyCost, intRate);
    }


    /// <summary>
    /// The first four values are used as indexes into the gauge target arrays and the slider
    /// arrays.
    /// </summary>
    public enum eGaugeType
    {
        Accel,
        Speed,
        Oil,
        Weight,
        MaxCount,
    }

    /// <summary>
    /// Each stat's lower bound for the gauge. GenerateGaugeBarRateByAblity subtracts it before
    /// scaling.
    /// </summary>
    private static float ms_GuagebarMinAccel = 3.0f;
    private static float ms_GuagebarMinSpeed = 260.0f;
    private static float ms_GuagebarMinOil = 8.0f;
    private static float ms_GuagebarMinWeight = 1000.0f;

    /// <summary>
    /// Turns a stat into a fill ratio: (value − minimum) / range, where the ranges are 7, 180, 11
    /// and 2000 for accel, speed, oil and weight, with 0.1 as the lowest result. For example, accel
    /// 6.5 gives 3.5 / 7 = 0.5, speed 350 gives 90 / 180 = 0.5, and accel 2.0 would be negative and
    /// gives 0.1. MaxCount returns 0.
    /// </summary>
    public static float GenerateGaugeBarRateByAblity(eGaugeType gaugeType, float Ability)
    {
        float gaugeBarRate = 0.0f;

        switch (gaugeType)
        {
		case eGaugeType.Accel :
			Ability -= ms_GuagebarMinAccel;
			gaugeBarRate = Mathf.Max(Ability / 7.0f, 0.1f);
			break;

		case eGaugeType.Speed :
			Ability -= ms_GuagebarMinSpeed;
			gaugeBarRate = Mathf.Max(Ability / 180.0f, 0.1f);
			break;

		case eGaugeType.Oil :
			Ability -= ms_GuagebarMinOil;
			gaugeBarRate = Mathf.Max(Ability / 11.0f, 0.1f);
			break;
		
		case eGaugeType.Weight :
			Ability -= ms_GuagebarMinWeight;
			gaugeBarRate = Mathf.Max(Ability / 2000.0f, 0.1f);
			break;
        }
        
        return gaugeBarRate;
    }

    /// <summary>
    /// Sets the current-level gauge targets from the car's current abilities and weight. Update
    /// eases the sliders toward them. With force, the sliders jump to the targets at once, which
    /// the tuning form uses.
    /// </summary>
    private void UpdateGaugeBarUITarget(CarDynamicData info, bool force)
    {
        if (info == null)
        {
            return;
        }

        float accleAbility = info.GetCurrentLateAccelAbility();
        float maxspeedAbility = info.GetCurrentMaxSpeedAbility();
        float oilAbility = info.GetCurrentOilMileageAbility();
        float weightValue = info.carWeight;
        
        tuneGaugeBar[(int)eGaugeType.Accel] = GenerateGaugeBarRateByAblity(eGaugeType.Accel, accleAbility);
        tuneGaugeBar[(int)eGaugeType.Speed] = GenerateGaugeBarRateByAblity(eGaugeType.Speed, maxspeedAbility);
        tuneGaugeBar[(int)eGaugeType.Oil] = GenerateGaugeBarRateByAblity(eGaugeType.Oil, oilAbility);
        tuneGaugeBar[(int)eGaugeType.Weight] = GenerateGaugeBarRateByAblity(eGaugeType.Weight, weightValue);

        if (force)
        {
            for (int iter = 0; iter < slider.Length; iter++)
            {
                slider[iter].sliderValue = tuneGaugeBar[iter];
            }
        }        
    }

    /// <summary>
    /// Same as UpdateGaugeBarUITarget, but for the next-level abilities and the nextSlider bars.
    /// </summary>
    private void UpdateNextGaugeBarUITarget(CarDynamicData info, bool force)
    {
        if (info == null)
        {
            return;
        }

        float accleAbility = info.GetNextLateAccelAbility();
        float maxspeedAbility = info.GetNextMaxSpeedAbility();
        float oilAbility = info.GetNextOilMileageAbility();
        float weightValue = info.carWeight;

        nextGaugeBar[(int)eGaugeType.Accel] = GenerateGaugeBarRateByAblity(eGaugeType.Accel, accleAbility);
        nextGaugeBar[(int)eGaugeType.Speed] = GenerateGaugeBarRateByAblity(eGaugeType.Speed, maxspeedAbility);
        nextGaugeBar[(int)eGaugeType.Oil] = GenerateGaugeBarRateByAblity(eGaugeType.Oil, oilAbility);
        nextGaugeBar[(int)eGaugeType.Weight] = GenerateGaugeBarRateByAblity(eGaugeType.Weight, weightValue);

        if (force)
        {
            for (int iter = 0; iter < slider.Length; iter++)
            {
                nextSlider[iter].sliderValue = nextGaugeBar[iter];
            }
        }
    }

    /// <summary>
    /// Switches to the owned tab without forcing, so picking the tab that is already shown does
    /// nothing. The switch is refused while CRSystem.eej.eex is raised.
    /// </summary>
    private void OnHaveCarList()
    {
        if (CRSystem.eej.eex)
        {
            return;
        }

        PurchasedCarTabAnimation();

        LobbyTopBarContents.instance.pageName = Localization.instance.Get("Garage");
        CheckActiveBtn(eBtnState.HaveCar);
        StartCoroutine(ChagneCurrentTab(CarTabProcessManager.TabType.Tab_Have, false));
    }

    private void PurchasedCarTabAnimation()
    {
        for (int i = 0; i < m_PurchasedCarTabTweenAni.Length; i++)
        {
            m_PurchasedCarTabTweenAni[i].Reset();
            m_PurchasedCarTabTweenAni[i].Play(true);
        }
    }

    /// <summary>
    /// Switches to the shop tab unless blocked. When every car is owned or hidden from the store,
    /// it shows "AllCarSoldOut" and falls back to the owned tab.
    /// </summary>
    private void OnDontHaveCarList()
    {
        if (CRSystem.eej.eex)
        {
            return;
        }

        LobbyTopBarContents.instance.pageName = Localization.instance.Get("GoTo_CarShop");

        CarShopTabAnimation();

        if (CheckDontHaveCarNum() == false)
        {
            CheckActiveBtn(eBtnState.CarShop);
            StartCoroutine(ChagneCurrentTab(CarTabProcessManager.TabType.Tab_DontHave, false));
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Ok, gameObject, string.Empty, string.Empty, "AllCarSoldOut");
            OnHaveCarList();
        }
    }

    private void CarShopTabAnimation()
    {
        for (int i = 0; i < m_CarShopTabTweenAni.Length; i++)
        {
            m_CarShopTabTweenAni[i].Reset();
            m_CarShopTabTweenAni[i].Play(true);
        }
    }

    /// <summary>
    /// CarShop and HaveCar also index m_PageBtn and, through OnDeactive, m_TabSelectedCarData.
    /// MAXCOUNT is the number of page buttons.
    /// </summary>
    private enum eBtnState
    {
        CarShop = 0,
        HaveCar,
        MAXCOUNT,
    }

    /// <summary>
    /// Opens the tutorial for the tab that CheckActiveBtn last recorded.
    /// </summary>
    private void OnMyCarHouseTutorial()
    {
        if (m_BtnState == eBtnState.CarShop)
        {
            Tutorial_Page_MyCarHouse_CarShop.Create(m_TutorialResultHandle);
        }
        else if (m_BtnState == eBtnState.HaveCar)
        {
            Tutorial_Page_MyCarHouse_Purchased.Create(m_TutorialResultHandle);
        }
    }

    /// <summary>
    /// Records the tab in m_BtnState and shows only the button for the other tab. The shop button
    /// stays hidden when nothing is left to buy.
    /// </summary>
    private void CheckActiveBtn(eBtnState _btnState)
    {
        for (int i = 0; i < (int)eBtnState.MAXCOUNT; i++)
        {
            NGUITools.SetActive(m_PageBtn[i], false);
        }

        if (_btnState == eBtnState.CarShop)
        {
            m_BtnState = eBtnState.CarShop;
            NGUITools.SetActive(m_PageBtn[(int)eBtnState.HaveCar], true);
        }
        else if (_btnState ==eBtnState.HaveCar)
        {
            m_BtnState = eBtnState.HaveCar;
            NGUITools.SetActive(m_PageBtn[(int)eBtnState.CarShop], true);
        }

        if (CheckDontHaveCarNum() == true)
        {
            NGUITools.SetActive(m_PageBtn[(int)eBtnState.CarShop], false);
        }
    }

    /// <summary>
    /// Counts cars that are not owned and are visible in the store. It returns true when there are
    /// none, and in that case also hides m_ButtonDecoObj.
    /// </summary>
    private bool CheckDontHaveCarNum()
    {
        ArrayList tmpList = CarInfoManager.instance.carInfoArrayContainer;
        int tmpNum = 0;
        for (int i = 0; i < tmpList.Count; i++)
        {
            CarDynamicData tmpData = tmpList[i] as CarDynamicData;

            if (tmpData.isHaveCar == false && tmpData.isViewStore == true)
            {
                tmpNum++;
            }
        }

        if (tmpNum > 0)
        {
            return false;
        }
        else
        {
            NGUITools.SetActive(m_ButtonDecoObj, false);
            return true;
        }
    }

    /// <summary>
    /// Opens the event sale popup with the blocking flag raised. OnEventSalePopupResult lowers it.
    /// </summary>
    public void OnEventCarList()
    {
        CRSystem.eej.eex = true;
        EventSale.Create(m_EventSalePopupResultHandle);
    }

    private void OnEventSalePopupResult(PopupResult Result)
    {
        CRSystem.eej.eex = false;
    }

    /// <summary>
    /// 기어 slider 가 눌려지고 있는지 viewport 상 한번 체크 하기 위한 
    /// 함수
    /// </summary>

    private bool CheckPositionInSliderRect( float fx , float fy, float fz )
    {
        // Projects the two corner markers to screen space with the page's camera and accepts a
        // point strictly between them. Screen y grows upward, so the top-left marker has the
        // larger y.
        Transform leftTopTransform = m_SliderLT.transform;
        Transform rightBottomTransform = m_SliderRB.transform;

        Camera activeCamera = GOStatic.GetCamera(transform);

        Vector3 converLeftTop = activeCamera.WorldToScreenPoint(leftTopTransform.position);
        Vector3 converRightBottom = activeCamera.WorldToScreenPoint(rightBottomTransform.position);

        if(   (converLeftTop.x < fx && fx < converRightBottom.x)
           && (converRightBottom.y < fy && fy < converLeftTop.y )
        ) {
            return true;
        }

        return false;
    }

    #region missionInfo
    /// <summary>
    /// 특수 미션 요청
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator RequestSpecialMissionInfo()
    {
        // Fetches special missions unless in offline mode. Each returned entry becomes a
        // SpecialMission with zero maintain time and return value and is added to
        // AchievementManager. A failed request adds nothing.
        if (OfflineManager.instance.isOfflineMode)
        {
            yield break;
        }

        NetQuery.AchievementInfo missioninfo = new NetQuery.AchievementInfo();
        missioninfo.ࢪ();

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();

        Loading.Create("RequestSpecialMissionInfo");
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(missioninfo, dispatcherResult));
        Loading.ReleaseObject();

        if (dispatcherResult.isSuccess)
        {
            NetRecive.AchievementInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.AchievementInfo>();

            if (recivePacket.dqv > 0)
            {
                for (int i = 0; i < recivePacket.dqv; i++)
                {
                    SpecialMission missionData = new SpecialMission();
                    missionData.id = recivePacket.awy(i);
                    missionData.missionNo = recivePacket.ࡖ(i);
                    missionData.conditionVal = recivePacket.ࡁ(i);
                    missionData.maintainTime = 0;
                    missionData.returnVal = 0;

                    AchievementManager.AddSpecialMissionList(missionData);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 차 교환 팝업
    /// </summary>
    public void OnTradeCar()
    {
        // Opens the trade popup. OnTradeCarPopupResult receives its result.
        TradeCarPop.Create(m_TradeCarPopupResultHandle);
    }

    private void OnTradeCarPopupResult(PopupResult Result)
    {
        // Only an Ok result that carries a CarDynamicData rebuilds the owned list with that car
        // selected. Anything else is ignored.
        if ((int)Result.resultType == (int)PopupStd.eResultType.Ok)
        {
            CarDynamicData info = Result.resultParam as CarDynamicData;
            if (info == null)
            {
                return;
            }

             _RebuildCarListAndVisibleHaveCar( info );
        }
    }

    public void OnCloseTradeCarPopup()
    {
        SetActiveSelf(true);
    }

    /// <summary>
    /// Rebuilds the owned list and selects the car that was just acquired.
    /// </summary>
    public void OnCompleteBuyCar(CarDynamicData BuyCarData)
    {
        _RebuildCarListAndVisibleHaveCar( BuyCarData );
    }
    
    /// <summary>
    /// Rebuilds the owned list around the stored owned selection, or around the car named in
    /// CRSystem.eej.ࡅ when none is stored.
    /// </summary>
    public void OnUpdateCarDataList()
    {
        var CarData = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
        if( CarData == null )
        {
            _GenerateCurrentHaveCarData();
            CarData = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
        }

        OnUpdateCarDataList( CarData );
    }

    public void OnUpdateCarDataList(CarDynamicData SelectHaveCarData)
    {
        _RebuildCarListAndVisibleHaveCar( SelectHaveCarData );
    }

    /// <summary>
    /// Resets the tab processor, clears the shop selection so the shop tab starts from its first
    /// car next time, stores the owned selection and forces the owned tab open. The force is needed
    /// because the tab may already be Tab_Have while its list has changed.
    /// </summary>
    void _RebuildCarListAndVisibleHaveCar(CarDynamicData carData)
    {
        m_CarTabProcessor.Init();
        SetSelectedCarData(CarTabProcessManager.TabType.Tab_DontHave, null);
        SetSelectedCarData(CarTabProcessManager.TabType.Tab_Have, carData);
        StartCoroutine(ChagneCurrentTab(CarTabProcessManager.TabType.Tab_Have, true));
    }

    void SetActiveSelf(bool Flag)
    {
        NGUITools.SetActive(gameObject, Flag);
    }

    private void OnTrial()
    {
        // Opens the experience popup with this page and raises the blocking flag.
        CRSystem.eej.eex = true;

        ExperiencePopup.CreateExperiencePopup(gameObject.GetComponent<LobbyMyCarHouseMainPage>());
    }
    
    void OnStartGotYaEventCar()
    {
        CarDynamicData info = GetCurrentSelectedCarData();

        StartGotYaEventCar(info);
    }

    /// <summary>
    /// Starts a GotYa draw when the player has enough trophies for the car's gotyaCost, and keeps
    /// the car for the reply handler. A null car pauses the editor through Debug.Break and returns.
    /// </summary>
    public void StartGotYaEventCar(CarDynamicData carInfo)
    {
        if (carInfo == null)
        {
            if ( Glocalization.instance.spec.isDebugLog )
            {
                Debug.Log("MyCarHouseMain::StartGotYaEventCar CarInfo is null");
            }

            Debug.Break();
            return;
        }

        int trophyCost = _GetPremiumGotyaCarBuyTrophyCost(carInfo);

        if (PlayerDataBase.edj.edm >= trophyCost)
        {
            m_ServerSyncTempData.sendCarInfo = carInfo;
            StartCoroutine(RequestBuyCarGotya(carInfo.index, false));
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTrophy", string.Empty, "TrophyEmpty", new object[] { });
        }
    }
    
    /// <summary>
    /// Sends a first or retry draw for the car index. Only success is handled; on failure the
    /// loading overlay is released and nothing else happens.
    /// </summary>
    System.Collections.IEnumerator RequestBuyCarGotya(int carIndex, bool isRetry)
    {
        Loading.Create("RequestBuyCarGotya");
        
        NetQuery.BuyCarGotya query = new NetQuery.BuyCarGotya();
        query.ࡈ(carIndex, isRetry);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess)
        {
            NetRecive.BuyCarGotya packet = netResult.GetReciveData<NetRecive.BuyCarGotya>();
            GotYa_EventCarCompleteServer(packet);
        }
        Loading.ReleaseObject();
    }


    public void GotYa_EventCarCompleteServer(NetRecive.BuyCarGotya gotYaCar)
    {
        if (gotYaCar == null)
        {
            if ( Glocalization.instance.spec.isDebugLog )
            {
                Debug.Log("GotYa_EventCarCompleteServer Failed");
            }

            return;
        }

        // The amount spent is the trophies before the reply minus the reply's new total. For
        // example, 500 before and 300 after logs 200.
        long usedAmount = PlayerDataBase.edj.edm - gotYaCar.ࡂ;
        SetUserTrophy(gotYaCar.ࡂ);
        CarInfoManager.UpdateServerData(gotYaCar, m_ServerSyncTempData.sendCarInfo);
        
        GotYaResult result = _GetGatYaResultPopup();
        result.UpdateCarInfoUI(gotYaCar, m_ServerSyncTempData.sendCarInfo);

		Generic_HTTP_Log.CarChanceBuy( m_ServerSyncTempData.sendCarInfo.index, m_ServerSyncTempData.sendCarInfo.userCarClassType.ToString(), usedAmount, PlayerDataBase.edj.edm );
    }

    /// <summary>
    /// A car whose class is already S gets the SVC_5008 message instead of a retry. Otherwise a
    /// retry is sent when trophies cover gotyaRetryCost, and the trophy shop is offered when they
    /// do not.
    /// </summary>
    public void OnRetryGotYaResult()
    {
        CarDynamicData info = m_ServerSyncTempData.sendCarInfo;
        if (info.userCarClassType == CRSystem.eCarClassType.S)
        {
            PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "SVC_5008", null);
            return;
        }

        int trophyCost = _GetPremiumGotyaCarBuyRetryTrophyCost(info);
        if (trophyCost <= PlayerDataBase.edj.edm)
        {
            StartCoroutine(RequestBuyCarGotya(info.index, true));
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "GotYaEventBuyTrophy", string.Empty, "TrophyEmpty", new object[] { });
        }
    }

    public void OnCloseGotYaResult()
    {   // 차량 구입 완료 처리
        // Clears the result popup reference and the blocking flag, rebuilds the owned list on the
        // drawn car and then releases the stored car.
        m_GotYaObject = null;
        CRSystem.eej.eex = false;
        OnCompleteBuyCar(m_ServerSyncTempData.sendCarInfo);
        m_ServerSyncTempData.sendCarInfo = null;

    }

    /// <summary>
    /// The result popup is instantiated once and reused for retries. It is parented under the
    /// "Popup" tag when that object exists, and is pointed back at this page each time it is
    /// fetched.
    /// </summary>
    private GotYaResult _GetGatYaResultPopup()
    {
        if (m_GotYaObject == null)
        {
            m_GotYaObject = (GameObject)Instantiate( Resources.Load("UI/Prefabs/GotYaResult") );
            GameObject parent = GameObject.FindGameObjectWithTag( "Popup" );
            if (parent != null)
            {
                m_GotYaObject.transform.parent = parent.transform;
                m_GotYaObject.transform.localPosition = new Vector3( 0 , 0 , -10.0f );
                m_GotYaObject.transform.localRotation = Quaternion.identity;
                m_GotYaObject.transform.localScale = Vector3.one;
            }
        }

        var gotyaResult = m_GotYaObject.GetComponent<GotYaResult>();
        gotyaResult.myCarHouseMain = this;

        return gotyaResult;
    }

    void GotYaEventBuyTrophy()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        // The trophy shop opens only while a GotYa result popup exists, 200 units nearer the
        // camera in z than that popup.
        if (m_GotYaObject == null)
        {
            return;
        }

        GotYaResult gotyaResult = _GetGatYaResultPopup();
        Vector3 newVec = gotyaResult.transform.position;
        newVec.z -= 200.0f;

        ShopTrophy.Create(newVec);
    }

    private int _GetPremiumGotyaCarBuyTrophyCost(CarDynamicData info)
    {
        int trophyCost = info.gotyaCost;
        return trophyCost;
    }

    private int _GetPremiumGotyaCarBuyRetryTrophyCost(CarDynamicData info)
    {
        int trophyCost = info.gotyaRetryCost;
        return trophyCost;
    }


    /// <summary>
    /// Fills the tuning form. Levels are shown one-based. Each stat at its maximum disables its
    /// button and shows its TuneMax marker; otherwise the button shows the next tuning price. Then
    /// the current and next values are written and both gauge sets jump to their targets.
    /// </summary>
    private void UpdateUpgradeFormUI(CarDynamicData info)
    {
        UILabel label = local.GetLabel("AccelTitle_Label");
        string levelMsg = Localization.instance.Get("ValueLevel");
        label.text = string.Format(levelMsg, info.accelLevel + 1);

        UILabel label2 = local.GetLabel("MaxSpeedTitle_Label");
        string levelMsg2 = Localization.instance.Get("ValueLevel");
        label2.text = string.Format(levelMsg2, info.speedLevel + 1);

        UILabel label3 = local.GetLabel("OilTitle_Label");
        string levelMsg3 = Localization.instance.Get("ValueLevel");
        label3.text = string.Format(levelMsg3, info.oilLevel + 1);

        TurningCostDB turningDB = CarDataBase.instance.turningCostDB;

        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log("AccelLevel : " + info.accelLevel);
        }
        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log("SpeedLevel : " + info.speedLevel);
        }
        if ( Glocalization.instance.spec.isDebugLog )
        {
            Debug.Log("OilLevel : " + info.oilLevel);
        }

        if (info.IsAccelMaxTuneup())
        {
            tuneAccelButton.isEnabled = false;
            tuneMax[0].Visible(true);
        }
        else
        {
            tuneAccelButton.isEnabled = true;
            int moneyCost = turningDB.GetTurningCost(info.userCarClassType, CRSystem.eTurningType.Accel, info.accelLevel);

            local.SetLabel("AccelTuneCost_Label", "" + moneyCost);
            tuneMax[0].Visible(false);
        }

        if (info.IsSpeedMaxTuneup())
        {
            tuneSpeedButton.isEnabled = false;
            tuneMax[1].Visible(true);
        }
        else
        {
            tuneSpeedButton.isEnabled = true;
            int moneyCost = turningDB.GetTurningCost(info.userCarClassType, CRSystem.eTurningType.Speed, info.speedLevel);
            local.SetLabel("SpeedTuneCost_Label", "" + moneyCost);
            tuneMax[1].Visible(false);
        }

        if (info.IsOilMaxTuneup())
        {
            tuneOilButton.isEnabled = false;
            tuneMax[2].Visible(true);
        }
        else
        {
            tuneOilButton.isEnabled = true;
            int moneyCost = turningDB.GetTurningCost(info.userCarClassType, CRSystem.eTurningType.Oil, info.oilLevel);
            local.SetLabel("OilTuneCost_Label", "" + moneyCost);
            tuneMax[2].Visible(false);
        }

        float accleAbility = info.GetCurrentLateAccelAbility();
        float maxspeedAbility = info.GetCurrentMaxSpeedAbility();
        float oilAbility = info.GetCurrentOilMileageAbility();

        float nextAccelAbility = info.GetNextLateAccelAbility();
        float nextMaxSpeedAbility = info.GetNextMaxSpeedAbility();
        float nextOilAbility = info.GetNextOilMileageAbility();

        // Accel and oil are shown with one decimal, so 4.25 becomes "4.3". Max speed uses plain
        // ToString.
        string accelText = string.Format("{0:F1}", accleAbility);
        string oilText = string.Format("{0:F1}", oilAbility);

        string nextAccelText = string.Format("{0:F1}", nextAccelAbility);
        string nextOilText = string.Format("{0:F1}", nextOilAbility);

        local.SetLabel("AccelCurValue_Label", accelText);
        local.SetLabel("AccelNextValue_Label", nextAccelText);
        
        local.SetLabel("MaxSpeedCurValue_Label", maxspeedAbility.ToString());
        local.SetLabel("MaxSpeedNextValue_Label", nextMaxSpeedAbility.ToString());

        local.SetLabel("OilCurValue_Label", oilText);
        local.SetLabel("OilNextValue_Label", nextOilText);
        
        UpdateGaugeBarUITarget(info, true);
        UpdateNextGaugeBarUITarget(info, true);
    }


    /// <summary>
    /// Enables or disables the page's action buttons and locks the main menu's tab change while
    /// they are disabled. Only buttons that are currently active change state; hidden buttons keep
    /// their isEnabled value for when they are shown again.
    /// </summary>
    private void EnableControlButtons(bool flag)
    {
        // 차고에서 차를 바꾸려는 중이면 탭을 바꾸지 못하게 막아준다.
        m_MainMenu.SetLockTabChange(!flag);

        if (NGUITools.GetActive(upgradeButton.gameObject))
        {
            upgradeButton.isEnabled = flag;
        }

        if (NGUITools.GetActive(buyButton.gameObject))
        {
            buyButton.isEnabled = flag;
        }

        if (NGUITools.GetActive(m_GotYaButton.gameObject))
        {
            m_GotYaButton.isEnabled = flag;
        }

        if (NGUITools.GetActive(gameStartButton.gameObject))
        {
            gameStartButton.isEnabled = flag;
        }
        
        if (NGUITools.GetActive(tuneAccelButton.gameObject))
        {
            tuneAccelButton.isEnabled = flag;
        }

        if (NGUITools.GetActive(tuneSpeedButton.gameObject))
        {
            tuneSpeedButton.isEnabled = flag;
        }

        if (NGUITools.GetActive(tuneOilButton.gameObject))
        {
            tuneOilButton.isEnabled = flag;
        }

        if (NGUITools.GetActive(inviteButton.gameObject))
        {
            inviteButton.isEnabled = flag;
        }

        if (NGUITools.GetActive(trialStartButton.gameObject))
        {
            trialStartButton.isEnabled = flag;
        }
    }

    private void TouchHelpMentVisible(bool bVisible)
    {
        int getCount = PlayerPrefs.GetInt("TouchHelpCount", 0);
        if (bVisible == true)
        {
            if (getCount < 4)
            {
                PlayerPrefs.SetInt("TouchHelpCount", PlayerPrefs.GetInt("TouchHelpCount", 0) + 1);
                m_LeftTouchMent.gameObject.SetActive(true);
            }
            else
            {
                m_LeftTouchMent.gameObject.SetActive(false);
            }
        }
        else
        {
            m_LeftTouchMent.gameObject.SetActive(false);
        }
    }

    
    void OnRightArrow()
    {
        // Both arrows run their coroutines with bTouch set to false. Swipes in Update also come
        // through these two methods.
        StartCoroutine(RightArrowDo(false));
    }

    void OnLeftArrow()
    {
        StartCoroutine(LeftArrowDo(false));
    }
    
    /// <summary>
    /// Moves to the previous car. The scrolling lock is taken before the first yield, so a second
    /// tap or swipe during the asset load is refused. After the current car moves out, the page
    /// index steps back and wraps to the last car when the viewport reports a wrap.
    /// </summary>
    System.Collections.IEnumerator LeftArrowDo(bool bTouch)
    {
        if (CheckPossibleCarMove())
        {
            UpdateCarScrollingDependencyUI(true);
            CarDynamicData CurrentCar = GetCurrentSelectedCarData();

            bool isReset = false;
            string carname = ViewPortCar.instance.GetPrevCarName( CurrentCar.carName, out isReset );
            yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carname.ToString()));
            ViewPortCar.instance.MoveOutRightCar(CurrentCar.carName, gameObject);
            if (isReset)
            {
                curPageCarIndex = curPageCarMaxcount;
            }
            else
            {
                --curPageCarIndex;
            }
            // The class cycling stops while cars move. UpdateCarinfoUI restarts it when the next
            // car is a GotYa car.
            StopCoroutine("UpdateGotYaCarClassChangeDisplay");
        }
    }

    /// <summary>
    /// Moves to the next car in the same way as LeftArrowDo, but the wrap sets the page index to 1.
    /// </summary>
    System.Collections.IEnumerator RightArrowDo(bool bTouch)
    {
        if (CheckPossibleCarMove())
        {
            UpdateCarScrollingDependencyUI(true);

            CarDynamicData CurrentCar = GetCurrentSelectedCarData();

            bool isReset = false;
            string carname = ViewPortCar.instance.GetNextCarName( CurrentCar.carName, out isReset );
            yield return StartCoroutine( AssetBundleManager.instance.GetLoadResource( carname.ToString() ) );
            ViewPortCar.instance.MoveOutLeftCar( CurrentCar.carName, gameObject );
            if (isReset)
            {
                curPageCarIndex = 1;
            }
            else
            {
                ++curPageCarIndex;
            }
            StopCoroutine("UpdateGotYaCarClassChangeDisplay");
        }
    }

    /// <summary>
    /// Car moves are refused while CRSystem.eej.eex is raised or while the tab holds fewer than two
    /// cars.
    /// </summary>
    private bool CheckPossibleCarMove()
    {
        if (CRSystem.eej.eex || CRSystem.eej.eex)
        {
            return false;
        }

        if (isPossibleCarScrolling == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starting a move raises CRSystem.eej.eex, disables the tab and action buttons and hides the
    /// guide. Finishing a move lowers the flag and enables the buttons again.
    /// </summary>
    private void UpdateCarScrollingDependencyUI(bool Scrolling)
    {
        if (Scrolling == false)
        {
            CRSystem.eej.eex = false;
            SetEnableTabButtonUI(true);
            EnableControlButtons(true);

        }
        else
        {
            CRSystem.eej.eex = true;
            SetEnableTabButtonUI(false);
            EnableControlButtons(false);
            classUpGuide.Visible(false);
        }
    }

    public void BuyGold()
    {
		// The gold shop is not opened in offline mode. Otherwise it reports to the handle built in
		// Start.
		if( OfflineManager.instance.isOfflineMode )
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}

        GoldMain.Create(m_GoldPopResultHandle);
    }

    //트로피 버튼 누를때
    public void BuyTrophy()
    {
        // Closes the gold shop before opening the trophy shop for the current account.
        GoldMain.ReleaseObject();
        ShopTrophy.Create(HTTP.instance.accountSeq);
    }

	private PopupStd.ResultHandle  m_GoldPopResultHandle;
	private bool				   m_IsUpgradePop;
}
