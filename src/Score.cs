using UnityEngine;

/// <summary>
/// 현재 지나온 거리를 계산하여 스코어를 표시.
/// </summary>
public class Score : MonoBehaviour {
	
	private UILabel label;
	// Use this for initialization
	void Awake () {
		label = GetComponent<UILabel>();
	}
	
	void Start () {

	}
	
	void Update () {
        // Shows the display score, for example "1200Pt.", rebuilt every frame.
        label.text = Player.instance.m_dispScore.ToString() + "Pt.";

	}
}
