/*
 * Scrolls a material texture each frame by adding rate times frame time to a stored offset.
 */
using UnityEngine;

public class UvTiledAnimation : MonoBehaviour
{		
	public int                 materialIndex            = 0;		
	public Vector2              uvAnimationRate         = new Vector2( 0.0f, 1.0f );	
	public string              textureName              = "_MainTex";
	Vector2                    uvOffset                 = Vector2.zero;

	void LateUpdate()
	{					
		// The offset keeps growing while the renderer is hidden.
		uvOffset += ( uvAnimationRate * Time.deltaTime );				
		if( renderer.enabled )
		{
			renderer.materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );				
		}
	}
}
