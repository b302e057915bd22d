/*
 * Shows an offline icon while OfflineManager reports offline mode, and during that time fades a
 * second icon out and back in again and again. Update starts the fade coroutine whenever the
 * previous cycle has finished. Each state change stops any running cycle and resets it.
 */
using UnityEngine;
using System.Collections;

public class OfflineSignal : MonoBehaviour {
	
	public GameObject offlineIcon;
	public GameObject offlineOffIcon;

	private bool isSignalMotion =false;
	private bool isReadyMotion = true;

	// Use this for initialization
	private void Awake ()
	{
		NGUITools.SetActive(offlineIcon, false);

		OfflineManager.instance.EventHandle_OfflineState += OnChagedOfflineState;
	}

	private void OnDestroy()
	{
		// Unsubscribes only when OfflineManager.isMakeInstance() reports an instance.
		if (OfflineManager.isMakeInstance())	
			OfflineManager.instance.EventHandle_OfflineState -= OnChagedOfflineState;
	}

	private void Update() {
		if(isSignalMotion) {
			if(isReadyMotion) {
				StartCoroutine("OffAnimation");
			}
		}
	}
	
	IEnumerator OffAnimation () {
		// Stays false for the whole 1.2 + 1.2 = 2.4 s cycle, so Update does not start overlapping
		// fades.
		isReadyMotion = false;
		TweenAlpha.Begin(offlineOffIcon, 1.0f, 0.0f);
		yield return new WaitForSeconds(1.2f);
		TweenAlpha.Begin(offlineOffIcon, 1.0f, 1.0f);
		yield return new WaitForSeconds(1.2f);
		isReadyMotion = true;
	}

	private void OnOfflineExplain()
	{
		OfflineExplainPop.Create();
	}

	public void OnChagedOfflineState(bool value)
	{
		StopCoroutine("OffAnimation");
		
		NGUITools.SetActive(offlineIcon, value);

		isSignalMotion = value;
		isReadyMotion = true;
	}

}
