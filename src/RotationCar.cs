using UnityEngine;

public class RotationCar : MonoBehaviour
{
	private Transform customTransform;
	public float	rotation;
	public float	delayTime;
	// Use this for initialization
	void Start()
	{
		customTransform = transform;
	}
	// Update is called once per frame
	void Update()
	{
		// The car starts spinning only after the delay has elapsed.
		if( delayTime > 0.0f )
		{
			delayTime -= Time.deltaTime;
			return;
		}
		// The spin is in degrees per second around the world up axis.
		customTransform.Rotate(Vector3.up, Time.deltaTime * rotation);
	}
}
