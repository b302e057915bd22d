/*
 * Scrolls a named texture on one material of this object's renderer. Awake caches the renderer, or
 * logs an error and pauses the editor if there is none. Each LateUpdate, while the renderer is
 * enabled, it adds rate times frame time to a running offset.
 */
using UnityEngine;

public class AnimatedUVs : MonoBehaviour {
	
	// UV animation properties
	public int materialIndex;
	public Vector2 uvAnimationRate = Vector2.zero;
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	private Renderer mRenderer;
	
	void Awake()
	{
		mRenderer = renderer;
		
		if( mRenderer == null )
		{
			Debug.LogError("this object is not included renderer.\nPlease include renderer or remove this script.");
			Debug.Break();
		}
	}
	
	void LateUpdate()
	{
		if( mRenderer.enabled == true )
		{
			// For example, a rate of (0.5, 0) held for 2 seconds gives an offset of (1, 0); the
			// offset keeps growing and is never wrapped here.
			uvOffset += (uvAnimationRate * Time.deltaTime);
			mRenderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}
	
}
