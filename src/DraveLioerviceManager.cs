/*
 * SecurityInfoData starts a coroutine that asks SocialPlatform for user info while a Loading
 * indicator is shown, waiting through a ResponseSyncReciver with a timeout. The outcome is only
 * written to the debug log when debug logging is on, and the infoData argument is only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DraveLioerviceManager : MonoBehaviour
{

	private static DraveLioerviceManager m_Instance = null;

	public static DraveLioerviceManager instance
	{
		get {
			if( m_Instance == null ) {
				m_Instance = new DraveLioerviceManager();
			}
			return m_Instance;
		}
	}
	
	/// <summary>
    /// Android 버전 유저보안을 위한 데이타
	/// </summary>
	public void SecurityInfoData( string infoData ) {

		if(Glocalization.instance.spec.isDebugLog){
			Debug.Log("abc SecurityInfoData call =" + infoData);
		}

		// StartCoroutine needs this component to sit on an active GameObject.
		StartCoroutine( DraveLioecurityProcess(  ));		
	}

	IEnumerator DraveLioecurityProcess() {

		while( true ) {

			ResponseResult stepResult = new ResponseResult();
			// 소셜 데이터 / 로그인 정보 요청 
			yield return StartCoroutine( SocialDataLoading_GetUserInfo( stepResult ) );
			// The loop body runs once; break leaves right after the user info step.
			break;		

		}


		if(Glocalization.instance.spec.isDebugLog){
			Debug.Log("abc DraveLioecurityProcess() end");
		}

	}


	IEnumerator SocialDataLoading_GetUserInfo( ResponseResult stepResult ) {

		string stringCode = SocialPlatformDefines.eStringCode.Social_WaitGetUserInfo.ToString();
		Loading.Create( stringCode, new object[0] );

		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetUserInfo( Reciver.responseHandle );
		// WaitForReciveTimer stores a TimeOver failure if the SDK does not answer in time, so
		// result is not null after this.
		yield return StartCoroutine( Reciver.WaitForReciveTimer() );

		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();		
		// The indicator is released before the result is checked, on both outcomes.
		Loading.ReleaseObject();

		if( result.isSuccess ) {
			if(Glocalization.instance.spec.isDebugLog){
				Debug.Log("abc SecurityInfoData == isSuccess");
			}

		}else{

			if(Glocalization.instance.spec.isDebugLog){
				Debug.Log("abc SecurityInfoData == isFalse");
			}

		}

	}
}
