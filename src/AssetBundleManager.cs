using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;




#if UNITY_IPHONE
using AppJump.Crittercism;
#endif

public partial class AssetBundleManager : MonoBehaviour 
{
	public static bool isStopTitle = false;	

	public void Init()
	{
		if( !m_IsInitAsset )
		{		
			isStartAssetLoading = true;
			m_IsInitAsset = true;
			StartCoroutine( UpdateResource() );



		}
		else
		{
			if( !isStartAssetLoading )
			{
				Localization.instance.SetLanguage();
				CheckLanguageFont();
				isCompletePatchResource = true;
			}
		}
	}

	void Update()
	{
		if( isStartCDNDown )
		{
			flowPatchTime += Time.deltaTime;
		}
	}
	
	void ReConnectNetwork()
	{
		RemoveData();
		m_IsInitAsset = false;
		m_IsOpenPopup = false;
		isStopTitle	= false;
	}
	void QuitApplicationWithoutLogout()
	{
		Application.Quit();
	}

	IEnumerator InitPlatform()
	{
		if( Glocalization.instance.spec.isDebugLog )
		{
			Debug.Log( "CrittercismAOS.Init"  );
		}
#if UNITY_ANDROID
		CrittercismAndroid.Init( "YOUR_CRITTERCISM_APP_ID" );
#endif
		DraveLioervice.instance.InitDraveLioDK();
		SetupStartupGameObject.instance.Setup();
		
		ThirdParytSDKManager.instance.GrowMobileAction( ThirdParytSDKManager.GrowMobileEvent.init.ToString() , "true" );
		
		StartCoroutine( SystemInfoproc() );
		
		yield return null;
	}

	IEnumerator SystemInfoproc()
	{
		if( Glocalization.instance.spec.isDebugLog )
		{
			Debug.Log( "SystemInfoproc" );
		}

		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			WarningPopup( 3 );
			yield break;
		}
		
		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		
		DraveLioervice.instance.SystemInfo( Reciver.responseHandle );
		
		yield return StartCoroutine( Reciver.WaitForRecive() );
		
		ResponseResult result = Reciver.result;

		Reciver.DestroyInstance();
		
		if( result.isSuccess == false )
		{
			WarningPopup( 4 );
			yield break;
		}

