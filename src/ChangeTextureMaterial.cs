/*
 * Puts one material from a list on the first skinned mesh renderer found under this object, using
 * the index chosen in the inspector at Start. SetMaterial ignores an empty list or an out-of-range
 * index. When random selection is on, it replaces the requested index with a random one.
 */
using UnityEngine;
using System;

public class ChangeTextureMaterial : MonoBehaviour {

	
	public bool isRandomSelect = false;
	public int selectTexure;
	
	public Material[] materials;
	
	// Use this for initialization
	void Start () {
		SetMaterial( selectTexure );
	}
	
	public void SetMaterial( int index )
	{
		if( materials == null || materials.Length == 0 ) return ;
		if( index < 0 || index >= materials.Length ) return ;
		
		selectTexure = index;
		
		SkinnedMeshRenderer[] skinnedMeshRenderer = GetComponentsInChildren<SkinnedMeshRenderer>();
		
		if( skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0 )
		{
			if( isRandomSelect == true )
			{
				selectTexure = CustomRandom.Range(0, materials.Length );
			}
			else
			{
				if( selectTexure < 0 || selectTexure >= materials.Length )
				{
					Debug.LogWarning ( "not available texture index! (" + selectTexure + ")" );
					selectTexure = 0;
				}
			}
		
			skinnedMeshRenderer[0].material = materials[selectTexure]; 
		}	
	}
}
