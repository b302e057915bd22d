/*
 * Loads a scene asynchronously inside a coroutine, calling one hook before the load starts and
 * another once it completes. The singleton is a UnitySceneLoader_Custom on a GameObject kept
 * across scene loads, so that subclass's hook overrides are the ones that run.
 */
using UnityEngine;
using System.Collections;

public class UnitySceneLoader : MonoBehaviour
{
	private static UnitySceneLoader    ms_Instance = null;

	public static UnitySceneLoader instance {
		get {
			if(ms_Instance == null) {
				GameObject go = new GameObject("UnitySceneLoader");			
				DontDestroyOnLoad(go);				
				ms_Instance = go.AddComponent<UnitySceneLoader_Custom>();
			}

			return ms_Instance;
		}		
	}

	public IEnumerator LoadLevel(string level)
	{
		_OnPrepareLoadLevel(level);

		AsyncOperation async = Application.LoadLevelAsync(level);
		// Yielding the AsyncOperation resumes the coroutine only after the scene has finished
		// loading.
		yield return async;

		if(Glocalization.instance.spec.isDebugLog){
			Debug.Log("UnitySceneLoader.Loading complete");
		}
		
		_OnCompleteLoadLevel(level);
	}

	protected virtual void _OnPrepareLoadLevel(string level) { }
	protected virtual void _OnCompleteLoadLevel(string level) { }
}
