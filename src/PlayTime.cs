using UnityEngine;

public class PlayTime : MonoBehaviour {

	private int fpsCount;
	private float oneSecond;
	// How long fps measured
	private int fps;
	// Calculated FPS
	private UILabel label;

	// Use this for initialization
	void Awake () {
		label = GetComponent<UILabel>();
	}

	void Start() {

	}

	// Update is called once per frame
	void Update () {
		int time = (int)Player.instance.playTime;
		int sec, min, hour;

		// Splits whole seconds, e.g. 3725 gives 1:02:05; hours are not wrapped.
		sec = time % 60;
		time /= 60;
		min = time % 60;
		time /= 60;
		hour = time;


		// fps counter
		oneSecond += Time.deltaTime;
		fpsCount++;
		if(oneSecond >= 1) {
			fps = fpsCount;
			fpsCount = 0;
			// Subtracting one second instead of zeroing keeps the overshoot, so the next window
			// starts late rather than drifting, e.g. 1.02 leaves 0.02.
			oneSecond--;
		}
		
		label.text = string.Format("{0}:{1:00}:{2:00} ({3}:{4})",hour,min,sec,fps,Car.carList.Count);


	}
}
