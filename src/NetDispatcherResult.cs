using UnityEngine;
using LitJson;
using NetRecive;

/// <summary>
/// Client => gameServer => gateway => webServer  =(on Network)=>  HTTP.hello
/// Client <= gameServer <= gateway <= webServer  <=(on Network)=  HTTP.callback
/// </summary>
public class NetDispatcherResult
{
	/// <summary>
	/// The timer is a scene object. It exists only between MakeNetTimer and ReleaseTimer.
	/// </summary>
	NetTimer netTimer = null;
	
	protected NetReciveData m_ReciveData = null;
	
	/// <summary>
	/// true : 네트워크 상태 에러.	
	/// </summary>
	public bool isNetOverTime = false;
	
	/// <summary>
	/// 시스템 급한 에러 
	/// server success = false! code != null ==> SystemNetError
	/// network time out.
	/// success = false! code == null
	/// </summary>
	public bool isSystemError = false;
	
	public NetDispatcherResult()
	{
	}

	/// <summary>
	/// No data was received from the network.
	/// </summary>
	public bool isNetError
	{
		get {
			// True only when no reply was parsed. This covers a transport error, a timeout or no
			// connectivity.
			if (m_ReciveData == null && true) {
				return true;
			}
		
			return false;
		}
	}
	
	/// <summary>
	/// 서버 에러  
	/// </summary>
	public bool isSuccess
	{
		get {
			if (m_ReciveData != null && m_ReciveData.isSuccess) {
				return true;
			}
			
			return false;
		}
	}
	
	
	public string errorCode
	{
		get {
			// With no reply the code reads as a lost connection, so callers always get a non-null
			// code to show.
			if (m_ReciveData == null) {
				return ErrorCode.disconnectNetwork.ToString();
			}
			
			return m_ReciveData.errorCode;
		}
	}
	
	/// <summary>
	/// Receives the data.
	/// </summary>
	/// <value>The recive data.</value>
	public NetReciveData reciveData
	{
		get { return m_ReciveData; }
		set { m_ReciveData = value; }
	}
	
	/// <summary>
	/// Returns default(T) when there is no reply or when the reply is not a T.
	/// </summary>
	public T GetReciveData<T>()
	{
		
		object data = m_ReciveData;
		if (data == null) {
			return default(T);
		}		
		
		if (data is T) {
			return (T)data;
		}				
		
		return default(T);
	}	
	
	/// <summary>
	/// Makes the time out.
	/// </summary>
	public void MakeNetTimer()
	{
		if (netTimer == null) {
			netTimer = NetTimer.Create();
		}
	}
	

	/// <summary>
	/// Releases the network timer.
	/// </summary>
	public void ReleaseTimer()
	{
		if (netTimer != null) {
			netTimer.ReleaseObject();
			netTimer = null;
		}
	}
	
	/// <summary>
	/// If net timer exist and timeout
	/// Always Check with exist check.
	/// </summary>
	/// <returns><c>true</c>, if time out was ised, <c>false</c> otherwise.</returns>
	public bool isTimeOut()
	{
		if (netTimer != null) {
			return netTimer.IsTimeOut();			
		}
		
		// With no timer this reports a timeout, so a wait loop cannot spin forever without a
		// timer.
		return true;
	}
	
	public void Reset()
	{
		// Recreates a released timer, otherwise restarts the existing one from the full limit.
		if (netTimer == null) {
			netTimer = NetTimer.Create();
		}
		else {
			netTimer.ReSet();
		}
	}
	
}
