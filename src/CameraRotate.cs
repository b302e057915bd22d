/*
 * Orbits the camera around the world origin's Y axis at speed degrees per second while the
 * player's rotate flag is set.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {

	Transform		mTrans;
	public float	speed	= 20.0f;

	void Start()
	{
		mTrans = transform;
	}

	void Update()
	{
		if( Player.instance.isPlayCameraRotate == false )
			return;
		
		mTrans.RotateAround( Vector3.zero, Vector3.up, speed * Time.deltaTime );
	}
}
