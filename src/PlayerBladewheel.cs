/*
 * Each frame after the game starts, this tests the wheel collider's bounds against every car's
 * bounds and reports overlaps with enemies to the player as blade-wheel clashes. The test is
 * skipped while the player is in nitro, has a positive ebi, or is not in blade-wheel state.
 */
using UnityEngine;


public class PlayerBladewheel : MonoBehaviour
{
	protected Collider mCollider;

	//--------------------------------------------------
	// public
	//--------------------------------------------------
	private void Awake()
	{
		if (mCollider == null)
		{
			// This can also return a collider on this object itself, because
			// GetComponentInChildren checks the object before its children.
			mCollider = GetComponentInChildren<Collider>();
		}
	}

	private void Update ()
	{
		if (!Player.instance.isGameStart){ return; }
		this._OnCollision();
	}

	public void SetShowBladewheel(bool isShow)
	{
		NGUITools.SetActive(gameObject, isShow);
	}

	public Bounds GetBounds()
	{
		Bounds b = this.mCollider.bounds;
		return b;
	}

    /// <summary>
    /// 충돌
    /// </summary>
	private void _OnCollision()
    {
        if( Player.instance.IsNitroState() )  { return; }

        if( Player.instance.ebi > 0.0f ) { return; }

        if( Player.instance.IsBladeWheelState() ==  false ) { return; }
        
        Bounds bounds = this.GetBounds();

        Car hitCar = null;
        for (int i=0; i<Car.carList.Count; ++i)
        {
            // An entry that is the same car as the one examined just before it is skipped.
            if(Car.carList[i] as Car == hitCar){ continue; }

            hitCar = Car.carList[i] as Car;

            Enemy en = hitCar as Enemy;
            if (en && en.resistanceCrash) { continue; }

            Bounds b = hitCar.GetBounds();
            // Only the axis-aligned boxes are compared, so box overlap counts as a hit without
            // mesh contact.
            if (bounds.Intersects(b))
            {
                Car.eType t = hitCar.type;
                switch( t )
                {
                    case Car.eType.Enemy:
                    {
                        Player.instance.ClashProc(hitCar, hitCar.speed, Car.eClashState.BladeWheel);
                    }
                    break;
                }                
            }
        }        
    }
}
