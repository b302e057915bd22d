/*
 * Spawns a left or right effect prefab as a UI child placed beside the player's screen position,
 * then grows its scale toward (1.2, 1.2, 1) at 4 units per second. Each effect is destroyed once
 * it reaches that scale. Set enables the component, and Update disables it when the list empties,
 * so per-frame work happens only while effects exist.
 */
using UnityEngine;
using System.Collections;

public class ChaChaEffect : MonoBehaviour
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
		// i advances only when an effect is kept, because Remove shifts the next effect into slot
		// i.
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
			// The effect is placed 3 world units to the side and 2 below the player before
			// projecting.
			pos.x -= 3;
			pos.y -= 2;
			Vector3 temp = Camera.mainCamera.WorldToViewportPoint( pos );
			// Viewport x in 0..1 is scaled to UI units; with activeHeight 720 on a 16:9 screen, x
			// 0.5 gives 0.5 × 1280 = 640.
			temp.x *= UIRoot.list[0].activeHeight * ( Screen.width / (float) Screen.height );
			temp.y *= UIRoot.list[0].activeHeight;
			temp.z = 0.0f;
			prefab.transform.localPosition = temp;
		}
		else
		{
			prefab = Instantiate( rightPrefab ) as GameObject;
			GOStatic.SetParent( prefab, gameObject );
			pos.x += 3;
			pos.y -= 2;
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
