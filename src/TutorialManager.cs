/*
 * Shows a one-time tutorial popup per message type. The seen flag is stored in PlayerPrefs under
 * the enum name. Show fills the sprite and text, scales the popup up, mutes audio over a few
 * frames and enables Update. Update closes it once the popup itself is selected. Hide restores the
 * volume.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public ButtonHelp[] button;
	public UISprite tutorialSprite;
	public UILabel tutorialLabel;
	
	Localization loc;
	UIWidget[] widgets;
	public enum eMessageType
	{   
		PTTutorial0,
		PTTutorial1,
		PTTutorial2,
		PTTutorial3,
		PTTutorial4,
		PTTutorial5,
		PTTutorial6,
		PTTutorial7,
		PTTutorial8,
		PTTutorial9,
		PTTutorial10,
		PTTutorial91,
		PTTutorial92,
	}
	
	private static int MessageTypeCount = 8;

	void Awake()
	{
		widgets = GetComponentsInChildren<UIWidget>();
		// Starts shrunk so the scale tween in Show grows it to full size.
		transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Hide();
	}

	// Use this for initialization
	void Start ()
	{
		// Update stays off until Show turns it on.
		enabled = false;
		loc = LocalizePool.CreateLocalizeObject();
	}

	// Update is called once per frame
	void Update ()
	{
		if(CRSystem.instance.soundVolume == 1)
		{
			// From volume 1 this reaches 0 after six frames (1/6 per step).
			AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, 0, 1.0f/6.0f);
		}

		if(UICamera.selectedObject == gameObject)
		{
			Hide ();
			enabled = false;
		}
	}

	public void Hide()
	{
		foreach (UIWidget widget in widgets)
		{
			widget.enabled = false;
		}
		
		collider.enabled = false;
		Player.instance.DisableTutorial ();

		TweenScale.Begin (gameObject, 0.1f, new Vector3(0.1f, 0.1f, 1));

		AudioListener.volume = (float)CRSystem.instance.soundVolume;
	}

	public void Show(eMessageType type)
	{
		if(IsSucceedTutorial(type)) return; // 해당 메세지 보신 경우 출력하지 않음.
		foreach(UIWidget widget in widgets)
		{
			widget.enabled = true;
		}
		
		collider.enabled = true;
		tutorialSprite.spriteName = type.ToString ();
		tutorialLabel.text = loc.Get(type.ToString());
		// Clears the selection so a stale selection of this popup cannot close it on the first
		// frame.
		UICamera.selectedObject = null;
		enabled = true;
		Player.instance.EnableTutorial ();

		TweenScale.Begin (gameObject, 0.1f, Vector3.one );

		audio.Play ();

		SetSucceedTutorial(type, true);
		
	}
	
	bool IsSucceedTutorial(eMessageType type)
	{
		return PlayerPrefs.GetInt(type.ToString(), 0) == 1;
	}

	void SetSucceedTutorial(eMessageType type, bool val)
	{
		PlayerPrefs.SetInt((type.ToString ()), val?1:0);
	}

	public void SetDefault()
	{
		// Clears the seen flag by casting the loop index to the enum, starting at PTTutorial0.
		for (int i = 0; i < MessageTypeCount; i++)
		{
			SetSucceedTutorial((eMessageType)i, false);
		}
	}
}
