/*
 * Hides a set of NGUI sprites on Awake. After Play starts the attached animation, it polls each
 * frame until the animation stops, then sends the configured message name to the target object.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {

	public GameObject eventTarget;
	public string callFinishEvent;
	
	bool isPlay;
	public UISprite[] sprite;
	
	// Use this for initialization
	void Awake () {
		UnVisible();
	}
	void Start() 
	{
	}
	
	// Update is called once per frame
	void Update () {
		if( animation == null )
		{
			Debug.LogWarning("[AnimationEvent::Update]animation is null!");
			return ;
		}
		
		// isPlay makes the message go out once per Play call; without it, every frame in which the
		// animation is idle would send the message again.
		if( animation.isPlaying == false && isPlay == true )
		{
			isPlay = false;
						
			if( eventTarget != null )
			{
				eventTarget.SendMessage(callFinishEvent);	
			}
		}
	}
	
	public void Visible()
	{
		foreach( UISprite spr in sprite )
			NGUITools.SetActive(spr.gameObject, true);
	}
	
	public void UnVisible()
	{
		foreach( UISprite spr in sprite )
			NGUITools.SetActive(spr.gameObject, false);
	}
	
	public void Play()
	{
		isPlay = true;
		animation.Play(); 
	}
		
}
