/*
 * Keeps the car models shown inside an NGUI viewport: a name-keyed dictionary of car objects that
 * are created, shown, hidden, rebuilt and released, plus the lock icon of the shown car. Init
 * picks the viewport rectangle for the calling screen and, for most screens, builds only the ride
 * car. MoveOut*Car slides the shown car away while MoveInto*Car slides its neighbour in; the tween
 * callbacks hide the old car and report the new name to the requesting object. OnStart fades the
 * screen and plays a voice or music, and Update loads the Game scene after the fade, sound and
 * asset loading finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//--------------------------------------------------------------
// カーチェンジ専用のViewPort
//--------------------------------------------------------------
public class ViewPortCar : MonoBehaviour
{
    //-----------------------------
    // 定数
    //-----------------------------

    // カテゴリに応じてラベルを更新する場所が違うため,インスペクタ設定でその場所を取りやすくしている
    public enum eLabel {
        TireCount = 0,
        XMark,
        ItemName,
        VersusName,
        VersusMessage,
    };

    // 一部使われていない
    public enum eUseViewPort {
        Lobby = 0,  // ロビーから使用する
        MyCarRoom,  // マイカールームから使用する
        Shop,       // ショップから使用する
        Driver,     // 持ち主
        Gift,       // プレゼント
        Invite,     // 招待
        Option,     // オプション
    };

    /// <summary>
    /// Each value is an index into viewPortPos, so that array needs its four corner transforms in
    /// this order.
    /// </summary>
    public enum eViewPortPosition {
        Lobby_TopLeft = 0,      
        Lobby_BottomRight,      
        MyCarRoom_TopLeft,      
        MyCarRoom_BottomRight,      
    }

    //-----------------------------
    // public変数
    //-----------------------------

    // viewPortインスタンスを取れるようにstatic変数を準備しておく
    protected static ViewPortCar ms_Instance    = null;

    // Viewportコンポーネント
    public UIViewport           viewPort;

    // viewport 左上, 右下の座標
    public Transform[]          viewPortPos;

    // ViewportカメラGameObject
    public GameObject           viewPortCamera;

    // 鍵アイコンGameObject
    public GameObject           lockMark;

    // Panel
    public UIPanel              panel;

    //-----------------------------
    // protected
    //-----------------------------

    // タイヤの値
    long _tireCount = 0;

    // カーリスト
    private Dictionary<string, ViewPortcarSub.CarObject>    m_CarList       = new Dictionary<string, ViewPortcarSub.CarObject>();        

    // Car切り替え時の最終的な位置
    private float targetPos = 680;

    /// <summary>
    /// Position that MoveOutRightCar snaps a car back to before tweening it off the right edge. Its
    /// z of 0.5 matches every tween target in this class.
    /// </summary>
    protected Vector3 m_InitPosition = new Vector3(0, 0, 0.5f);

    //-----------------------------
    // private
    //-----------------------------

    // Carを移動させたオブジェクト
    private GameObject moveSender = null;

    // Car切り替え時に古い方のCar名
    private string prevCarName = null;

    // Car切り替え時に新しい方のCar名
    private string nextCarName = null;

    /// <summary>
    /// Seconds still to wait before Update may load the game. It counts down only while isStart is
    /// set, so the wait begins after the fade ends.
    /// </summary>
    private float soundTime = 0f;
    /// <summary>
    /// Set by OnFinishFadeEffect and cleared by OnStart and by Update just before the scene load,
    /// so each start requests the load once.
    /// </summary>
    private bool  isStart   = false;            // スタート許可

    public UILabel[] label;

    //--------------------------------------------------------------
    // Properties
    //--------------------------------------------------------------

    public static ViewPortCar instance
    {
        get
        {
            // Assigned in Awake, so it stays null until an instance has woken.
            return ms_Instance;
        }
    }


    //--------------------------------------------------------------
    // 汎用関数群
    //--------------------------------------------------------------

    public int GetCarIndex( string carName )
    {
        // Walks the cars in the dictionary's enumeration order and returns the zero-based position
        // of carName, or -1 when no key matches. GetNextCarName and GetPrevCarName step through
        // the same order.
        IDictionaryEnumerator itr = m_CarList.GetEnumerator();

        int index = 0;
        while ( itr.MoveNext() )
        {
            string name = (string)itr.Key;

            if ( name == carName ) {
                return index;
            }

            ++index;
        }
        
        return -1;
    }

    // 次のキャラクターを返す
    public string GetNextCarName(string eCurCarName, out bool isReset)
    {
        // Returns the key after eCurCarName and wraps to the first key with isReset true. With
        // keys A, B, C, the next of B is C (isReset false) and the next of C is A (isReset true);
        // with a single car, its own name comes back. An unknown name yields an empty string with
        // isReset true.
        IDictionaryEnumerator itr = m_CarList.GetEnumerator();

        while ( itr.MoveNext() )
        {
            string name = (string)itr.Key;            

            if ( name == eCurCarName ) {
                if ( itr.MoveNext() ) {
                    isReset = false;

                    return (string)itr.Key;
                }

                // 最後まで取りきったのでリセットする
                isReset = true;

                // The list is known to be non-empty here, because the current name was just found.
                // Resetting and stepping once therefore always lands on the first key.
                itr.Reset();
                itr.MoveNext();

                return (string)itr.Key;
            }
        }
        
        isReset = true;

        return string.Empty;
    }

    // 前のキャラクターを返す
    public string GetPrevCarName(string curCarName, out bool isReset)
    {
        // Remembers the last key passed so it can return the one before curCarName. With keys A,
        // B, C, the previous of B is A. For A nothing has been passed yet, so the whole list is
        // walked again and C is returned with isReset true.
        IDictionaryEnumerator itr = m_CarList.GetEnumerator();

        string prevname = string.Empty;

        while ( itr.MoveNext() )
        {
            string name = (string)itr.Key;

            if ( name == curCarName ) {
                // 逆側から回る        

                if ( prevname == string.Empty ) {
                    isReset = true;

                    itr.Reset();
                    while ( itr.MoveNext() ) {
                        prevname = (string)itr.Key;
                    }
                }
                else {
                    isReset = false;
                }
                
                return prevname;
            }

            prevname = name;
        }

        isReset = true;

        return string.Empty;
    }

    // 全レリース
    public void ClearCarList()
    {
        // Releases every car before emptying the dictionary. Afterwards GetCar returns null for
        // any name.
        foreach ( var car in m_CarList ) {
            car.Value.Release();
        }

        m_CarList.Clear();
    }

    public ViewPortcarSub.CarObject GetCar(string name)
    {
        // A missing name yields null instead of throwing. Callers such as VisibleCar and the move
        // methods check for null and then do nothing.
        if ( !m_CarList.ContainsKey( name ) ) {
            return null;
        }

        return m_CarList[ name ];
    }

    public bool HasCar(string name)
    {
        return m_CarList.ContainsKey( name );
    }


    /// <summary>
    /// Name of the last car made visible through VisibleCar. Hiding a car leaves this value
    /// unchanged.
    /// </summary>
    public string currentCarName
    {
        get;
        set;
    }


    //--------------------------------------------------------------
    // protected関数群
    //--------------------------------------------------------------
    public long tireCount {
        // Write-only: the value is stored in _tireCount only when it differs, and this class never
        // reads it back.
        set {
            if ( _tireCount != value ) {
                _tireCount = value;
            }
        }
    }

    // 単体表示モード
    protected bool  m_IsSingleCarMode   = false;

    /// <summary>
    /// Set by _BuildSingleModeCurrentRideCar. MyCarRoom init clears it, so the next single-car
    /// build first releases every car.
    /// </summary>
    protected bool  isSingleCarMode {
        get { return m_IsSingleCarMode;  }
        set { m_IsSingleCarMode = value; }
    }


    //--------------------------------------------------------------
    // public関数群
    //--------------------------------------------------------------

    // ViewPortの表示/非表示
    public void SetVisible(bool visible) {        
        NNUtil.SetActive( gameObject, visible ) ;
    }

    // ViewPortの鍵アイコンの表示/非表示
    private void SetVisibleLockMark( bool bFlag ) {
        NGUITools.SetActive( lockMark, bFlag );
    }

    // 車モデルの再構築
    public void RebuildCarModel(CarDynamicData carDynamicData)
    {
        // Does nothing for a car that isn't in the list; only a loaded car is rebuilt.
        ViewPortcarSub.CarObject car = GetCar(carDynamicData.carName);

        if (car == null) {
            return;
        }

        car.RebuildModel();
    }

    //--------------------------------------------------------------
    // MonoBehaviour
    //--------------------------------------------------------------
    void Awake()
    {
        // Registers the singleton and starts hidden. Init later activates the object for Shop,
        // Driver, Gift and Invite, but not for Lobby or MyCarRoom.
        ms_Instance = this ;

        NGUITools.SetActive( gameObject, false ) ;
    }    

    // オーディオのアップデート
    void Update()
    {
        // Loads only after the fade has set isStart, the music has stopped and soundTime has run
        // out. If asset loading is still incomplete, it returns with the flags untouched and tries
        // again next frame. Clearing isStart before LoadLevelAsync stops a second load on later
        // frames.
        if(!audio.isPlaying && isStart && soundTime <= 0.0f) {
            if (! AssetBundleManager.instance.isCompleteLoading) {
                return;
            }

            // ロード許可フラグのリセット
            soundTime	= 0f;
            isStart		= false;

            // The tire recovery timer is stopped and the system mode switched to Game before the
            // scene load is requested.
            Timer.instance.StopTireRemainRecoveryTime();

			CRSystem.instance.mode = CRSystem.eMode.Game;
            Application.LoadLevelAsync("Game");
        }
        else {
            if(isStart && soundTime > 0.0f) {
                soundTime -= Time.deltaTime;
            }
        }
    }


    //--------------------------------------------------------------
    // 初期化
    //--------------------------------------------------------------
    // 外部から呼ぶ
    public void Init( eUseViewPort use )
    {
        //ログ出し
        if (Glocalization.instance.spec.isDebugLog) {
            Debug.Log("@@@@@@@@@@@@ViewPortCar Init : "+use.ToString());
        }

        // Viewportカメラを有効にする
        NGUITools.SetActiveSelf( viewPortCamera, true );

        // Option has no case here, so for it only the viewport camera is enabled.
        switch( use ) {
            case eUseViewPort.Lobby:
                SetVisibleLockMark( false );
                SetViewPortPosition( eUseViewPort.Lobby );

                _BuildSingleModeCurrentRideCar();
                break;

            case eUseViewPort.MyCarRoom:       
                SetVisibleLockMark( false );
                SetViewPortPosition( eUseViewPort.MyCarRoom );
                isSingleCarMode = false;
                
                break;

            case eUseViewPort.Shop:
                SetVisibleLockMark( false );
                SetViewPortPosition( eUseViewPort.Shop );

                NGUITools.SetActive( gameObject, true );
                _BuildSingleModeCurrentRideCar();
                break;

            case eUseViewPort.Driver:
            case eUseViewPort.Gift:
            case eUseViewPort.Invite:
                SetVisibleLockMark( false );
                // Driver, Gift and Invite reuse the Shop placement, which is the Lobby rectangle.
                SetViewPortPosition( eUseViewPort.Shop );
                NGUITools.SetActive( gameObject, true );
                _BuildSingleModeCurrentRideCar();
                break;
        }        
    }

    public void UpdateReadyButtonUI()
    {
    }

    public void SetViewPortPosition( eUseViewPort use )
    {
        // Lobby, Shop and Driver share the Lobby corners and MyCarRoom has its own. Any other
        // value leaves the viewport where it was.
        switch (use) {
            case eUseViewPort.Lobby:
            case eUseViewPort.Shop:
            case eUseViewPort.Driver:
            {
                viewPort.topLeft     = viewPortPos[(int)eViewPortPosition.Lobby_TopLeft]    ;
                viewPort.bottomRight = viewPortPos[(int)eViewPortPosition.Lobby_BottomRight];
                break;
            }

            case eUseViewPort.MyCarRoom:
            {
                viewPort.topLeft     = viewPortPos[(int)eViewPortPosition.MyCarRoom_TopLeft];
                viewPort.bottomRight = viewPortPos[(int)eViewPortPosition.MyCarRoom_BottomRight];
                break;
            }
        }
    }


    //-------------------------------------------------------
    // Start ボタンを押してからシーン起動までの処理
    //-------------------------------------------------------

    // スタート処理
    public void OnStart(LobbyMyCarHouseMainPage myCarHouse)
    {
        // isStart is cleared first so Update can't load the game until the new fade's callback
        // sets it again.
        OSPlatformBehaviour.instance.isStopCheck = true;
        isStart = false;

        //--------------------------------------------------
        // フェード処理
        //--------------------------------------------------
        CarDynamicData data  = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.rideCarName) ;
        // The fade starts only when the ride car's data was found, and the lines after this block
        // check data again before reading it.
        if (data!= null) {
            // The fade calls OnFinishFadeEffect on this object when it ends, and that callback
            // lets Update proceed. When data is null no fade starts here, so the load waits for
            // some other call to OnFinishFadeEffect.
            GameObject popup = GameObject.FindGameObjectWithTag("Popup");

            FadeEffect.ShotLoading(popup, this.gameObject,
                "OnFinishFadeEffect",
                Color.black,
                0.0f, 1.0f,
                0.5f, false);
        }         

        //--------------------------------------------------
        // 乗車時の音楽処理/ボイス処理
        //--------------------------------------------------

        // ロボットであれば
        if( data != null && data.isRobot ) {
            // ボイス再生
            myCarHouse.PlayEquipVoice( data );

            // 次の処理へ移行する時間待ち時間を算出しておく
            soundTime = 0.3f + 1.5f;
        }
        else {

            // 音楽再生
            audio.Play();

            // 次の処理へ移行する時間待ち時間を算出しておく
            soundTime = 0f;
        }       
    }
    
    // フェードが終わったら
    void OnFinishFadeEffect()
    {
        // ロード許可
        isStart = true;
    }

    //-------------------------------------------------------
    // ロビーのカットインが終わったら呼ばれる関数
    //-------------------------------------------------------
    void OnFinishVersusIntro()
    {
        // Runs the same fade as OnStart, so the end of the cut-in also leads to OnFinishFadeEffect
        // and the scene load.
        GameObject popup = GameObject.FindGameObjectWithTag("Popup");

        FadeEffect.ShotLoading(popup, this.gameObject,
            "OnFinishFadeEffect",
            Color.black,
            0.0f, 1.0f,
            0.5f, false);    
    }


    // ボタンを押してタイヤ購入
    public void BuyTire()
    {
        // In offline mode the failure popup is shown in place of the tire shop.
        if (OfflineManager.instance.isOfflineMode) {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        ShopTire.Create( gameObject ) ;
    }


    //--------------------------------------------------------------
    // キャラクターの生成/消去
    //--------------------------------------------------------------

    public ViewPortcarSub.CarObject CreateCar(CarDynamicData info)
    {
        // Returns null both for null info and for a car already in the list. A null result alone
        // does not tell which of the two happened.
        if ( info == null ) {
            return null;
        }

        // カークラスを作っていいか確認
        ViewPortcarSub.CarObject obj = GetCar(info.carName);

        if ( obj != null ) {
            return null;
        }

        return _CreateCar( info );
    }

    public void DestroyCar(string carName)
    {
        // An entry whose value is null is neither released nor removed, so it stays in the
        // dictionary.
        if ( m_CarList.ContainsKey( carName ) ) {
            ViewPortcarSub.CarObject obj = m_CarList[ carName ];

            if ( obj != null ) {
                // 解放
                obj.Release();

                // 削除
                m_CarList.Remove( carName );
            }
        }         
    }

    private ViewPortcarSub.CarObject _CreateCar(CarDynamicData info)
    {
        ViewPortcarSub.CarObject obj = new ViewPortcarSub.CarObject();
        obj.Create( panel.gameObject.transform, info ); // viewport直下オブジェクトにパネルを入れなければならないため,panelを指定することする
        // Keyed by the name the car object reports after Create, not by info.carName. A later car
        // with the same name overwrites this entry.
        m_CarList[ obj.carName ] = obj;

        return obj;
    }

    //--------------------------------------------------------------
    // 表示関連
    //--------------------------------------------------------------

    // 表示OFF
    public void InvisibleCarAll()
    {
        // Only hides the models; currentCarName and the lock icon stay as they were.
        foreach ( var car in m_CarList ) {
            car.Value.Visible( false );
        }        
    }
    
    // 車を表示する
    public void VisibleCar( string car, bool flag, bool InitPos )
    {
        ViewPortcarSub.CarObject obj = GetCar( car );

        if ( obj == null ) {
            return;
        }

        VisibleCar( obj, flag, InitPos );
    }

    public void VisibleCar( ViewPortcarSub.CarObject carObject, bool flag, bool InitPos )
    {
        VisibleCar(carObject, flag);

        // The position is reset after the visibility change, so a car shown with InitPos starts
        // from its initial position.
        if ( InitPos ) {
            carObject.InitPosition();
        }
    }    

    public void VisibleCar( string car, bool flag )
    {
        ViewPortcarSub.CarObject obj = GetCar( car );

        if ( obj == null ) {
            return;
        }

        VisibleCar( obj, flag );
    }

    public void VisibleCar( ViewPortcarSub.CarObject carObject, bool flag )
    {
        carObject.Visible( flag );

        // Only showing a car makes it current and syncs the lock icon to its isLock. Hiding a car
        // leaves both as they were.
        if ( flag ) {
            currentCarName = carObject.carName;
            SetVisibleLockMark( carObject.isLock );
        }
    }

    //--------------------------------------------------------------
    // 単体車表示
    //--------------------------------------------------------------
    protected void _BuildSingleModeCurrentRideCar()
    {        
        // Coming from multi-car mode, every car is released first. After this, the list holds at
        // most the ride car.
        if ( !isSingleCarMode ) {
            ClearCarList();
        }

        isSingleCarMode = true;

        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.rideCarName);
        ViewPortcarSub.CarObject carObject = GetCar( carData.carName );

        // 存在しない場合は生成する
        if ( carObject == null ) {
            // If the ride car is missing, all other cars are released before it is created, so
            // single mode never keeps a different car.
            ClearCarList();
            carObject = CreateCar( carData );
        }

        VisibleCar( carObject, true, true );
    }

    

    //--------------------------------------------------------------
    // 車の動作
    //--------------------------------------------------------------

    // 左に車を出す(外→車を切り替える)
    public void MoveOutLeftCar(string car, GameObject sender)
    {
        // Tweens the shown car over 0.5 s to x = -680 and at once slides in the next car from x =
        // +680, so both move together. The names and sender are kept in fields because the tween
        // callbacks receive no arguments.
        ViewPortcarSub.CarObject carObject = GetCar(car);
        if (carObject == null) {
            return;
        }

        // Move下位置の座標を作成
        TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(-targetPos, 0f, 0.5f));
        tween.method = UITweener.Method.EaseInOut;
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnFinishMoveOutLeftCar";

        // 車名写す
        prevCarName = car;

        // 次の車を取得する
        bool isReset = false;
        // Moving left brings in the next car in dictionary order; at the end of the list it wraps
        // to the first car.
        string nextCar = GetNextCarName(car, out isReset);
        nextCarName = nextCar;

        // 送信元
        moveSender = sender;

        // Started in the same call, so the outgoing and incoming tweens run side by side.
        MoveIntoLeftCar(nextCarName);
    }

    // MoveOutLeftCarが終了したら
    public void OnFinishMoveOutLeftCar()
    {
        // かくし車を見えなくする
        VisibleCar(prevCarName, false);
    }

    public void MoveIntoLeftCar(string car)
    {
        ViewPortcarSub.CarObject carObject = GetCar(car);
        if (carObject == null) {
            return;
        }

        // The incoming car becomes current and sets the lock icon before its slide has finished.
        VisibleCar(carObject, true);

        // 画面外の位置に移動
        carObject.rootNode.transform.localPosition = new Vector3(targetPos, 0f, 0.5f);

        // Move上位置の座標を作成
        TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(0f, 0f, 0.5f));
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnFinishMoveIntoLeftCar";
    }

    // MoveInLeftCarが終了したら
    public void OnFinishMoveIntoLeftCar()
    {
        // Only the move-in callback reports to the sender, with the new car's name. The sender is
        // cleared so a second callback sends nothing.
        if (moveSender != null) {
            moveSender.SendMessage("OnViewPortCarMoveFinish", nextCarName);
            moveSender = null;
        }
    }

    public void MoveOutRightCar(string car, GameObject sender)
    {
        // Mirror of MoveOutLeftCar, except the outgoing car is first snapped to m_InitPosition.
        // Its slide to x = +680 therefore always starts from the centre, while the previous car
        // enters from x = -680.
        ViewPortcarSub.CarObject carObject = GetCar(car);
        if (carObject == null) {
            return;
        }

        // 初期位置に戻す
        carObject.rootNode.transform.localPosition = m_InitPosition;

        // Move下位置の座標を作成
        TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(targetPos, 0f, 0.5f));
        tween.method = UITweener.Method.EaseInOut;
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnFinishMoveOutRightCar";

        // 車名写す
        prevCarName = car;

        // 次の車を取得する
        bool isReset = false;
        // Moving right brings in the previous car in dictionary order; from the first car it wraps
        // to the last.
        string nextCar = GetPrevCarName(car, out isReset);
        nextCarName = nextCar;

        // 送信元
        moveSender = sender;

        // 次の車を移動させる
        MoveIntoRightCar(nextCarName);
    }

    // MoveOutRightCarが終了したら
    public void OnFinishMoveOutRightCar()
    {
        // かくし車を見えなくする
        VisibleCar(prevCarName, false);
    }

    public void MoveIntoRightCar(string car)
    {
        ViewPortcarSub.CarObject carObject = GetCar(car);
        if (carObject == null) {
            return;
        }

        // Same as MoveIntoLeftCar but entering from the left edge, and with ease-in-out on the
        // slide.
        VisibleCar(carObject, true);

        // 画面外の位置に移動
        carObject.rootNode.transform.localPosition = new Vector3(-targetPos, 0f, 0.5f);

        // Move上位置の座標を作成
        TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(0f, 0f, 0.5f));
        tween.method = UITweener.Method.EaseInOut;
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnFinishMoveIntoRightCar";
    }

    // MoveInRightCarが終了したら
    public void OnFinishMoveIntoRightCar()
    {
        // Sends the same finish message as the left move, carrying nextCarName, and clears the
        // sender afterwards.
        if (moveSender != null) {
            moveSender.SendMessage("OnViewPortCarMoveFinish", nextCarName);
            moveSender = null;
        }
    }
}
