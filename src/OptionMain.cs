/*
 * Drives an options popup whose switches share one pattern: a click handler flips a setting,
 * either locally or through a blocking network query wrapped in a loading indicator, and then a
 * matching Check method repaints that switch's label and sprite from the stored value. Start runs
 * those Check methods once, so the popup opens in sync with CRSystem and PlayerDataBase state.
 * Account actions chain confirmation popups to handlers named by string, call the social platform,
 * and reboot the application on success. A static instance lets Create replace any popup already
 * open, and ReleaseObject clears it.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections;


public class OptionMain : PopupBase
{
	public UISprite		privacySprite;

	public GameObject 	receivBtn;

    /// <summary>
    /// Built in Awake and handed to SocialPlatform as completion callbacks for logout and
    /// unregister, so Awake must run before either call is made.
    /// </summary>
    protected ResponseHandle.Handle m_SocialResponse_Logout;
    protected ResponseHandle.Handle m_SocialResponse_Unregister;

	/////////////////////////////////////////////////
	/// SINGLETON START
	/////////////////////////////////////////////////
	protected static OptionMain ms_Instance = null;

	/// <summary>
	/// Releases any popup already open, so at most one instance is tracked at a time.
	/// </summary>
	public static OptionMain Create( PopupStd.ResultHandle resultHandle )
	{
		ReleaseObject();

		// A throwaway instance exists only to call SetPopup, which spawns the prefab. The next
		// line swaps the static reference for the OptionMain component on the spawned object, and
		// the result handle is stored on that component.
		ms_Instance = new OptionMain();
		GameObject obj = (ms_Instance as PopupBase).SetPopup( "UI/Prefabs/OptionMain" );
		ms_Instance = obj.GetComponent< OptionMain >();
		ms_Instance.m_ResultHandle = resultHandle;
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if( ms_Instance == null ) return;
		// Destroys the popup's GameObject through CRSystem and clears the reference, so a second
		// call does nothing.
		CRSystem.instance.ReleaseObject( ms_Instance.gameObject );
		ms_Instance = null;
	}
	/////////////////////////////////////////////////
	/// SINGLETON END
	/////////////////////////////////////////////////

	
	//////////////// 옵션
	public GameObject	SettingsOption;
	public GameObject	LanguageOption;
	public GameObject	CustomerOption;
	
	//////////////// 옵션 정보
	public UILabel		UserPinID;
	public UILabel		currentVersion;
	public UILabel		cdnVersion;
	
	public UILabel		bgmLabel;
	public UILabel		graphicLabel;
	public UILabel		tireLabel;
	public UILabel		faceBookLabel;
	
	public UISprite		settingsSprite;
	public UISprite		LanguageSprite;
	public UISprite		bgmSprite;
	public UISprite		graphicSprite;
	public UISprite		tireSprite;
	public UISprite		faceBookSprite;

	public GameObject	logoutBtn;
	public GameObject	settingBtn;
	public GameObject	LanguageBtn;
	
	public GameObject	googleLogoutBtn;

	///// 옵션 버튼 폰트 /////
	public UILabel		socialButtonLabel;
	public UILabel		settingButtonLabel;
	public UILabel		languageButtonLabel;

	/////////////////////////////////////////////////
	/// Behaviour START
	/////////////////////////////////////////////////
    private void Start()
    {
		// Each Check call only reads stored state and updates visuals (and, for BGM, the global
		// listener volume); none of them send a network query.
		CheckBGMFlag();
    	CheckGraphicFlag();		// 잠금 상태 체크
    	CheckGettingTire();		// 잠금 상태 체크
		CheckMessageAble();
		CheckOptionInfo();
		CheckButtonFlag();		// 옵션 버튼 활성화
		CheckSettingsFlag();	// 셋팅 옵션 활성화
	}
	
    private void Awake()
    {
		// The receive button is shown only when the SendTire content type is enabled.
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.SendTire ) )
			NGUITools.SetActive( receivBtn, true );
		else
			NGUITools.SetActive( receivBtn, false );
    	
        m_SocialResponse_Logout				= new ResponseHandle.Handle( SocialPlatformHandle_Logout				);
        m_SocialResponse_Unregister			= new ResponseHandle.Handle( SocialPlatformHandle_Unregister			);

        // The label is chosen from IsFbLogin; OnLogOut reads the same flag to decide between the
        // login and the logout confirmation.
        if( CRSystem.instance.IsFbLogin )
			socialButtonLabel.text = Localization.instance.Get( "Login" );
        else
			socialButtonLabel.text = Localization.instance.Get( "LogOut" );

        // Hides the Google sign-out button when no Google login is recorded or when running on
        // iPhone; otherwise the button keeps the state the prefab gives it.
        if(CRSystem.isLoginGoogle == false || Application.platform == RuntimePlatform.IPhonePlayer)
        	GoogleSignOutBtn(false);
    }
	/////////////////////////////////////////////////
	/// Behaviour END
	/////////////////////////////////////////////////
	

	/////////////////////////////////////////////////
	/// OnClick START
	/////////////////////////////////////////////////
	private void OnExit()
	{
		// The result is sent before the release, because ReleaseObject clears the static instance.
		SendResult( PopupResult.eResultType.Done );
		ReleaseObject();
	}
	
	private void OnService()
	{
		Application.OpenURL( Glocalization.instance.address.gamePolicy );
	}
	
	private void OnQuestion()
	{
    	// The third argument names the handler in this class for the confirm choice, here
    	// QuestionOk, which opens the FAQ address.
    	PopUp.Create(
    		PopUp.eStyle.OkCancel,
    		gameObject,
    		"QuestionOk",
    		"" ,
    		"CSQuestion"
    	);
	}
	
	private void QuestionOk()
	{
		Application.OpenURL( Glocalization.instance.address.gameFAQ );
	}
	
	private void OnWithOut()
	{
    	// First of two confirmations for account withdrawal. Accepting leads to OnWithOutNoticeOk,
    	// which asks again before OnWithOutOk unregisters.
    	PopUp popUp = PopUp.Create(
    		PopUp.eStyle.YesNo,
    		gameObject,
    		"OnWithOutNoticeOk",
    		"" ,
    		"WithOutNotice"
    	);
    	popUp.SetLabelSize( 24, 24 );
	}
	
    private void OnWithOutNoticeOk()
    {
    	PopUp.Create(
    		PopUp.eStyle.YesNo,
    		gameObject,
    		"OnWithOutOk",
    		"" ,
    		"WithOutMsg"
    	);
    }
    
    private void OnWithOutOk()
    {
        Loading.Create( "" );
		// The loading indicator created here is released in SocialPlatformHandle_Unregister,
		// whatever the result.
		SocialPlatform.instance.Unregister( m_SocialResponse_Unregister );
	}

	private void OnLogOutGameCenter()
	{
	PopUp.Create(
		PopUp.eStyle.YesNo,
		gameObject,
		"OnGoogleLogOutOk",
		"" ,
		"Social_ConfirmLogout"
		);
	}
	
	private void OnGoogleLogOutOk()
	{
		// Logs out, clears the Google login flag and hides the sign-out button; no network result
		// is awaited.
		DraveLioervice.instance.LogOutGameCenter ();
		CRSystem.isLoginGoogle = false;
		GoogleSignOutBtn(false);
	}

	private void GoogleSignOutBtn(bool isBtnOn)
	{
		// Showing the button is allowed only on Android, while hiding it works on every platform.
		if(isBtnOn)
		{
			if(Application.platform == RuntimePlatform.Android)
				googleLogoutBtn.SetActive(isBtnOn);
		}else
		{
			googleLogoutBtn.SetActive(isBtnOn);
		}
	}
	
	private void SocialPlatformHandle_Unregister( ResponseResult result )
	{
		Loading.ReleaseObject();
		
        if( result.isSuccess )
		{
        	// The server-side withdrawal runs only after the social platform unregister succeeds;
        	// on failure the popup simply stays open.
        	StartCoroutine( WaitForWithDrawal() );
		}
	}
	
	private IEnumerator WaitForWithDrawal()
	{
        Loading.Create( "WaitForWithDrawal" );

		NetQuery.WithDrawal query = new NetQuery.WithDrawal();
		query.SetMax();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		// DispatchSync runs as a nested coroutine, so dispatcherResult is filled before it is
		// read. A successful withdrawal reboots the application; either way the loading indicator
		// is released.
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult ) );
		
		if( dispatcherResult.isSuccess )
		{
			OSPlatform.instance.RebootApplication();
		}
		
        Loading.ReleaseObject();
	}

	private void OnPrivacy()
	{
		// 비밀보장
		if( PlayerDataBase.instance.CanPrivacyPopup == true )
		{
			// The query carries the opposite of the current permission: if CanPrivacyPopup is
			// true, false is sent, and the reverse.
			StartCoroutine( WaitForOnPrivacy( false ) );
		}else
		{
			StartCoroutine( WaitForOnPrivacy( true ) );
		}
	}
	
	private IEnumerator WaitForOnPrivacy( bool _IsAble )
	{
		Loading.Create( "WaitForOnPrivacy" );

		NetQuery.AblePrivacy query = new NetQuery.AblePrivacy();
		query.Set( _IsAble );
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult ) );
		
		if( netResult.isSuccess == true )
		{
			// The cached value flips only after the server accepts the change: 0 becomes 1, and
			// any other value, such as 1 or 2, becomes 0.
			CRSystem.instance.m_PrivacyInfo = ( CRSystem.instance.m_PrivacyInfo == 0 ) ? 1 : 0;
			
			CheckPrivacyAble();
		}
		
		Loading.ReleaseObject();
	}
	
	private void CheckPrivacyAble()
	{
		// A value of 1 shows the switch as off; every other value shows it as on.
		if( CRSystem.instance.m_PrivacyInfo == 1 )
		{
			privacySprite.spriteName = "switch_off";
		}else
		{
			privacySprite.spriteName = "switch_on";
		}
	}
	
	private void OnSoundFlag()
	{
		// 배경음
		if( CRSystem.instance.bgmFlag == 0 )
		{
			// A bgmFlag of 0 becomes 1 and any other value becomes 0, so the toggle always ends on
			// 0 or 1.
			CRSystem.instance.bgmFlag = 1;
		}else
		{
			CRSystem.instance.bgmFlag = 0;
		}
		
		CheckBGMFlag();
	}
	
	private void CheckBGMFlag()
	{
		int bgmFlag = CRSystem.instance.bgmFlag;
		
		if( bgmFlag == 0 )
		{
			// Muting goes through AudioListener.volume, which silences all audio, not only
			// background music.
			AudioListener.volume = 0;
			bgmLabel.text = "OFF";
			bgmSprite.spriteName = "Btn_option_Off";
		}else
		{
			AudioListener.volume = 1;
			bgmLabel.text = "ON";
			bgmSprite.spriteName = "Btn_option_On";
		}
	}
	
	private void OnQualityFlag()
	{
		// 배경 효과
		PlayOption.eQuality quality = ( CRSystem.instance.IsQuality( PlayOption.eQuality.Low ) == true ) ? PlayOption.eQuality.High : PlayOption.eQuality.Low;
		// Low switches to High and any other quality switches to Low. The choice is saved through
		// CRSystem before the switch is repainted.
		CRSystem.instance.SetQualityPlay( quality );
		
    	CheckGraphicFlag();
	}
	
	private void CheckGraphicFlag()
	{
		// Only Low quality reads as off; every other quality shows HIGH.
		if( CRSystem.instance.IsQuality( PlayOption.eQuality.Low ) == true )
		{
			graphicLabel.text = "LOW";
			graphicSprite.spriteName = "Btn_option_Off";
		}else
		{
			graphicLabel.text = "HIGH";
			graphicSprite.spriteName = "Btn_option_On";
		}
	}
	
	private void OnTireFlag()
	{
		// While the network is marked disconnected, the disconnect popup is shown and no query is
		// sent.
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return ;
		}
		
		// 날개 받기
		if( PlayerDataBase.instance.IsReceiveBoast == true )
		{
			StartCoroutine( WaitForOnTireFlag( false ) );
		}else
		{
			StartCoroutine( WaitForOnTireFlag( true ) );
		}
	}
	
	/// <summary>
	/// On a non-system failure it exits after the disconnect popup, which releases the loading
	/// indicator.
	/// </summary>
	private IEnumerator WaitForOnTireFlag( bool _IsAble )
	{
		Loading.Create( "WaitForOnTireFlag" );

		NetQuery.AbleReciveTire query = new NetQuery.AbleReciveTire();
		query.Set( _IsAble );
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult ) );
		
		if( netResult.isSuccess )
		{
			// The local flag flips only after the server accepts the change. It is then copied to
			// the player's own rank entry when GetRank finds one, so ranking data shows the same
			// setting.
			PlayerDataBase.instance.IsReceiveBoast = !PlayerDataBase.instance.IsReceiveBoast;

			CRSystem.RankData rankData = CRSystem.instance.GetRank( CRSystem.instance.myData.myRank );
			if( rankData != null )
			{
				rankData.canPresent = PlayerDataBase.instance.IsReceiveBoast;
			}

			
			CheckGettingTire();
		}else if( netResult.isSystemError == false )
		{
			OfflineManager.instance.DisConnectPop();
			yield break;
		}
		
		Loading.ReleaseObject();
		
	}
	
	private void CheckGettingTire()
	{
		if( PlayerDataBase.instance.IsReceiveBoast == true )
		{
			tireLabel.text = "ON";
			tireSprite.spriteName = "Btn_option_On";
		}else
		{
			tireLabel.text = "OFF";
			tireSprite.spriteName = "Btn_option_Off";
		}
	}

	private void CheckMessageAble()
	{
		// RefuseBoastMessageFlag true means messages are refused, so the switch shows OFF for true
		// and ON for false.
		if( CRSystem.instance.RefuseBoastMessageFlag == true )
		{
			faceBookLabel.text = "OFF";
			faceBookSprite.spriteName = "Btn_option_Off";
		}else
		{
			faceBookLabel.text = "ON";
			faceBookSprite.spriteName = "Btn_option_On";
		}
	}

	private void CheckSettingsFlag()
	{
		///// 배경 스프라이트 on /////
		settingsSprite.spriteName = "Btn_settings_tap01";
		// Matches OnSettingsOption except that it leaves LanguageOption untouched. The active tab
		// uses sprite tap01 at height 72 and y 215 with a brown outline; the inactive tab uses
		// tap02 at height 64 and y 211 with a black outline. OnLanguageOption swaps the two.
		settingsSprite.transform.localScale = new Vector2( 216, 72 );

		///// 버튼 오브젝트 위치 /////
		settingBtn.transform.localPosition = new Vector3( -328, 215, -30 );
		
		settingButtonLabel.effectColor = new Color( 0.6f, 0.2f, 0.03f );

		///// 배경 스프라이트 off /////
		LanguageSprite.spriteName = "Btn_settings_tap02";
		LanguageSprite.transform.localScale = new Vector2( 216, 64 );
		
		///// 버튼 오브젝트 위치 /////
		LanguageBtn.transform.localPosition = new Vector3( -114, 211, -30 );
		
		languageButtonLabel.effectColor = Color.black;
		
		NGUITools.SetActive( SettingsOption, true );
	}

	private void CheckOptionInfo()
	{
		// Each localized string is a format template whose first placeholder receives the user ID,
		// the app version or the CDN version.
		UserPinID.text		= string.Format( Localization.instance.Get( "userPinID" ), SocialPlatformDataBase.instance.userData.userID );
		currentVersion.text	= string.Format( Localization.instance.Get( "buildVersion" ), OSPlatform.instance.GetAppVersion() );
		cdnVersion.text		= string.Format( Localization.instance.Get( "cdnVersion" ), AssetBundleManager.instance.cdnVersion );
	}

	private void CheckButtonFlag()
	{
	}

    private void OnFacebookFlag()
	{
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return ;
		}
		
		// 페이스북 초대 거부
		if( CRSystem.instance.RefuseBoastMessageFlag == true )
		{
			// 거부해제
			StartCoroutine( WaitForOnFacebookFlag( false ) );
		}else
		{
			// 거부
			StartCoroutine( WaitForOnFacebookFlag( true ) );
		}
	}
	
	private IEnumerator WaitForOnFacebookFlag( bool _IsAble )
	{
		Loading.Create( "WaitForOnFacebookFlag" );

		NetQuery.AbleBoast query = new NetQuery.AbleBoast();
		query.Set( _IsAble );
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult ) );

		// As with the tire switch, the flag flips only on success and is mirrored into the
		// player's own rank entry as boastReject. Unlike WaitForOnTireFlag, a non-system failure
		// shows the disconnect popup and still falls through to release the loading indicator.
		if( netResult.isSuccess )
		{
			CRSystem.instance.RefuseBoastMessageFlag = !CRSystem.instance.RefuseBoastMessageFlag;
			

			CRSystem.RankData myRank = CRSystem.instance.GetRank( CRSystem.instance.myData.myRank );
			if( myRank != null )
			{
				myRank.boastReject = CRSystem.instance.RefuseBoastMessageFlag;
			}

			CheckMessageAble();
		}else if( netResult.isSystemError == false )
		{
			OfflineManager.instance.DisConnectPop();
		}
		
		Loading.ReleaseObject();
	}

    private void OnLogOut()
	{
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return ;
		}

        // With IsFbLogin set, the button confirms a login and OnLogInOk runs; otherwise it
        // confirms a logout, and OnLogOutOk checks the server before logging out.
        if( CRSystem.instance.IsFbLogin )
        	PopUp.Create( PopUp.eStyle.YesNo, gameObject, "OnLogInOk", "", "FacebookLoginQuestion" );
		else
			PopUp.Create( PopUp.eStyle.YesNo, gameObject, "OnLogOutOk", "", "Social_ConfirmLogout" );
	}
	
	private void OnLogInOk()
	{
		StartCoroutine( LoginProcess() );
	}
	
	private void OnLogOutOk()
	{
		StartCoroutine( CheckNetwork() );
    }

    private IEnumerator LoginProcess()
    {
        Loading.Create( "Loging..." );
        
        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        // The receiver turns the callback-based Login into a coroutine wait. Its result is copied
        // out before DestroyInstance so it can still be read afterwards.
        SocialPlatform.instance.Login( Reciver.responseHandle );
        yield return StartCoroutine( Reciver.WaitForRecive() );
        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        
        Loading.ReleaseObject();

        if( result.isSuccess == true )
        {
            // On success the flag is set and the application reboots; on failure only a popup is
            // shown and no state changes.
            CRSystem.instance.IsFbLogin = false;
            
            OSPlatform.instance.RebootApplication();
        }else
        {
            PopUp.Create( PopUp.eStyle.Done, null, "", "", "Social_LoginFail" );
        }
    }

    private void SocialPlatformHandle_Logout( ResponseResult result )
    {
        // Closes the indicator opened in CheckNetwork before the result is checked; a success
        // reboots the application.
        Loading.ReleaseObject();
        
        if( result.isSuccess )
        {
            OSPlatform.instance.RebootApplication();
        }
    }
	
	private void OnLanguage()
	{
		// Shows the language panel without changing the tab visuals or hiding the settings panel.
		NGUITools.SetActive( LanguageOption, true );
	}


	private void OnCustomer()
	{
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return ;
		}

        // The customer popup receives this popup's own result handle.
        CustomerOptionPopup.Create(m_ResultHandle);
	}
	
	private void OnTerms()
	{
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return ;
		}
		
		CRSystem.instance.ChangeScene( SubGame.eSubGame.SeverClosedInfo );
	}
	
	private void OnGameGuide()		// 게임 가이드
	{
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return ;
		}
		
		CRSystem.instance.ChangeScene( SubGame.eSubGame.GameGuide );
	}
	
	private void OnSettingsOption()
	{
		///// 배경 스프라이트 on /////
		settingsSprite.spriteName = "Btn_settings_tap01";
		settingsSprite.transform.localScale = new Vector2( 216, 72 );

		///// 버튼 오브젝트 위치 /////
		settingBtn.transform.localPosition = new Vector3( -328, 215, -30 );
		
		settingButtonLabel.effectColor = new Color( 0.6f, 0.2f, 0.03f );
		


		///// 배경 스프라이트 off /////
		LanguageSprite.spriteName = "Btn_settings_tap02";
		LanguageSprite.transform.localScale = new Vector2( 216, 64 );
		
		///// 버튼 오브젝트 위치 /////
		LanguageBtn.transform.localPosition = new Vector3( -114, 211, -30 );
		
		languageButtonLabel.effectColor = Color.black;
		
		NGUITools.SetActive( SettingsOption, true );
		NGUITools.SetActive( LanguageOption, false );
	}
	
	/// <summary>
	/// Mirrors OnSettingsOption: the language tab takes the active sprite, height, y position and
	/// brown outline, the settings tab takes the inactive ones, and only the language panel stays
	/// visible.
	/// </summary>
	private void OnLanguageOption()
	{
		///// 배경 스프라이트 off /////
		settingsSprite.spriteName = "Btn_settings_tap02";
		settingsSprite.transform.localScale = new Vector2( 216, 64 );
		
		///// 버튼 오브젝트 위치 /////
		settingBtn.transform.localPosition = new Vector3( -328, 211, -30 );
		
		settingButtonLabel.effectColor = Color.black;
		
		
		///// 배경 스프라이트 on /////
		LanguageSprite.spriteName = "Btn_settings_tap01";
		LanguageSprite.transform.localScale = new Vector2( 216, 72 );
		
		///// 버튼 오브젝트 위치 /////
		LanguageBtn.transform.localPosition = new Vector3( -114, 215, -30 );
		
		languageButtonLabel.effectColor = new Color( 0.6f, 0.2f, 0.03f );
		
		NGUITools.SetActive( LanguageOption, true );
		NGUITools.SetActive( SettingsOption, false );
	}
	/////////////////////////////////////////////////
	/// OnClick END
	/////////////////////////////////////////////////

	
    IEnumerator CheckNetwork()
    {
        // In offline mode no query is sent and no loading indicator is created.
        if( OfflineManager.instance.isOfflineMode == true )
        {
        	OfflineManager.instance.OfflineFailedPop();
            
            yield break;
        }

        Loading.Create( "CheckNetwork" );
        
        NetQuery.CheckServerConnect query = new NetQuery.CheckServerConnect();
        query.SetUserMarble();
        NetDispatcherResult netResult = new NetDispatcherResult();
        // Only isNetOverTime is read from this reachability check: a timeout shows the offline
        // popup, and any other outcome goes on to logout with a fresh loading indicator.
        yield return StartCoroutine( NetDispatcher.instance.DispatchSyncIgnore( query, netResult ) );
        
        Loading.ReleaseObject();
        
		if( netResult.isNetOverTime == true )
		{
			OfflineManager.instance.OfflineFailedPop();
		}else
		{
			Loading.Create( "" );
			SocialPlatform.instance.Logout( m_SocialResponse_Logout );
		}
	}
}
