/*
 * Shows a boss cut-in: it sets the boss sprite, waits 0.3 s, slides the cut-in into view over 0.3
 * s, holds it for 3 s, then slides it off to the left.
 */
using UnityEngine;
using System.Collections;

public class BossAppearCutin : MonoBehaviour {
	
	private Transform myTrans;
	
	public UISprite cutinImg;
	
	void Awake() {
		myTrans = this.gameObject.transform;
	}
	
	public void AppearCutin(int bossIdx) {
		// The start position is off-screen to the upper right, and the sprite name is
		// "AppearCutin" followed by the boss index.
		myTrans.localPosition = new Vector3 (1200.0f, 600.0f, -150f);
		cutinImg.spriteName = "AppearCutin"+bossIdx;
		
		StartCoroutine(StartCutinAnim());
	}
	
	IEnumerator StartCutinAnim() {
		yield return new WaitForSeconds(0.3f);
		
		TweenPosition.Begin(this.gameObject, 0.3f, new Vector3 (0, 200f, -150f));

		yield return new WaitForSeconds(3.0f);
		
		TweenPosition.Begin(this.gameObject, 0.3f, new Vector3 (-1200.0f, 600.0f, -150f));
	}
}
