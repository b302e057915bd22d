/*
 * Keeps the HTTP session state and sends requests, with a second singleton that holds received
 * data and handles logout and quitting. Generic_HTTP creates its HTTP subclass on first use and
 * picks server URLs in Init. It stores the account sequence, token, crypto key and IV only in
 * encrypted form through one lazily built Aes and decrypts them on each read. SendPacket encrypts
 * the body when a key and IV are set, builds headers with getHeader and hands the WWW to a
 * caller-supplied coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class Generic_HTTP : MonoBehaviour
{
    // Base Class ------------------------------------------------
	#region Base Class ------------------------------------------------
	public delegate IEnumerator OnRequest( WWW www, GameObject sender );
	public delegate IEnumerator OnRequestEx( WWW www, GameObject sender, HTTP_Recv.ResultHandle resultHandle );

	protected static Generic_HTTP ms_Inst = null;
    /// <summary>
    /// ms_Inst is set before Init runs, so anything inside Init that reaches baseInstance gets this
    /// object instead of creating a second one.
    /// </summary>
    protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP
    {
        GameObject inst = new GameObject("_HTTP_Log_Object");
        DontDestroyOnLoad(inst);

        ms_Inst = inst.AddComponent<InstanceT>();
        ms_Inst.Init();

        return ms_Inst as InstanceT;
    }

	public static HTTP baseInstance
    {
        get
        {
            if (null == ms_Inst)
                CreateInstance<HTTP>();

            return ms_Inst as HTTP;
        }
    }

	protected string secureURL;
	protected string URL;


	#endregion
	// -----------------------------------------------------------------
    
    private string _accountSeq = string.Empty;
    private string _token = string.Empty;
    private string _cryptoKey = string.Empty;
    private string _initialVector = string.Empty;
	private string _preSecurityToken;
	private bool _isLogin;

    public Hashtable hashHeader = new Hashtable();
    public Hashtable hashCrypto = new Hashtable();

	private Aes _aes;

    protected virtual void Init() 
	{
        // The flag decides whether addresses come from Glocalization settings or from
        // AssetBundleManager.
        if(AssetBundleManager.instance.isUsingNonAssetString)
        {
		    secureURL = Glocalization.instance.server.secureHttpServerIP;
		    URL = Glocalization.instance.server.httpServerIP;
        }else
        {
            secureURL = AssetBundleManager.instance.secureHttpServerIP;
            URL = AssetBundleManager.instance.httpServerIP;
        }
	}

	#region Property

	public Aes aes
	{
		get
		{
			// Built once with the parameterless constructor, so every encrypted field below goes
			// through the same instance.
			if( _aes == null )
				_aes = new Aes();

			return _aes;
		}
	}

	public long accountSeq
	{
		get
		{
			// Stored as encrypted decimal text. Example: setting 12345 stores Encrypt("12345"),
			// and reading decrypts "12345" and parses it to 12345. Text that does not parse leaves
			// temp at 0.
			long temp = 0;
			long.TryParse(aes.Decrypt(_accountSeq), out temp);

			return temp;
		}

		set
		{
			_accountSeq = aes.Encrypt( value.ToString() );
		}
	}

	public long token
	{
		get
		{
			long temp = 0;
			long.TryParse(aes.Decrypt(_token), out temp);

			return temp;
		}
		set
		{
			if( aes == null )
			{
                if (Glocalization.instance.spec.isDebugLog)
				    Debug.Log("AES is NULL!!!!!!!!!!!!!!!");
			}
			
			_token = aes.Encrypt( value.ToString() );
		}
	}

	public string preSecurityToken
	{
		get{ return _preSecurityToken; }
		set{ _preSecurityToken = value; }
	}

	public string cryptoKey
	{
		get
		{ 
			// Decrypted on every read, so callers get plain text while the field stays encrypted.
			return aes.Decrypt( _cryptoKey );
		}
		set
		{ 
			_cryptoKey = aes.Encrypt(value);
		}
	}

	public string initialVector
	{
		get
		{ 
			return aes.Decrypt( _initialVector );
		}
		set
		{ 
			_initialVector = aes.Encrypt(value);
		}
	}

	public bool isLogin
	{
		get
		{
			return _isLogin;
		}
		set
		{
			_isLogin = value;
		}
	}

	#endregion
	
	private string GetAppOs()
	{
		// Android gives "Android", iPhone gives "IOS", and every other platform, the Editor
		// included, falls back to "Android".
		if(Application.platform == RuntimePlatform.Android)
			return RuntimePlatform.Android.ToString();
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
			return "IOS";

		return RuntimePlatform.Android.ToString();
	}

	public Hashtable getHeader( bool isCrypto )
	{
		Hashtable table = new Hashtable();
		// SendPacket passes the isCrypto value it actually used, so the media type matches the
		// body.
		if (isCrypto)
		{
			table["Accept"] = "application/crypto+json";
			table["Content-Type"] = "application/crypto+json";

		}else
		{
			table["Accept"] = "application/json";
			table["Content-Type"] = "application/json";
		}
		
		table["AppOs"] = GetAppOs();
		
		table["AppVersion"] = OSPlatform.instance.GetAppVersion();
        table["TimeZone"] = SocialPlatformDataBase.instance.systemData.timezone;
		
		return table;
	}

	public static void PushAccuntSeq(JsonWriter targetJson)
	{
		// The enum member name becomes the JSON field, here "accountSeq", holding the decrypted
		// number.
		targetJson.WritePropertyName(eParameter.accountSeq.ToString());
		targetJson.Write(baseInstance.accountSeq);
	}

	public static void PushToken(JsonWriter targetJson)
	{
		targetJson.WritePropertyName(eParameter.token.ToString());
		targetJson.Write(baseInstance.token);
	}

	public static string MakeFullURL( string url )
	{
        // Plain concatenation with the non-secure base, so url must bring any separating slash
        // itself.
        string fullURL = baseInstance.URL + url;
        return fullURL;
	}

	protected void SendPacket(string url, string data, OnRequest request, GameObject sender, bool isCrypto, string _cryptoKey, string _initalVector)
	{
		byte[] byteValueT = null;
		// 암호화 경우와 일반 경우를 고려- 초기 실패로인한 스킵으로 인한 일반 데이터만을 보낼 경우를 대비
		if( isCrypto )
		{
			if(string.IsNullOrEmpty(_cryptoKey) || string.IsNullOrEmpty(_initalVector))
			{
				// Resetting isCrypto makes getHeader label this plain body as application/json.
				isCrypto = false;
				byteValueT = Encoding.UTF8.GetBytes(data);
			}
			else
			{
				// A fresh Aes keyed with the given key and IV, separate from the in-memory one.
				Aes aes = new Aes(_cryptoKey,_initalVector );
				string encrptedData = aes.Encrypt( data );
				byteValueT = Encoding.UTF8.GetBytes(encrptedData);
			}
		}
		else
		{
			byteValueT = Encoding.UTF8.GetBytes(data);
		}

		WWW www = new WWW( url, byteValueT, baseInstance.getHeader( isCrypto ) );
        if (null == www)
        {
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("SendPacket www is Null Pointer");
        }
		StartCoroutine(request( www, sender ) );
	}

    protected void SendPacket(string url, string data, OnRequest request, GameObject sender, bool isCrypto)
    {
        SendPacket(url, data, request, sender, isCrypto, cryptoKey, initialVector);
    }

	// 쿠폰 URL을 생성해서 반환한다
	public static string CouponUrl( string kakaoId )
	{
		string url = "http://coupon-webview.example/coupon/form?couponReq=/";
		
		// Builds a JSON object holding token and channelId, encrypts it with HTTP.instance's
		// session key and IV, and appends the ciphertext.
		JsonWriter jsonWirter = new JsonWriter();
		
		jsonWirter.WriteObjectStart();
		PushToken(jsonWirter);

		jsonWirter.WritePropertyName("channelId");
		jsonWirter.Write( kakaoId );
		
		jsonWirter.WriteObjectEnd();
		
		Aes aes = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector );
		
		string encrptedData = aes.Encrypt( jsonWirter.ToString() );
		url += encrptedData;
		
		return url;
	}

	/// <summary>
	/// Member names are written via ToString as JSON field names, so renaming one changes what the
	/// server receives.
	/// </summary>
	private enum eParameter
	{
        accountSeq,
		token,
		
		Count
	}

}

//===============================================================================
//===============================================================================
public class Generic_HTTP_Recv : MonoBehaviour
{
    // Base Class ------------------------------------------------
	#region Base Class ------------------------------------------------
    protected static Generic_HTTP_Recv ms_Inst = null;
    protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP_Recv
    {
        GameObject inst = new GameObject("_HTTP_Log_Object");
        DontDestroyOnLoad(inst);

        // Same pattern as Generic_HTTP, with its own ms_Inst and its own persistent GameObject.
        ms_Inst = inst.AddComponent<InstanceT>();
        ms_Inst.Init();

        return ms_Inst as InstanceT;
    }

	public static HTTP_Recv baseInstance
    {
        get
        {
            if (null == ms_Inst)
                CreateInstance<HTTP_Recv>();

            return ms_Inst as HTTP_Recv;
        }
    }

    #endregion
   	// -----------------------------------------------------------------

    protected Hashtable recvData = new Hashtable();
    protected virtual void Init() 
	{

	}

    public object GetRecvData(string key)
    {
       if (recvData.ContainsKey(key)) {
            return recvData[key];
        }
        return null;
    }

    public void RemoveRecvData()
    {
        if (recvData != null)
        {
            recvData.Clear();
        }
    }

	public void RemoveRecvData( string key )
	{
		if( recvData.ContainsKey(key) )
			recvData.Remove( key );
	}

	void Start()
	{

	}

	IEnumerator Logout()
	{
       	// isLogin is cleared only after the logout dispatch finishes and the log entry is written.
       	if (HTTP.instance.isLogin) {
			NetQuery.Logout logout = new NetQuery.Logout();
			logout.Send();

			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(logout, dispatcherResult, true));

			Generic_HTTP_Log.LogOut(PlayerDataBase.instance.accountSeq,PlayerDataBase.instance.nickName,PlayerDataBase.instance.serverSeq);
            HTTP.instance.isLogin = false;
        }
    }

    void UpdateURL()
    {
		// StartCoroutine returns at Logout's first yield, so the logout query is sent but not
		// awaited before the market page opens and the application quits.
		StartCoroutine(Logout());

		string updateURL = string.Empty;
		updateURL = Glocalization.instance.address.marketURL;

		Application.OpenURL(updateURL);
		OSPlatform.instance.QuitApplication( );
    }

    void QuitApplication()
    {
		OSPlatform.instance.QuitApplication( );
    }
}
