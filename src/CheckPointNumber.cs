/*
 * Flashes a number: Play makes every child widget opaque, sets the digits and starts the
 * animation. Update hides them and disables itself once the animation stops.
 */
using UnityEngine;

public class CheckPointNumber : MonoBehaviour
{
	public SortNumericSprite numeric;
	
	private UIWidget[] widgets;

	void Awake()
	{
		widgets = GetComponentsInChildren<UIWidget>();
	}
	
	void Start()
	{
		SetAlpha( 0 );
		enabled = false;
	}

	void Update()
	{
		if ( !animation.isPlaying )
		{
			SetAlpha( 0 );
			enabled = false;
		}
	}

	void SetAlpha( float a )
	{
		a = Mathf.Clamp( a, 0, 1 );
		
		foreach ( UIWidget w in widgets )
		{
			w.alpha = a;
		}
	}

	public void Play( int n )
	{
		SetAlpha( 1 );
		numeric.SetNumericSprite( n );
		animation.Play();
		enabled = true;
	}
}
