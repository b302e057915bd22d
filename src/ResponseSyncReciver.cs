/*
 * Turns callback APIs into coroutine waits. A platform call is given responseHandle, whose
 * callback stores the ResponseResult. Meanwhile a coroutine polls once per frame with
 * WaitForRecive or WaitForReciveTimer until the result is set. Each instance lives on its own
 * GameObject that survives scene loads until DestroyInstance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResponseHandle
{
	public delegate void Handle( ResponseResult result );
}

public class ResponseSyncReciver : MonoBehaviour
{
	ResponseHandle.Handle m_ResponseHandle;
	ResponseResult m_ResultData;

	public static ResponseSyncReciver MakeInstance() {
		GameObject go = new GameObject( "ResponseSyncReciver" );
		go.AddComponent( typeof(ResponseSyncReciver) );
		DontDestroyOnLoad( (UnityEngine.Object)go );

		ResponseSyncReciver responseReciver = go.GetComponent<ResponseSyncReciver>();
		return responseReciver;
	}
	
	public void DestroyInstance() {
		if( gameObject != null ) {
			DestroyImmediate( gameObject );
		}
	}

	public void Clear() {
		m_ResultData = null;
	}
	
	void Awake() {
		// Awake runs during AddComponent, so the handle exists before MakeInstance returns.
		m_ResponseHandle = new ResponseHandle.Handle( OnResponseHandle );
	}

	/// <summary>
	/// There is no timeout, so this waits for as long as the callback does not come.
	/// </summary>
	public IEnumerator WaitForRecive() {
		for( ; ; ) {
			yield return null;
			if( m_ResultData != null ) {
				break;
			}
		}
	}
	
	public IEnumerator WaitForReciveTimer() {
		NetTimer timer = NetTimer.Create( AssetBundleManager.instance.sdkTimeout );
		for( ; ; ) {
			if( timer.IsTimeOut() ) {
				// A timeout writes a TimeOver failure so result is non-null when the wait ends.
				m_ResultData = new ResponseResult();
				m_ResultData.InitFail( "TimeOver", null );
				break;
			}

			yield return null;
			if( m_ResultData != null ) {
				break;
			}
		}
		timer.ReleaseObject();
	}

	void OnResponseHandle( ResponseResult resultData ) {
		m_ResultData = resultData;
	}

	public ResponseResult result {
		get  { return m_ResultData; }
	}
	
	public ResponseHandle.Handle responseHandle {
		get  { return m_ResponseHandle; }
	}
}
