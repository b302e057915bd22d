/*
 * Scales the attached NGUI widget once at Start to a width of 1280 and a height equal to the
 * root's manual height.
 */
using UnityEngine;

public class BackgroundStretch : MonoBehaviour
{
	UIWidget	widget;
	UIRoot		root;

	void Awake()
	{
		widget	= GetComponent<UIWidget>();
		root	= transform.root.GetComponent<UIRoot>();
	}

	void Start()
	{
		widget.cachedTransform.localScale = new Vector3( 1280.0f, (float)root.manualHeight, 1.0f);		
	}
}
