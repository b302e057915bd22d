/*
 * Spawns a left or right effect prefab as a UI child one world unit beside the player's projected
 * screen position. Each effect then grows toward scale (1.2, 1.2, 1) at 4 units per second and is
 * destroyed on arrival. The component runs only while effects remain, and Set re-enables it.
 */
using UnityEngine;
using System.Collections;

public class ChaEffect : MonoBehaviour
{
	public GameObject leftPrefab;
	public GameObject rightPrefab;
	private ArrayList effectList = new ArrayList();
	private Vector3 target = new Vector3( 1.2f, 1.2f, 1.0f );

	void Start()
	{
		enabled = false;
	}

	void Update()
	{
		Transform ts;
		// The index is not advanced after a removal, since the following effect moves into the
		// same slot.
		for ( int i = 0; i < effectList.Count; )
		{
			ts = ( effectList[i] as GameObject ).transform;
			if ( ts.localScale == target )
			{
				effectList.Remove( effectList[i] );
				DestroyImmediate( ts.gameObject );
			}
			else
			{
				ts.localScale = Vector3.MoveTowards( ts.localScale, target, Time.deltaTime * 4.0f );
				i++;
			}
		}
		
		if ( effectList.Count == 0 )
			enabled = false;
	}

	public void Set( bool isLeft )
	{
		GameObject prefab = null;
		Vector3 pos = Player.instance.mTrans.position;
		if ( isLeft )
		{
			prefab = Instantiate( leftPrefab ) as GameObject;
			GOStatic.SetParent( prefab, gameObject );
			pos.x--;
			Vector3 temp = Camera.mainCamera.WorldToViewportPoint( pos );
			// Viewport coordinates are converted to UI units: x uses activeHeight times the aspect
			// ratio, y uses activeHeight, and z is flattened to zero.
			temp.x *= UIRoot.list[0].activeHeight * ( Screen.width / (float) Screen.height );
			temp.y *= UIRoot.list[0].activeHeight;
			temp.z = 0.0f;
			prefab.transform.localPosition = temp;
		}
		else
		{
			prefab = Instantiate( rightPrefab ) as GameObject;
			GOStatic.SetParent( prefab, gameObject );
			pos.x++;
			Vector3 temp = Camera.mainCamera.WorldToViewportPoint( pos );
			temp.x *= UIRoot.list[0].activeHeight * ( Screen.width / (float) Screen.height );
			temp.y *= UIRoot.list[0].activeHeight;
			temp.z = 0.0f;
			prefab.transform.localPosition = temp;
		}
		effectList.Add( prefab );
		enabled = true;
	}
}
