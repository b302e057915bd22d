// Stands in for NGUI's buttons and inputs (UIButton, UIButtonMessage, UICheckbox, UISlider, UIInput, UICamera): a click is the message NGUI would send.
using UnityEngine;

// [HideInInspector]: null has a meaning here (this object, or no receiver), so the stand-in's scene wiring leaves it null.
public class UIButtonColor : MonoBehaviour
{
	[HideInInspector] public GameObject tweenTarget;

	protected virtual void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}
}

public class UIButton : UIButtonColor
{
	public bool isEnabled = true;
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	[HideInInspector] public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	/// <summary>
	/// Only the OnClick trigger sends a message here. NGUI's UIButtonMessage also sends on hover,
	/// press and double-click.
	/// </summary>
	public void OnClick()
	{
		if (trigger == Trigger.OnClick) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
}

public class UICheckbox : MonoBehaviour
{
	[HideInInspector] public GameObject eventReceiver;
	public string functionName = "OnActivate";
	[HideInInspector] public Transform radioButtonRoot;
	public bool optionCanBeNone;
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (value || optionCanBeNone || radioButtonRoot == null) Set(value); }
	}

	public void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state)
	{
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
				if (other != this && other.radioButtonRoot == radioButtonRoot) other.Set(false);
		}
		if (mChecked == state) return;
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
	}
}

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UIInput : MonoBehaviour
{
	public string text = "";
}

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;
}
