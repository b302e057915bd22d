/*
 * Counts this camera's post-renders and, on the second one, switches every LobbyCamera-tagged
 * camera to clear only depth.
 */
using UnityEngine;

public class TurnOffCameraAfterFirstRender : MonoBehaviour {

	private int m_RenderCounter = 0;
	
	private void OnPostRender()
	{
		// From the third render on it returns early, so the switch happens once.
		if( m_RenderCounter > 1 )
		{
			return;
		}

		++m_RenderCounter;

		if( m_RenderCounter>1)
		{
			GameObject[] objs = GameObject.FindGameObjectsWithTag("LobbyCamera");

			for(int i=0;i<objs.Length;i++)
			{
				Camera kGameObjectCamera = objs[i].GetComponent<Camera>();

				if( kGameObjectCamera )
				{
					kGameObjectCamera.clearFlags = CameraClearFlags.Depth;  //이전 카메라의 영향을 받지 않는다.
				}
			}
		}
	}
}
