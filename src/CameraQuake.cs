/*
 * Shakes the camera for 0.2 s once Quake enables it, jittering its local position by up to 0.1 on
 * x and y around a pivot. Afterward it restores the pivot and disables itself.
 */
using UnityEngine;

public class CameraQuake : MonoBehaviour {

	Transform				mTrans;



	float elapsedTime = 0.0f;


	Vector3 origPos;

	void Awake()
	{
		mTrans = transform;

		origPos = mTrans.localPosition;
	}

	void Start()
	{
		enabled = false;
	}

	void Update()
	{
		// While the camera rotation plays, frames neither jitter nor count toward the 0.2 s.
		if (enabled == false || Player.instance.isPlayCameraRotate)
			return;

		mTrans.localPosition = origPos + new Vector3( CustomRandom.Range( -0.1f, 0.1f) ,CustomRandom.Range( -0.1f, 0.1f) ,0);

		elapsedTime += Time.deltaTime;
		if( elapsedTime >= 0.2f )
		{
			enabled = false;
			elapsedTime = 0.0f;
			mTrans.localPosition = origPos;
		}
	}

	public void Quake()
	{
		if( Player.instance.isChangeBossCamera )
			return;

		enabled = true;
	}

	public void SetPivotPosition( Vector3 pos )
	{
		origPos = pos;
	}
}