		StartCoroutine( CheckService() );
	}

	IEnumerator CheckService()
	{
		NetQuery.CheckService query = new NetQuery.CheckService();
		query.SendQuery();
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult, false ) );

		if( dispatcherResult.isSuccess ==  true )
		{
			NetRecive.CheckService packet = dispatcherResult.GetReciveData<NetRecive.CheckService>();
			
			if( packet.isMaintenance == true )
			{
				StartCoroutine( GameServer_WhiteList( packet.durStartTime, packet.durEndTime ) );
			}
			else
			{
				CheckPatchResourceAssetVer();
			}
		}
		else
		{
			if( Glocalization.instance.spec.isDebugLog )
			{
				Debug.Log( dispatcherResult.errorCode);			
			}			
			if( dispatcherResult.errorCode == "SVC_9002" )
			{
				ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
				PopUp.CreateByHandle( PopUp.eStyle.Done, reciver.responseHandle, "Ok", string.Empty, "Go! Go! Go!: Racer has been updated. Please update the application to play." );
				yield return StartCoroutine( reciver.WaitForRecive() );				
				reciver.DestroyInstance();
				
				OpenMarketURL();
				QuitApplicationWithoutLogout();
			}
			else
			{
				ReconnectPopup();
			}
		}
	}

	IEnumerator GameServer_WhiteList( string startTime, string endTime )
	{
		NetQuery.WhiteList query  = new NetQuery.WhiteList();
		query.SendQuery();
		
		NetDispatcherResult dispatchResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatchResult, false ) );

		if( dispatchResult.isSuccess == true )
		{
			NetRecive.WhiteList recivePacket = dispatchResult.GetReciveData<NetRecive.WhiteList>();
			
			if( recivePacket.isJoinUser == true )
			{
				CheckPatchResourceAssetVer();
			}
			else
			{
				string msg = string.Format( "Check Server\n Start : {0}\n End : {1}", startTime, endTime );
				PopUp.Create( new Vector3( 0f, 0f, -500f ),
				             PopUp.eStyle.Done,
				             this.gameObject,
				             "QuitApplicationWithoutLogout",
				             string.Empty,
				             msg			);
			}
		}
	}

	void WarningPopup( int errorcode )
	{
		if( m_IsOpenPopup == false )
		{
			Loading.ReleaseObject();
			isStopTitle = true;
			string messageType = "Cannot login due to unstable network.\nDo you want to retry?";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(messageType);
			stringBuilder.Append(" (-");
			stringBuilder.Append(errorcode.ToString());
			stringBuilder.Append(")");
			PopUp.Create( new Vector3( 0f, 0f, -500f ),
			             PopUp.eStyle.YesNo,
			             this.gameObject,
			             "ReConnectNetwork",
			             "QuitApplicationWithoutLogout",
			             stringBuilder.ToString()			);
		}
	}

	void ReconnectPopup()
	{
		if( isStopTitle == true )
		{
			return;
		}
		Loading.ReleaseObject();
		isStopTitle = true;
		string text = "Network not connected. Restarting application";
		PopUp.Create( new Vector3(0,0,-500 ),
		             PopUp.eStyle.Done,
		             this.gameObject,
		             "DisconnectReboot",
		             string.Empty,
		             text			);
	}
	void RemoveData()
	{
		foreach( KeyValuePair<string, AssetBundle> pair in m_AssetResourceList )
		{
			if( pair.Value != null )
			{
				pair.Value.Unload(true);
			}
		}
		m_AssetResourceList.Clear();
		
		foreach( KeyValuePair<string, AssetBundle> pair in m_AssetBasicResourceList )
		{
			if( pair.Value != null )
			{
				pair.Value.Unload(true);
			}
		}
		m_AssetBasicResourceList.Clear();
	}

	void DisconnectReboot()
	{
		RemoveData();
		DestroyImmediate( instance.gameObject );
		ms_Instance = null;
		Application.LoadLevelAsync( "Title" );
	}


		
	void CheckPatchResourceAssetVer()
	{
		Loading.Create( "Check ResourceVersion" );
		
		foreach( KeyValuePair<string, PatchCatalogue> pair in m_PatchCatalogueList )
		{
			// If asset file is in cache, then you don't need to download for data copy.
			if( Caching.IsVersionCached( pair.Value.assetURL , pair.Value.assetVer ) == true )
			{
				if( pair.Value.loadType < PatchLoadType.Load_Basic )
				{
					m_patchBasicLoadResourceList.Add( pair.Key, pair.Value );
				}
			}
			else
			{
				if( pair.Value.loadType < PatchLoadType.Load_Basic )
				{
					m_patchUpdateBasicResourceList.Add( pair.Key, pair.Value );
				}
				else
				{
					m_PatchRealLoadResourceList.Add( pair.Key, pair.Value );
				}

				m_UpdateListCount++;
			}
		}
		
		Loading.ReleaseObject();

		if( m_UpdateListCount > 0 )
		{
			isCompleteCheckingAsset = true;
		}

		StartCoroutine( PatchUpdateResource() );
	}
	
	IEnumerator PatchUpdateResource()
	{
		yield return StartCoroutine( PatchBasicResource() );		
		if( isStopTitle ) yield break;
		
		yield return StartCoroutine( PatchRealResource() );
		if( isStopTitle ) yield break;
		
		yield return StartCoroutine( CheckRealAssetResource() );
		if( isStopTitle ) yield break;
		
		StartCoroutine( InitBasicResource() );
	}

	IEnumerator PatchBasicResource()
	{
		foreach( KeyValuePair<string, PatchCatalogue> pair in m_patchUpdateBasicResourceList )
		{
			NetTimer timer = NetTimer.Create();		
			using( WWW asset = WWW.LoadFromCacheOrDownload( pair.Value.assetURL , pair.Value.assetVer ) )
			{
				while( asset.isDone == false )
				{
					if( timer != null && timer.IsTimeOut() )
					{
						Debug.Log("Stop timer");
						timer.ReleaseObject();
						timer = null;
						ReconnectPopup();						
					}
					yield return null;
				}
				if( timer != null)
				{
					timer.ReleaseObject();
				}				
				if( asset.error != null )
				{
					ReconnectPopup();
					yield break;
				}																			
				++m_CurrentUpdateIndex;
				m_DownloadSliderValue = m_CurrentUpdateIndex / m_UpdateListCount;
				m_AssetBasicResourceList.Add( pair.Key, asset.assetBundle );
			}
		}
		m_patchUpdateBasicResourceList.Clear();
		m_patchUpdateBasicResourceList = null;		
	}

	IEnumerator PatchRealResource()
	{
		foreach( KeyValuePair<string, PatchCatalogue> pair in m_PatchRealLoadResourceList )
		{				
			NetTimer timer = NetTimer.Create();			
			using( WWW asset = WWW.LoadFromCacheOrDownload( pair.Value.assetURL , pair.Value.assetVer ) )
			{
				while( asset.isDone == false )
				{
					if( timer != null && timer.IsTimeOut() )
					{
						Debug.Log("Stop timer");
						timer.ReleaseObject();
						timer = null;
						ReconnectPopup();						
					}
					yield return null;
				}
				if(  timer != null )
				{
					timer.ReleaseObject();
				}								
				if( asset.error != null )
				{
					ReconnectPopup();
					yield break;
				}
				++m_CurrentUpdateIndex;
				m_DownloadSliderValue = m_CurrentUpdateIndex / m_UpdateListCount;
			}
		}		
	}

	IEnumerator InitBasicResource()
	{
		Loading.Create( "Initialize Resource..." );
		
		bool successPatch = true;

		foreach( KeyValuePair<string, PatchCatalogue> pair in m_patchBasicLoadResourceList )
		{
			if( m_AssetBasicResourceList.ContainsKey( pair.Key ) == false )
			{
				NetTimer timer = NetTimer.Create();	
				
				using( WWW asset = WWW.LoadFromCacheOrDownload( pair.Value.assetURL , pair.Value.assetVer ) )
				{
					while( asset.isDone == false )
					{
						if( timer.IsTimeOut() )
						{
							timer.ReleaseObject();
							ReconnectPopup();	
							yield break;
						}
						yield return null;
					}
				
					timer.ReleaseObject();
				
					if( asset.error != null )
					{						
						ReconnectPopup();
						yield break;
					}
				
					// Cache  Error
					if( asset.assetBundle == null )
					{
						Caching.CleanCache();
						ReconnectPopup();
						yield break;	
					}
					
					m_AssetBasicResourceList.Add( pair.Key, asset.assetBundle );
				}
			}
			else
			{
				if( m_AssetBasicResourceList[ pair.Key ] == null )
				{
					Caching.CleanCache();	
					ReconnectPopup();
					yield break;
				}
			}
		}
		m_patchBasicLoadResourceList.Clear();
		m_patchBasicLoadResourceList = null;

		if( successPatch == true )
		{
			isStartCDNDown = false;
			
			if( isSendCDNLog == true )
			{
				Generic_HTTP_Log.CDNDownStart( cdnVersion, cdnStartTime );
				Generic_HTTP_Log.CDNDownEnd( cdnVersion, flowPatchTime );
			}
			
			Localization.instance.SetLanguage();
			CheckLanguageFont();
			isCompletePatchResource = true;
			isStartAssetLoading = false;
		}
		Loading.ReleaseObject();
	}
	IEnumerator CheckRealAssetResource()
	{
		Loading.Create( "Check Real Resource..." );

		int length = m_PatchRealLoadResourceList.Count;
		m_PatchRealLoadResourceList.Clear();
		m_PatchRealLoadResourceList = null;

		if( length < 1 )
		{
			Loading.ReleaseObject();
			yield break;
		}
		
		foreach( KeyValuePair<string, PatchCatalogue> pair in m_PatchCatalogueList )
		{
			if( pair.Value.loadType < PatchLoadType.Load_Basic ) continue;
			
			NetTimer timer = NetTimer.Create();
			using( WWW asset = WWW.LoadFromCacheOrDownload( pair.Value.assetURL , pair.Value.assetVer ) )
			{
				while( asset.isDone == false )
				{
					if( timer.IsTimeOut() )
					{
						timer.ReleaseObject();
						ReconnectPopup();
						yield break;
					}
					yield return null;
				}
			
				timer.ReleaseObject();
			
				// Cache  Error
				if( asset.assetBundle == null )
				{
					NetTimer failTimer = NetTimer.Create();
					using( WWW faileAsset = WWW.LoadFromCacheOrDownload( pair.Value.assetURL , pair.Value.assetVer + 1 ) )
					{
						while( faileAsset.isDone == false )
						{
							if( failTimer.IsTimeOut() )
							{
								failTimer.ReleaseObject();
								ReconnectPopup();
								yield break;
							}
							yield return null;
						}
					
						failTimer.ReleaseObject();

						if( faileAsset.assetBundle == null )
						{
							Caching.CleanCache();
							ReconnectPopup();		
							yield break;	
						}
						faileAsset.assetBundle.Unload(false);
					}	
				}
				else
				{
					asset.assetBundle.Unload(false);
				}
			}
		}	
		Loading.ReleaseObject();
	}
	
	public void CheckLanguageFont()
	{
		switch( CRSystem.instance.m_LanguageType )
		{
		case CRSystem.eLanguageType.th:
			currentLanguageFont.dynamicFont = thaiFont; 
			break;
		case CRSystem.eLanguageType.tr:
			currentLanguageFont.dynamicFont = turkyFont; 
			break;
		default:
			currentLanguageFont.dynamicFont = basicFont; 
			break;
		}
	}
	
	public IEnumerator GetLoadResource( string name )
	{
		if( m_AssetResourceList.ContainsKey( name ) == false )
		{
			if( m_PatchCatalogueList.ContainsKey( name ) == false )
			{
				CrittercismManager.instance.SetBreadcrumb("AssetBundleManager", "GetLoadResource", name );
				yield break;
			}
		
			PatchCatalogue catalogue = m_PatchCatalogueList[name];
			using( WWW asset = WWW.LoadFromCacheOrDownload( catalogue.assetURL , catalogue.assetVer ) )
			{
				yield return asset;
				
				if( m_AssetResourceList.ContainsKey( name ) == false )
				{
					m_AssetResourceList.Add( name, asset.assetBundle );
				}
			}
		}
	}

	void UnloadAssetResourceToBasic( string name )
	{
		if( m_AssetBasicResourceList.ContainsKey( name ) )
		{
			if( m_AssetBasicResourceList[name] != null )
			{
				m_AssetBasicResourceList[name].Unload( false );
			}
			m_AssetBasicResourceList.Remove( name );
		}
	}
	
	void UnloadAssetResource( string name )
	{
		if( m_AssetResourceList.ContainsKey( name ) )
		{
			if( m_AssetResourceList[name] != null )
			{
				m_AssetResourceList[name].Unload( false );
			}
			m_AssetResourceList.Remove( name );
		}
	}
	
	public void UnloadAssetResourceAll()
	{			
		foreach( var index in m_AssetResourceList )
		{
			if( index.Value != null )
			{
				index.Value.Unload(false);
			}
		}
		m_AssetResourceList.Clear();
	}
	
	public AssetBundle GetResourceBasic( string name )
	{
		if( m_AssetBasicResourceList.ContainsKey( name ) )
		{
			return m_AssetBasicResourceList[name];
		}
		return null;
	}
	
	public GameObject GetResourceBasicObject( string assetName, string resourceName )
	{
		if( m_AssetBasicResourceList.ContainsKey( assetName ) )
		{
			AssetBundle asset = m_AssetBasicResourceList[assetName];
			if( asset != null )
			{
				return asset.Load( resourceName, typeof(GameObject) ) as GameObject;
			}
		}
		return null;
	}
		
	public string GetResourceDBFile( string name )
	{
		if( m_DBAes == null )
		{
			m_DBAes = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
		}
		
		if( m_AssetBasicResourceList.ContainsKey( name ) )
		{	
			string json = m_AssetBasicResourceList[name].mainAsset.ToString();
			json = m_DBAes.Decrypt( json );
			UnloadAssetResourceToBasic( name );
			return json;
		}
		return null;
	}
	
	public TextAsset GetResourceTextFile( string name )
	{
		if( m_AssetBasicResourceList.ContainsKey( name ) )
		{
			AssetBundle asset = m_AssetBasicResourceList[name];
			if( asset != null )
			{			
				TextAsset text = asset.Load( name, typeof(TextAsset) ) as TextAsset;
				
				return text;
			}
		}
		return null;
	}
	
	public UIAtlas GetResourceUIAtlas( string assetName, string resourceName )
	{
		if( m_AssetBasicResourceList.ContainsKey( assetName ) )
		{
			AssetBundle asset = m_AssetBasicResourceList[assetName];
			if( asset != null )
			{
				UIAtlas atlas = asset.Load( resourceName, typeof(UIAtlas) ) as UIAtlas;
				
				UnloadAssetResourceToBasic( this.name );
				
				return atlas;
			}
		}
		return null;
	}
	
	public AssetBundle GetResourceBundle( string name )
	{
		if( m_AssetResourceList.ContainsKey( name ) )
		{
			return m_AssetResourceList[name];
		}
		return null;
	}
	
	public GameObject GetResourceGameObject( string assetName, string resourceName )
	{
		if( m_AssetResourceList.ContainsKey( assetName ) )
		{
			AssetBundle asset = m_AssetResourceList[assetName];
			if( asset != null )
			{
				return asset.Load( resourceName, typeof(GameObject) ) as GameObject;
			}
		}
		return null;
	}	
	
	public AudioClip GetResourceAudioClip( string assetName, string resourceName )
	{
		if( m_AssetResourceList.ContainsKey( assetName ) )
		{
			AssetBundle asset = m_AssetResourceList[assetName];
			if( asset != null )
			{
				return asset.Load( resourceName, typeof(AudioClip) ) as AudioClip;
			}
		}
		return null;
	}
	
	public IEnumerator ReserveLoadResourceToGame( MapDataBase.MapType map )
	{
		isCompleteLoading = false;
		UnloadAssetResourceAll();
		yield return StartCoroutine( LoadCarResource() );
		yield return StartCoroutine( LoadMapResource( map ) );

		isCompleteLoading = true;
	}
	
	IEnumerator LoadMapResource( MapDataBase.MapType map )
	{
		yield return StartCoroutine( GetLoadResource( "Background" ) );
		
		MapData mapDB = MapDataBase.instance.GetMapInfo( map );
		int length = mapDB.themeList.Count;
		for( int i=0; i<length; ++i )
		{
			yield return StartCoroutine( GetLoadResource( mapDB.themeList[i].name ) );
		}
		
		length = mapDB.tunnelList.Count;
		for( int i=0; i<length; ++i )
		{
			yield return StartCoroutine( GetLoadResource( mapDB.tunnelList[i]) );
		}
		
	}
	
	IEnumerator LoadCarResource()
	{
		yield return StartCoroutine( GetLoadResource( CRSystem.instance.m_nationalType.ToString() ) );
	}
	
	void RebootApplication()
	{
		OSPlatform.instance.RebootApplication();
	}
	
	void OpenMarketURL()
	{
#if UNITY_IPHONE
		Application.OpenURL(IOSMarketURL);
#else
		Application.OpenURL(AndroidMarketURL);
#endif
	}

	
	struct PatchCatalogue
	{
		public string assetURL;
		public int assetVer;
		public PatchLoadType loadType;
	};

	public enum PatchLoadType
	{
		DataBase,
		StringTable,
		Atlas,
		PlayerEffect,
		Load_Basic,
		Audio,
		Map,
		Car,			
		Boss,
	};

	public enum eConnectCDN
	{
		Turnon,
		Alpha,
		Real,
		Auto,
	};
	
	public delegate void EventHandle_ParamString( string value );
	public event EventHandle_ParamString Event_TitleLoadingStr;
	
	static AssetBundleManager ms_Instance = null;
	public static AssetBundleManager instance
	{
		get
		{
			if( ms_Instance == null )
			{
				GameObject obj = Instantiate( Resources.Load( "AssetBundle/AssetBundleManager" ) ) as GameObject;
				DontDestroyOnLoad( obj );
				ms_Instance = obj.GetComponent<AssetBundleManager>();
				ms_Instance.InitDataSetting();
			}
			return ms_Instance;
		}
	}
	
	public static bool IsMakeInstance()
	{
		if( ms_Instance == null )
		{
			return false;
		}
		return true;
	}

	public string TitleLoadingStr 
	{
		get { return m_TitleLoadingStr ; }
		set 
		{
			m_TitleLoadingStr = value ;
			if (Event_TitleLoadingStr != null) 
			{
				Event_TitleLoadingStr(value);
			}
		}
	}
	string	m_TitleLoadingStr = string.Empty;
	
	void InitDataSetting()
	{
		
		m_PatchCatalogueList = new Dictionary<string, PatchCatalogue>();		
		m_AssetResourceList  = new Dictionary<string, AssetBundle>();
		m_AssetBasicResourceList = new Dictionary<string, AssetBundle>();		
		m_PatchRealLoadResourceList = new Dictionary<string, PatchCatalogue>();
		m_patchBasicLoadResourceList = new Dictionary<string, PatchCatalogue>();
		m_patchUpdateBasicResourceList = new Dictionary<string, PatchCatalogue>();
	}
	
	
	Aes                                    m_DBAes;
	Dictionary<string, PatchCatalogue>     m_PatchCatalogueList;
	Dictionary<string, AssetBundle>        m_AssetResourceList;		// Real
	Dictionary<string, AssetBundle>        m_AssetBasicResourceList; 	// Basic
	Dictionary<string, PatchCatalogue>     m_PatchRealLoadResourceList;
	Dictionary<string, PatchCatalogue>     m_patchBasicLoadResourceList;
	Dictionary<string, PatchCatalogue>     m_patchUpdateBasicResourceList;

	public string connectServer;
	
	public string httpServerIP;
	public string secureHttpServerIP;
	
	bool  m_IsInitAsset  = false;
	bool  m_IsOpenPopup  = false;
	
	bool isSendCDNLog = false;
	System.DateTime cdnStartTime = new System.DateTime();
	
	string		AndroidMarketURL;
	string		IOSMarketURL;
	
	public float sdkTimeout = 25f;
	public float serverTimeout = 20f;
	public int timeoutCount = 1;
	
	public string		buildDate;

	public string             sdkServer;
	public string			cdnConnectURL;
	public eConnectCDN      CDNServer;
	
	float					m_UpdateListCount = 0.0f;
	float					m_CurrentUpdateIndex = 0.0f;
	
	public bool     		isUsingNonAssetString;
	
	public int				cdnVersion;
	bool					isStartCDNDown = false;
	float                   flowPatchTime = 0.0f;
	
	public bool             isProcessSocialWeb = false;
	
	public int				reviewPoint;
	public bool             isCompleteLoading = false;
	public float            m_DownloadSliderValue = 0.0f;
	public bool             isStartAssetLoading = false;
	public bool             isCompleteCheckingAsset= false;
	public bool             isCompletePatchResource = false;
	public bool				m_IsCleanCache = false;
	public Font             basicFont;
	public Font             thaiFont;
	public Font             turkyFont;
	public UIFont           currentLanguageFont;
	public UIFont           globalLanguageFont;
}
