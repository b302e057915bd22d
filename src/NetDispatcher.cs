/*
 * Sends query objects to the server over Unity's WWW and fills a result object with the parsed
 * reply, retry state and error flags. Each Dispatch coroutine creates a timer on the result,
 * builds a POST request and polls it every frame against that timer. On a clean reply it decrypts
 * the text and parses it into the query's own reply object. DispatchAsync wraps DispatchSync and
 * hands the finished result to a callback, and system error codes raise a popup that can quit the
 * application.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using NetQuery;
using NetRecive;
using System.IO;
/// <summary>
/// Client => gameServer => gateway => webServer  =(on Network)=>  HTTP.hello
/// Client <= gameServer <= gateway <= webServer  <=(on Network)=  HTTP.callback
/// </summary>
public class NetDispatcher : MonoBehaviour
{
	/// <summary>
	/// Lazily created singleton that lives on its own object across scene loads, so coroutines
	/// started on it survive scene changes.
	/// </summary>
	protected static NetDispatcher ms_Instance = null;
	
	public static NetDispatcher instance
	{
		get {
			if (ms_Instance == null)
			{
				GameObject go = new GameObject("NetDispatcher");				
				GameObject.DontDestroyOnLoad(go);
								
				ms_Instance = go.AddComponent<NetDispatcher>();				
			}		
			
			return ms_Instance;
		}
	}	
	
	public delegate void ResultHandle(NetDispatcherResult result);
	
	
	public enum eHTTPMethodType
	{
		GET=0,
		POST=1,
		MaxCount,
	}
	
	public IEnumerator DispatchSync(NetQueryData queryData, NetDispatcherResult result, bool isCrypto = true)
	{
		// Retries allowed after a timeout; with a count of 2 the request is sent up to three times
		// before isNetOverTime is set.
		int reConnectCount = AssetBundleManager.instance.timeoutCount;

		result.MakeNetTimer();

		while (true) {
			// With no connection it gives up at once, releasing the timer itself because yield
			// break skips the release at the end.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				result.isNetOverTime = true;
				result.ReleaseTimer();
				
				yield break;
			}

			bool isReConnect = false;

			WWW www = _MakeWWW(queryData, isCrypto);
			
			while (!www.isDone) {
				if (result.isTimeOut()) {
					// Restarting the timer gives each retry a full timeout window.
					result.Reset();
					isReConnect = true;
					break;
				}
				
				yield return null;
			}
		
			if (isReConnect) {
				if (Glocalization.instance.spec.isTestLogFile) {
					LogFile.instance.WriteLog("Reconnect Network : " + reConnectCount);
				}
				if (reConnectCount <= 0) {
					result.isNetOverTime = true;
					break;
				}
				reConnectCount--;
			}
			else {
				// On an HTTP error the loop ends without setting reciveData, so the caller sees a
				// network error and no retry happens.
				if (www.error == null) {
					_WWWSuccessProcess(www, queryData, result);
				}

				break;
			}
		}
		
		result.ReleaseTimer();
	}
	
	/// <summary>
	/// Same retry loop as DispatchSync, but the body is the stored offline string, encrypted
	/// whenever a key exists, and retries are not logged.
	/// </summary>
	public IEnumerator DispatchSyncOffline(NetQueryData queryData, NetDispatcherResult result)
	{
		int reConnectCount = AssetBundleManager.instance.timeoutCount;
		
		result.MakeNetTimer();
		
		while (true) {
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				result.isNetOverTime = true;
				result.ReleaseTimer();
				
				yield break;
			}
			
			bool isReConnect = false;
			
			WWW www = _MakeWWWOffline(queryData);
			
			while (!www.isDone) {
				if (result.isTimeOut()) {
					result.Reset();
					isReConnect = true;
					break;
				}
				
				yield return null;
			}
			
			if (isReConnect) {				
				if (reConnectCount <= 0) {
					result.isNetOverTime = true;
					break;
				}
				reConnectCount--;
			}
			else {
				if (www.error == null) {
					_WWWSuccessProcess(www, queryData, result);
				}

				break;
			}
		}
		
		result.ReleaseTimer();
	}
	
	
	/// <summary>
	/// Makes a single attempt with no retries: the reachability check runs before the timer exists,
	/// and a timeout marks the result over time so any late reply is ignored.
	/// </summary>
	public IEnumerator DispatchSyncIgnore(NetQueryData queryData, NetDispatcherResult result)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			result.isNetOverTime = true;
			
			yield break;
		}

		result.MakeNetTimer();
		
		while (true) {
			WWW www = _MakeWWW(queryData, true);
			
			while (!www.isDone) {
				if (result.isTimeOut()) {
					result.isNetOverTime = true;
					break;
				}
				
				yield return null;
			}
			
			if (www.error == null && !result.isNetOverTime) {
				
				
				_WWWSuccessProcess(www, queryData, result);
			}
			break;
		}
		
		result.ReleaseTimer();
	}
	


	public void DispatchAsync(NetQueryData queryData, ResultHandle resultHandle, bool isCrypto)
	{
		StartCoroutine(_DispatchAsync(queryData, resultHandle, isCrypto));
	}
	
	
	public IEnumerator _DispatchAsync(NetQueryData queryData, ResultHandle resultHandle, bool isCrypto)
	{
		NetDispatcherResult result = new NetDispatcherResult();
		yield return StartCoroutine(DispatchSync(queryData, result, isCrypto));
		
		// The handler runs whether or not the request succeeded, so it must inspect the result's
		// flags.
		if (resultHandle != null) {
			resultHandle(result);
		}
	}
	
	
	protected void _WWWSuccessProcess(WWW www, NetQueryData queryData, NetDispatcherResult result)
	{	
		string jsonString;
		// Decryption follows the login state, not the isCrypto flag used when the request was
		// built.
		if (HTTP.instance.isLogin) {
			Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
			jsonString = aes.Decrypt(www.text);
		}
		else {
			jsonString = www.text;
		}		
		
		//text -> JSONObject
		JSONObject jsonData = new JSONObject(jsonString);
		
		NetRecive.NetReciveData data = queryData.GetReciveData;
		data.SetContent(jsonData);
		
		data.PrintReciveData();		
		// Only failed replies are checked, and only the codes handled in CheckSystemError mark the
		// result as a system error.
		if (!data.isSuccess && CheckSystemError(data.errorCode)) {
			result.isSystemError = true;
		}
		
		result.reciveData = data;
	}
	
	
	/// <summary>
	/// Shows an OK popup and waits until the user answers before destroying the temporary receiver.
	/// </summary>
	protected IEnumerator _WWWErrorProcess(WWW www, NetQueryData queryData)
	{
		//Popup error
		ResponseSyncReciver popupSendMessageReciver = ResponseSyncReciver.MakeInstance();
		PopUp.CreateByHandle(PopUp.eStyle.Ok, popupSendMessageReciver.responseHandle,  "OK", string.Empty, "RetryNetworkError");
		
		yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());
		
		popupSendMessageReciver.DestroyInstance();
		
		yield break;
	}
	
	private bool CheckSystemError(string error)
	{
		// For these two codes it flags the login manager when on the Title scene and shows a popup
		// wired to this object's QuitApplication.
		if (error == ErrorCode.SVC_9001.ToString() || error == ErrorCode.SVC_9003.ToString()) { //Update
			
			if (Application.loadedLevelName == "Title") {
				LoginManager.instance.isNetworkSystemError = true;
			}
			PopUp.Create(PopUp.eStyle.Done, this.gameObject, "QuitApplication", string.Empty, error);
			return true;
		}
		return false;

	}
	
	/// <summary>
	/// Its name is passed as a string to the popup in CheckSystemError, so renaming it breaks that
	/// link.
	/// </summary>
	private void QuitApplication()
	{
		OSPlatform.instance.QuitApplication();
	}	
	
	protected WWW _MakeWWW(NetQueryData queryData, bool isCrypto)
	{
		WWW www = null;
		// Only POST requests are built; for any other method this returns null.
		if (queryData.GetHTTPMethod == eHTTPMethodType.POST) {
			byte[] post = null;
			
			post = _BuildPacketStream(queryData.GetPacket, isCrypto);
			
		
			string url = Generic_HTTP.MakeFullURL(queryData.GetQueryURI);
			
			queryData.PrintQueryData(true);
									
			www = new WWW(url, post, HTTP.instance.getHeader(isCrypto));
		}
	
		return www;
	}
	
	protected WWW _MakeWWWOffline(NetQueryData queryData)
	{
		WWW www = null;
		if (queryData.GetHTTPMethod == eHTTPMethodType.POST) {
			byte[] post = null;
			
			post = _BuildPacketStream(queryData._OfflinePostDataString, true);
			
			string url = Generic_HTTP.MakeFullURL(queryData.GetQueryURI);
			
			queryData.PrintQueryData(false);
			
			www = new WWW(url, post, HTTP.instance.getHeader(true));
		}
		
		return www;
	}	
	
	protected byte[] _BuildPacketStream (string queryString, bool isCrypto)
	{
		string key = HTTP.instance.cryptoKey;
		string vector = HTTP.instance.initialVector;
		
		byte[] dataString = null;
		if (isCrypto) {
			//AES
			if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(vector)) {
				isCrypto = false;
				dataString = System.Text.Encoding.UTF8.GetBytes(queryString);
			}
			else {
				Aes aes = new Aes(key, vector);
				
				// The encrypted text, not raw cipher bytes, is UTF-8 encoded into the body.
				string dataStr = aes.Encrypt(queryString);
				
				dataString = System.Text.Encoding.UTF8.GetBytes(dataStr);			
			}
		}
		else {
			dataString = System.Text.Encoding.UTF8.GetBytes(queryString);
		}
		
		return dataString;
	}	
}
