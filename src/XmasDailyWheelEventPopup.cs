/*
 * Runs a daily prize wheel popup. Create replaces any open instance with one built from the prefab
 * and requests the wheel contents. The reply fills the eight slices and sock counts, then Init
 * resets spin state and shows the Stop and Exit buttons. Update turns the wheel one slice step at
 * a time until the step count runs out; pressing Stop spends socks and asks the server for a
 * result. SetSelectWheel then adds enough steps to land on the returned slice. When the steps end,
 * the result animation starts and CRSystem's isRouletteBusy flag, which blocks overlapping select
 * requests, is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[AddComponentMenu ("NGUI/UI/XmasDailyWheelEventPopup")]
public class XmasDailyWheelEventPopup : PopupBase
{
    //-----------------------------------------------
    //Enum
    //-----------------------------------------------
    // リザルト演出の子オブジェクトリスト
    enum eResultObjs
    {
        BackSprite = 0,
        GiftSprite,
        
        Labels_1,
        Labels_2,

        MAXCOUNT,
    }

    // 宝物の種類リスト
    enum eGiftType
    {
        /// <summary>
        /// Numbering starts at 1, matching the numeric presentType codes that GetItemSprite parses;
        /// Item is 4, the code sent to the shop item sprites.
        /// </summary>
        Tire = 1,
        Trophy,
        Gold,
        Item,
    }

    // サウンドのリスト
    enum eSound
    {
        ItemGet = 0,
        ItemSelect,
        Stop,

        MAXCOUNT,
    }

    // ホイールの単位リスト
    private enum eUnit
    {
        /// <summary>
        /// One value per wheel slice. MoveNextUnit advances through them and wraps back to Unit_1
        /// after Unit_8.
        /// </summary>
        Unit_1 = 0,
        Unit_2,
        Unit_3,
        Unit_4,
        Unit_5,
        Unit_6,
        Unit_7,
        Unit_8,

        MAXCOUNT,
    }

    // 最後の演出関係リスト
    enum eLastAni
    {
        Ani_1 = 0,
        Ani_2,
        Ani_3,
        Ani_4,
        Ani_5,

        MAXCOUNT,
    }

    // ボタンのリスト
    enum eButtons
    {
        /// <summary>
        /// Order matches the m_Buttons array and the four flags of SetButtonActive.
        /// </summary>
        Stop_Active = 0,
        Stop_Deactive,
        OK,
        Exit,

        MAXCOUNT,
    }

    // ホイールの情報リスト
    enum eWheelInfo
    {
        ConsumeSocks = 0,
        CurSocksNum,
        EventPeriod,

        MAXCOUNT,
    }

    enum eWheelResultNotice
    {
        GiftNotice = 0,
        EventEndNotice,

        MAXCOUNT,
    }
    
    //-----------------------------------------------
    //Property
    //-----------------------------------------------
    [SerializeField]
    public AnimationCurve           m_Ani;
    [SerializeField]
    public AnimationCurve           m_LastAni_1, m_LastAni_2, m_LastAni_3, m_LastAni_4, m_LastAni_5;
    /// <summary>
    /// Built by SetLastAniArray from the five curves above. GetLastAniRotation picks one of them
    /// with m_RandIndex for the final slice step.
    /// </summary>
    public AnimationCurve[]           m_LastAni;
    [SerializeField]
    public GameObject               m_WheelPanel;
    /// <summary>
    /// Wheel rotation captured at the start of the current slice step. Each step's angle is applied
    /// on top of it, so the steps add up.
    /// </summary>
    [SerializeField]
    private Quaternion              m_PrevRotateValue;
    [SerializeField]
    private eUnit                   m_CurUnit;
    [SerializeField]
    private int                     m_UnitCount;
    /// <summary>
    /// Remaining length of the current slice step, counting down from 1 to 0. At 0, MoveNextUnit
    /// starts the next step.
    /// </summary>
    [SerializeField]
    private float                   m_TargetRotateDuraton;
    /// <summary>
    /// Slice steps still to take. It only decreases once Stop has been accepted, so until then the
    /// wheel keeps turning.
    /// </summary>
    [SerializeField]
    private float                   m_TargetRotateAmount;
    [SerializeField]
    private float                   m_TargetRotateCount;
    [SerializeField]
    private float                   m_TargetRotateDuration_max;
    [SerializeField]
    private float                   m_RotateSnap;         //各スライス当たり回転角度
    [SerializeField]
    private bool                    m_isRotateEnd;
    [SerializeField]
    private bool                    m_IsStop;
    [SerializeField]
    private int                     m_RandIndex;
    [SerializeField]
    public AudioSource[]            m_WheelSound;
    [SerializeField]
    public UISprite[]               m_WheelGiftSprite;
    [SerializeField]
    public UILabel[]                m_WheelGiftLabel;
    [SerializeField]
    public UISprite                 m_ResultGiftSprite;
    [SerializeField]
    public UISprite[]               m_MoneyGiftSprite;
    [SerializeField]
    public UISprite[]               m_ShopItemGiftSprite;
    [SerializeField]
    public UISprite                 m_SelectGiftSprite;
    [SerializeField]
    public UILabel                  m_SelectGiftCountLabel;
    [SerializeField]
    public TweenScale[]             m_GiftResultObject;
    [SerializeField]
    private int                     m_ResultAniIndex;
    [SerializeField]
    public ParticleSystem           m_StopWheelRotateAni;
    [SerializeField]
    public ParticleSystem           m_WheelGiftResultAni;
    [SerializeField]
    public Animation                m_PointBarAni;
    [SerializeField]
    public GameObject[]             m_WheelResultNoticeObjs;
    [SerializeField]
    public bool                     m_IsFreeWheel;
    [SerializeField]
    public UILabel[]                m_WheelInfoData;
    [SerializeField]
    public GameObject               m_SnowFxObj;
    /// <summary>
    /// Local sock balance from the info packet. OnStopBtn lowers it before the select request is
    /// sent.
    /// </summary>
    private int                     m_CurSocksValue;
    private int                     m_UseSocksValue;
    [SerializeField]
    public GameObject[]				m_Buttons;

    /// <summary>
    /// Base rate of a slice step: at full speed a step of length 1 lasts 1 / 10 = 0.1 seconds.
    /// </summary>
    private readonly float			m_BaseVelocity = 10f;

	//-----------------------------------------------
    //Pacekt
    //-----------------------------------------------
    private static Dictionary<string, int> diy ;

    //-----------------------------------------------
    //Functions
    //-----------------------------------------------
    //インスタンスを取れるようにしておく
    public static XmasDailyWheelEventPopup ms_Instance = null;

    //createstatic関数を作る
    public static XmasDailyWheelEventPopup Create( PopupStd.ResultHandle resultHandle )
    {
        //既に確認窓が開いていたら一旦閉じる
        ReleaseObject();

        // The instance is replaced in the next lines by the component on the prefab that
        // SetPopupWithPosition instantiates. The result handle and the info request therefore go
        // to that component.
        XmasDailyWheelEventPopup.ms_Instance = new XmasDailyWheelEventPopup();
        GameObject go = XmasDailyWheelEventPopup.ms_Instance.SetPopupWithPosition( "UI/Prefabs/XmasDailyWheelEventPopup", new Vector3( 0f, 0f, -50f ) );
        XmasDailyWheelEventPopup.ms_Instance = go.GetComponent<XmasDailyWheelEventPopup>();

        //値を保存しておく
        XmasDailyWheelEventPopup.ms_Instance.m_ResultHandle = resultHandle;

        //パケット送る
        ms_Instance.InitPacket();

        //インスタンスを返す
        return XmasDailyWheelEventPopup.ms_Instance;
    }

    //=========================================
    //初期化
    //=========================================
    //パケット
    private void InitPacket()
    {
        StartCoroutine(RouletteInfoPacket());
    }
	
    //パケット後の下準備
	private void Init()
    {
        InitVar();
        InitWheel();
    }
    
    //変数宣言
    private void InitVar()
    {
        m_TargetRotateCount = 1f;
        m_TargetRotateDuration_max = 1f;

        m_UnitCount = 8;
        // Starts at 8 × 1 = 8 steps, one whole turn. SetSelectWheel relies on this to land on the
        // right slice.
        m_TargetRotateAmount = m_UnitCount * m_TargetRotateCount;
        // 360 / 8 = 45 degrees per slice.
        m_RotateSnap = 360 / m_UnitCount;
        m_TargetRotateDuraton = 1f;
        m_PrevRotateValue = m_WheelPanel.transform.localRotation;
        m_RandIndex = CustomRandom.Range(0, 5); 

        m_IsStop = false;
        m_isRotateEnd = false;

        m_ResultAniIndex = 0;
    }
    //初期化
    private void InitAnimations()
    {
        // Hides and rewinds the four result objects so ResultObjectAni can reveal them again from
        // the first one.
        for( int i = 0; i< 4; i++)
        {
            NGUITools.SetActive(m_GiftResultObject[i].gameObject, false);
            m_GiftResultObject[i].Reset();
        }

        //雪エフェクト
        NGUITools.SetActive(m_SnowFxObj, true);

        //配列設定
        SetLastAniArray();
    }
    private void SetButtonActive(bool _StopActive, bool _StopDeactive, bool _Ok, bool _Exit)
    {
        NGUITools.SetActive(m_Buttons[0], _StopActive);
        NGUITools.SetActive(m_Buttons[1], _StopDeactive);
        NGUITools.SetActive(m_Buttons[2], _Ok);
        NGUITools.SetActive(m_Buttons[3], _Exit);
    }
    //全部のボタンを非表示にする
    private void AllButtonsActivefalse()
    {
        for (int i = 0; i < m_Buttons.Length; i++)
        {
            NGUITools.SetActive(m_Buttons[i], false); 
        }
    }

    //ルーレットの初回流れ
    private void InitWheel()
    {
        //リザルトオブジェクトの初期化
        InitAnimations();

        //ボタンの初期化
        InitButtons();
    }
    //ボタンの初期化
    private void InitButtons()
    {
        AllButtonsActivefalse();
        SetButtonActive(true, false, false, true);
    }

    //サーバーの選択結果を反映
    private void SetSelectWheel(NetRecive.XmasRouletteSelect _Packet)
    {
        //サウンド再生
        m_WheelSound[(int)eSound.Stop].Play();

        //選んだプレゼントのスプライトネーム変更
        UISprite uisprite = GetItemSprite(_Packet.presentType, _Packet.itemNo);
        // The selected prize is shown at 1.5 times its wheel template's scale; for example, (40,
        // 40, 1) becomes (60, 60, 1.5).
        Vector3 _Scale = uisprite.transform.localScale;

        //選んだプレゼントの表示
        m_SelectGiftSprite.spriteName = uisprite.spriteName;
        m_SelectGiftSprite.transform.localScale = new Vector3( _Scale.x * 1.5f, _Scale.y * 1.5f, _Scale.z * 1.5f);
        m_SelectGiftCountLabel.text = _Packet.itemCount.ToString();
            
        //ストップアニメイトの再生
        m_IsStop = true;
        // Stopping also lets MoveNextUnit count steps down. The steps added next finish the
        // current turn and then go sliceNo − 1 slices further. Example: amount 8, m_CurUnit Unit_3
        // (2) and sliceNo 5 give 8 + 6 + 4 = 18 steps, and (2 + 18) mod 8 = 4 ends on Unit_5.
        m_StopWheelRotateAni.Play(true);
            
        //最終で止まるsliceを決める
        m_TargetRotateAmount = m_TargetRotateAmount + (m_UnitCount - (int)m_CurUnit) + (_Packet.sliceNo - 1);

        //ログ送信
        Generic_HTTP_Log.DailyWheel( _Packet.wheelId, _Packet.presentType, _Packet.itemCount, _Packet.itemNo ) ;
    }   

    private void SetLastAniArray()
    {
        m_LastAni = new AnimationCurve[(int)eLastAni.MAXCOUNT];
        m_LastAni[(int)eLastAni.Ani_1] = m_LastAni_1;
        m_LastAni[(int)eLastAni.Ani_2] = m_LastAni_2;
        m_LastAni[(int)eLastAni.Ani_3] = m_LastAni_3;
        m_LastAni[(int)eLastAni.Ani_4] = m_LastAni_4;
        m_LastAni[(int)eLastAni.Ani_5] = m_LastAni_5;
    }

	//=========================================
	//ボタン
	//=========================================

    //リスタートボタン
    private void OnRestartBtn()
    {
        // Init resets the spin without a new info packet, so the locally lowered sock count
        // carries over.
        Init();
    }

    //最後のOKボタン
    private void OnOkBtn()
    {
        //Wheel結果演出を止める。
        m_WheelGiftResultAni.Stop();

        //初期化
        Init();
    }
    //Stopボタン
    private void OnStopBtn()
    {
        // Checks offline mode first, then that the local balance covers one spin. If either check
        // fails, a popup is shown and nothing is sent.
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        if (!CheckSocksValue())
        {
            //Socks不足
            PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "SocksEmptyDesc");
            
            return;
        }
        //Socksの値減らす
        m_CurSocksValue-= m_UseSocksValue;
        m_WheelInfoData[(int)eWheelInfo.CurSocksNum].text = m_CurSocksValue.ToString();
        
        //通信中なら抜ける
        if (CRSystem.instance.isRouletteBusy) {
            return;
        }

        // Cleared in CheckEndKeyFrame once the spin has ended, or in RouletteSelectPacket when the
        // request fails.
        CRSystem.instance.isRouletteBusy = true;

        //ボタンのスワップ
        SetButtonActive(false, true, false, false);

        //slice止まるパケット発送
        StartCoroutine(RouletteSelectPacket());
    }

    private bool CheckSocksValue()
    {
        if (m_CurSocksValue < m_UseSocksValue)
            return false;
        else
            return true;
    }
    

    private void Update()
    {
        // While steps remain, the wheel either advances the current step or moves to the next
        // slice. With no steps left, the result runs only after Stop has been accepted.
        if (m_TargetRotateAmount > 0f)      //目標値に以上ならば
        {
            if (m_TargetRotateDuraton > 0f) //定思量未達なら繰り返す
            {
                SetWheelRotate();
            }
            else
            {
                MoveNextUnit();
            }
            
        }
        else
        {
            if(m_IsStop)
            {
                CheckEndKeyFrame();
            }
        }
    }

    private void SetWheelRotate()
    {
        // Speed scales with the steps left, clamped between 0.1 and 1. With 10 or more steps left
        // a step takes 0.1 s, with 5 left about 0.2 s, and with 1 left about 1 s, so the wheel
        // slows before landing.
        m_TargetRotateDuraton -= (Time.deltaTime * m_BaseVelocity) * Mathf.Clamp(m_TargetRotateAmount * 0.1f, 0.1f, 1f);
        m_TargetRotateDuraton = Mathf.Clamp(m_TargetRotateDuraton, 0f, m_TargetRotateDuration_max);
        // On the final step (amount exactly 1), one of the last curves replaces m_Ani. The amount
        // only ever holds whole numbers, so this float comparison can match.
        float _value = 0f;

        //指定した回転数値に入ったら
        if (m_TargetRotateAmount == 1f)
        {
            //特別回転
            _value = GetLastAniRotation();
        }
        else
        {
            _value = m_Ani.Evaluate(Mathf.Clamp(1f - (m_TargetRotateDuraton / m_TargetRotateDuration_max), 0f, 1f));    
        }
        // The curve output is scaled to one slice's 45 degrees and applied as a negative z
        // rotation on top of m_PrevRotateValue. A curve ending at 1 therefore turns exactly one
        // slice per step.
        _value = m_RotateSnap * _value;
        m_WheelPanel.transform.localRotation = (m_PrevRotateValue * Quaternion.Euler(new Vector3(0, 0, -_value)));
    }

    private void CheckEndKeyFrame()
    {
        // Guards so the sound, result reveal and busy reset happen once per spin, even though
        // Update keeps calling this.
        if (!m_isRotateEnd) {
            m_isRotateEnd = true;
                
            m_WheelSound[(int)eSound.ItemGet].Play();
            ResultObjectAni();

            CRSystem.instance.isRouletteBusy = false;
        }
    }

    private void ResultObjectAni()
    {
        // Each call reveals the next of the four result objects. A call made after all four have
        // been revealed plays the gift particles and shows OK and Exit.
        if (m_ResultAniIndex == (int)eResultObjs.MAXCOUNT)
        {
            m_WheelGiftResultAni.Play(true);
                
            SetButtonActive(false, false, true, true);
            
            return;
        }

        NGUITools.SetActive(m_GiftResultObject[m_ResultAniIndex].gameObject, true);
        m_GiftResultObject[m_ResultAniIndex].Play(true);
            
        m_ResultAniIndex++;
    }

    private void SetResultNoticeVisible(bool _isGift)
    {
        NGUITools.SetActive(m_WheelResultNoticeObjs[(int)eWheelResultNotice.GiftNotice], _isGift);
    }

    private float GetLastAniRotation()
    {
        float _value = 0f;
        // Uses the same step progress as m_Ani, 1 minus the remaining duration over its maximum,
        // clamped to 0..1.
        _value = m_LastAni[m_RandIndex].Evaluate(Mathf.Clamp(1f - (m_TargetRotateDuraton / m_TargetRotateDuration_max), 0f, 1f));

        return _value; 
    }

    private void MoveNextUnit()
    {
        m_PointBarAni.Stop();

        //移動
        m_WheelSound[(int)eSound.ItemSelect].Play();
        // Unit_8 + 1 gives MAXCOUNT, which wraps back to Unit_1.
        m_CurUnit = (eUnit)m_CurUnit + 1;
        if (m_CurUnit == eUnit.MAXCOUNT) //Unit全数が終わったら、再度単位ゼロからなる
        {
            m_CurUnit = eUnit.Unit_1;
        }

        m_TargetRotateDuraton = 1f;
        m_TargetRotateDuration_max = 1f;
        // Capturing the current rotation lets the next step's angle build on where this one ended.
        m_PrevRotateValue = m_WheelPanel.transform.localRotation;

        //停止中ならば
        if(m_IsStop)
        {
            // Before Stop the count stays at 8, so the wheel turns indefinitely.
            --m_TargetRotateAmount;
        }
        
        m_PointBarAni.Play();
    }

    //確認窓のexit命令
    private void OnExit()
    {
        //---結果送る    
        SendResult( PopupResult.eResultType.Done, null );
        
        //消去    
        ReleaseObject();
    }

    //解放
    public static void ReleaseObject()
    {
        // Does nothing when no popup is open, so Create can call it unconditionally.
        if ( XmasDailyWheelEventPopup.ms_Instance == null ) {
            return;
        }

        XmasDailyWheelEventPopup.ms_Instance.DestroyObj( XmasDailyWheelEventPopup.ms_Instance.gameObject );
        XmasDailyWheelEventPopup.ms_Instance = null;
    }

    //--------------------------------------ネットワーク

    private void SetWheelItems(NetRecive.XmasRouletteInfo _Packet)
    {
		UISprite sprite = null;
        // Fills all eight slices, so the packet, m_WheelGiftLabel and m_WheelGiftSprite each need
        // at least eight entries.
        for (int i = 0; i < (int)eUnit.MAXCOUNT; i++)
        {
            m_WheelGiftLabel[i].text = _Packet.GetItemCount(i).ToString();
			
            //スプライトを獲得
			sprite = GetItemSprite(_Packet.GetPresentType(i), _Packet.GetItemNo(i));

			//現在与えられたオブジェクトスプライトネーム等など代入
			m_WheelGiftSprite[i].spriteName = sprite.spriteName;
			m_WheelGiftSprite[i].transform.localScale = sprite.transform.localScale;
        }

        //抽選消費の数
        m_WheelInfoData[(int)eWheelInfo.ConsumeSocks].text = _Packet.consumeSocks.ToString();
        //現在のSocks数
        m_WheelInfoData[(int)eWheelInfo.CurSocksNum].text = _Packet.curSocks.ToString();
        // These two values drive CheckSocksValue; a spin is allowed only while the current count
        // is at least the cost.
        m_CurSocksValue = _Packet.curSocks;  //現Socksのソース変数
        m_UseSocksValue = _Packet.consumeSocks;  //消費Socksのソース変数

        StringBuilder sb = new StringBuilder();
        sb.Append(_Packet.startDate.ToString());
        sb.Append(" ~ ");
        sb.Append(_Packet.endDate.ToString());

        //初期化
        Init();
    }

    private UISprite GetItemSprite(string presentType, int itemNo)
    {
        UISprite retSprite = null;

        // "004" takes shop item sprites by itemNo. Any other code is parsed as a number and used
        // 1-based, so "002" selects m_MoneyGiftSprite[1].
        switch( presentType ) {
            case "004" :
                retSprite = GetItemSprite( itemNo );
                break;

            default :
                retSprite = m_MoneyGiftSprite[System.Convert.ToInt64( presentType ) - 1];
                break;
        }

        return retSprite;
    }

    private UISprite GetItemSprite(int itemNo)
    {
        // itemNo is 1-based: item 1 maps to element 0.
        return m_ShopItemGiftSprite[itemNo - 1];
    }

	//ルーレットの情報を獲得
	private IEnumerator RouletteInfoPacket()
    {
        Loading.Create("RouletteInfoPacket");

        NetQuery.XmasRouletteInfo query = new NetQuery.XmasRouletteInfo();
        query.Setup();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSyncIgnore(query, netResult));
        
        Loading.ReleaseObject();        
        
        // On failure the popup closes itself after showing the offline notice, so Init never runs.
        if (netResult.isSuccess)
        {
            NetRecive.XmasRouletteInfo packet = netResult.GetReciveData<NetRecive.XmasRouletteInfo>();
            SetWheelItems(packet);
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "OfflineCoutionPopup");

            //通信失敗時はポップアップを閉じる。
            ReleaseObject();

            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("RouletteeInfo failed : " + netResult.errorCode);
            }
        }
    }

    //　ルーレットのslice当たり得るネットワーク
    private IEnumerator RouletteSelectPacket()
    {
        Loading.Create("RouletteInfoPacket");

        NetQuery.XmasRouletteSelect query = new NetQuery.XmasRouletteSelect();
        query.Setup();        
        
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        
        if (netResult.isSuccess)
        {
            NetRecive.XmasRouletteSelect packet = netResult.GetReciveData<NetRecive.XmasRouletteSelect>();
                    
            SetSelectWheel(packet);
        }        
        else
        {
            // A failed select leaves only Exit visible and clears the busy flag. The wheel keeps
            // turning because Stop was never applied.
            SetButtonActive(false, false, false, true);
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "disconnectNetwork");

            CRSystem.instance.isRouletteBusy = false;

            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("RouletteeSelect failed");
            }
        }

        Loading.ReleaseObject();
    }

    private void RebootApp()
    {
        OSPlatform.instance.RebootApplication();
    }
}
