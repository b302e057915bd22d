/*
 * Pulses a help button's scale between 1.0 and 1.3 while it is shown. Hiding sets every child
 * widget's alpha to zero and disables the pulse.
 */
using UnityEngine;

public class ButtonHelp : MonoBehaviour {

	private UIWidget[]	widgetList;
	private Transform	mTrans;
	private float		scale	= 1.0f;
	private float		target	= 1.3f;
	
	void Awake()
	{
		widgetList	= GetComponentsInChildren<UIWidget>();
		mTrans		= transform;
		Hide();
	}

	void Start()
	{
	}

	void Update()
	{
		// Scale moves at 1 unit per second, so each half of the pulse takes about 0.3 s.
		scale				= Mathf.MoveTowards( scale, target, Time.deltaTime );
		mTrans.localScale	= new Vector3( scale, scale, 1.0f );

		if( Mathf.Approximately( scale, target ) )
		{
			// Flips the target: at 1.3 it becomes 1.0 + 0 = 1.0, and at 1.0 it becomes 1.0 + 0.3 =
			// 1.3.
			target			= 1.0f + Mathf.Abs( target - 1.3f );
		}
	}

	public void Show()
	{
		foreach( UIWidget widget in widgetList )
			widget.alpha	= 1f;

		enabled				= true;
	}

	public void Hide()
	{
		foreach( UIWidget widget in widgetList )
			widget.alpha	= 0f;

		enabled				= false;
	}
}
