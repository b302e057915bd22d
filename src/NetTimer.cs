using UnityEngine;

/// <summary>
/// Frame-driven countdown hosted on its own instantiated prefab. Release it with ReleaseObject, or
/// the object is left behind.
/// </summary>
public class NetTimer : MonoBehaviour 
{
	bool isTimeOut = false;
	bool isStartTime = false;
	
	/// <summary>
	/// The field starts from serverTimeout, and ReSet reloads it on every start.
	/// </summary>
	float limitTime = AssetBundleManager.instance.serverTimeout;

	/// <summary>
	/// Creates a net timer.
	/// </summary>
	public static NetTimer Create()
	{
		GameObject newInstance = GameObject.Instantiate(Resources.Load("UI/Prefabs/NetTimer") as GameObject) as GameObject;
		NetTimer netTimer = newInstance.GetComponent<NetTimer>();
		netTimer.Init();
		return netTimer;
	}
	
	/// <summary>
	/// Creates a net timer with the specified time.
	/// </summary>
	/// <param name="time">Time.</param>
	public static NetTimer Create(float time)
	{
		GameObject newInstance = GameObject.Instantiate(Resources.Load("UI/Prefabs/NetTimer") as GameObject) as GameObject;
		GameObject.DontDestroyOnLoad(newInstance);
		NetTimer netTimer = newInstance.GetComponent<NetTimer>();
		netTimer.Init();
		// Set after Init so the custom limit wins. A later ReSet restores serverTimeout.
		netTimer.limitTime = time;
		return netTimer;
	}
	
	public void ReleaseObject()
	{
		isStartTime = false;
		
		if (gameObject != null) {
			GameObject.DestroyImmediate(gameObject);
		}
	}
	
	private void Init()
	{
		ReSet();
	}
	
	/// <summary>
	/// Determines whether this instance is time out.
	/// </summary>
	/// <returns><c>true</c> if this instance is time out; otherwise, <c>false</c>.</returns>
	public bool IsTimeOut()
	{
		return isTimeOut;
	}
	
	public void ReSet()
	{
		isTimeOut = false;
		limitTime = AssetBundleManager.instance.serverTimeout;
		isStartTime = true;
	}
	
	void Update()
	{
		if (isStartTime) {
			// Counts down with scaled time, so a timeScale of 0 stops the timeout. Example: with a
			// 10 s limit at 30 fps it fires after about 300 frames.
			limitTime -= Time.deltaTime;
			
			if (limitTime < 0.0f) {
				isStartTime = false;
				// Latches until ReSet. The timer stops counting once it fires.
				isTimeOut = true;
			}
		}
	}
}
