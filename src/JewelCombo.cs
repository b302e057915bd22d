/*
 * Shows a jewel combo count. Play makes the child widgets opaque, sets the number and restarts
 * every child tweener. Update hides the widgets and disables itself 2.5 seconds after the latest
 * Play.
 */
using UnityEngine;

public class JewelCombo : MonoBehaviour
{
	private const float m_MaxShowDelay = 2.5f;
	
	public SortNumericSprite numeric;

	private UIWidget[] widgets;
	private UITweener[] tweeners;
	
	private float m_CurShowDelay;

	void Awake()
	{
		widgets = GetComponentsInChildren<UIWidget>();
		tweeners = GetComponentsInChildren<UITweener>();
	}

	void Start()
	{
		SetEnable( false );
	}

	void Update()
	{
		m_CurShowDelay += Time.deltaTime;
		if(m_CurShowDelay >= m_MaxShowDelay)
			SetEnable( false );
	}

	void SetAlpha( float a )
	{
		a = Mathf.Clamp( a, 0, 1 );
		
		foreach ( UIWidget w in widgets )
		{
			w.alpha = a;
		}
	}

	void SetEnable(bool _enable)
	{
		float a;
		if(_enable)
			a = 1;
		else
			a = 0;
		SetAlpha( a );
		// Resetting the timer here means each new Play restarts the full 2.5 s display window.
		m_CurShowDelay = 0;
		enabled = _enable;
	}

	public void Play( int n )
	{
		SetEnable(true);
		numeric.SetNumericSprite( n );
		
		foreach ( UITweener t in tweeners)
		{
			t.Reset();
			t.Play(true);
		}
	}
}
