/*
 * Wraps a Java class binding as a lazily created singleton and fetches Java objects from it by
 * field name. The class name comes from Glocalization.instance.androidUnityPlayerClass. The first
 * read of instance constructs the object and runs StartUp, which creates the binding.
 * GetStaticObject then reads a static field and GetMemberObject reads a field through that
 * binding. Both log an error when the lookup gives null and still return it. The finalizer
 * disposes the binding.
 */
using UnityEngine;
using SocialPlatformData;

/// <summary>
/// // Java의 com.unity3d.player.UnityPlayerActivity 에 대한 클래스이다.
/// </summary>
public class JavaPluginMainActivity
{
	protected AndroidJavaClass m_JavaMainClass;    // Java의 com.unity3d.player.UnityPlayerActivity에 대한 binding

	protected static JavaPluginMainActivity ms_Instance = null;
	public static JavaPluginMainActivity instance {
		get {
			if (ms_Instance == null) {
				ms_Instance = new JavaPluginMainActivity ();
				// StartUp runs before instance returns, so callers never see the object without
				// its binding attempt.
				ms_Instance.StartUp ();
				if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("lss JavaPluginsManiActivity"); }
			}

			return ms_Instance;
		}
	}

	~JavaPluginMainActivity ()
	{
		m_JavaMainClass.Dispose ();
	}

	protected void StartUp ()
	{
		if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("lss JavaPluginsManiActivity StartUp()"); }
		// Unity에서 입베이스가 사용하는 Java의 main activity binding8. 현재는 UnityPlayerActivity
		m_JavaMainClass = new AndroidJavaClass (Glocalization.instance.androidUnityPlayerClass);
		if (m_JavaMainClass == null) {
			Debug.LogError ("not found android main class! : " + Glocalization.instance.androidUnityPlayerClass);
			return;
		}
	}


	public AndroidJavaObject GetStaticObject (string objectName)
	{
		AndroidJavaObject outObject = m_JavaMainClass.GetStatic<AndroidJavaObject> (objectName);
		if (outObject == null) {
			Debug.LogError ("not found static object : " + objectName);
		}
		return outObject;
	}

	public AndroidJavaObject GetMemberObject (string objectName)
	{
		AndroidJavaObject outObject = m_JavaMainClass.Get<AndroidJavaObject> (objectName);
		if (outObject == null) {
			Debug.LogError ("not found member : " + objectName);
		}
		return outObject;
	}
}
