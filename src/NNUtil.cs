using UnityEngine;
using System;

/// <summary>
/// Static helpers for parenting, activating and destroying GameObjects. Most methods return early
/// on a null argument, but SetActive, SetActiveChildren and GetRoot dereference it directly.
/// </summary>
public class NNUtil {

	/// <summary>
	/// Sets the parent.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="resetTrans">If set to <c>true</c> reset trans.</param>
	public static void SetParent(GameObject obj, GameObject parent, bool resetTrans)
	{
		// Returns without effect when either side is null, so the object keeps its current parent.
		if (obj == null || parent == null) {
			return;
		}
		
		Transform t = obj.transform;
		
		// Assigning Transform.parent keeps the world pose, which changes the local values. Saving
		// and restoring them keeps the local pose as it was under the old parent instead.
		if (resetTrans == false)
		{
			Vector3 pos = t.localPosition;
			Quaternion rot = t.localRotation;
			Vector3 scale = t.localScale;
			
			t.parent = parent.transform;
			t.localPosition = pos;
			t.localRotation = rot;
			t.localScale = scale;
		}
		else
		{
			t.parent = parent.transform;
			
			// Parent first, then reset, so the zeroed values are relative to the new parent.
			InitTransform(obj);
		}		 
	}
		
	/// <summary>
	/// Makes the and add child.
	/// </summary>
	/// <returns>The and add child.</returns>
	/// <param name="parent">Parent.</param>
	/// <param name="prefab">Prefab.</param>
	/// <param name="resetTrans">If set to <c>true</c> reset trans.</param>
	public static GameObject MakeAndAddChild(GameObject parent, GameObject prefab, bool resetTrans)
	{
		// A null parent leaves it unparented on the default layer.
		GameObject obj = (GameObject)(UnityEngine.Object.Instantiate(prefab)) as GameObject;	
		
		if (obj != null && parent != null)
		{
			Transform t = obj.transform;
			t.parent = parent.transform;
			
			if (resetTrans)
			{
				InitTransform(obj);
			}
			
			// The layer is copied so that cameras which cull by the parent's layer also render the
			// child.
			obj.layer = parent.layer;
		}

		return obj;
	}
	
	public static void InitTransform(GameObject _obj)
	{
		if (_obj == null)
		{
			return;
		}
		
		Transform t = _obj.transform;
		
		// Local identity: position 0,0,0, no rotation, scale 1,1,1.
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Sets the active.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SetActive(GameObject go, bool state)
	{
		if (state) {
			Activate(go.transform);		
		}
		else{
			Deactivate(go.transform);			
		}		
	}
	
	/// <summary>
	/// Activates t, then stops as soon as any child is already active. Children are recursed into
	/// only when every child is inactive, so a hierarchy that already has an active child keeps its
	/// mix.
	/// </summary>
	static void Activate(Transform t)
	{
		SetActiveSelf(t.gameObject, true);
		
		for (int i = 0, imax = t.childCount; i < imax; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) 
			{
				return;
			}
		}
		
		for(int i = 0, imax = t.childCount; i < imax; i++)
		{
			Transform child = t.GetChild(i);
			Activate (child);
		}
	}	
	
	public static bool GetActive(GameObject go)
	{
		return (go && go.activeInHierarchy);
	}
	
	/// <summary>
	/// Only the object itself is turned off. Children keep their activeSelf, and inactive ancestry
	/// hides them.
	/// </summary>
	static void Deactivate(Transform t)
	{
		SetActiveSelf(t.gameObject, false);
	}
	
	public static void SetActiveSelf(GameObject go, bool state)
	{
		go.SetActive(state);
	}
	
	/// <summary>
	/// Sets the active children.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		
		if (state)
		{
			for (int i = 0, imax = t.childCount; i < imax; i++)
			{
				Transform child = t.GetChild(i);
				Activate(child);
			}
		} else {		
			for (int i = 0, imax = t.childCount; i < imax; i++)
			{
				Transform child = t.GetChild(i);
				Deactivate(child);					
			}
		}		
	}
	
	
	/// <summary>
	/// Destroy the specified _obj.
	/// </summary>
	/// <param name="_obj">Object.</param>
	public static void Destroy(UnityEngine.Object obj)
	{
		// Destroy is deferred to the end of the frame in play mode. Detaching first means that
		// during that frame the object is no longer found under its old parent. Outside play mode
		// Destroy is not allowed, so DestroyImmediate is used.
		if (obj != null) {
			if (Application.isPlaying)
			{
				if (obj is GameObject)
				{
					GameObject go = obj as GameObject;
					go.transform.parent = null;
				}
	
				GameObject.Destroy (obj);			
			}
			else {					
				GameObject.DestroyImmediate (obj);			
			}
		}
	}

	/// <summary>
	/// Destroies the immediate.
	/// </summary>
	/// <param name="obj">Object.</param>
	public static void DestroyImmediate(UnityEngine.Object obj)
	{
		if (obj != null) {
			// In the editor this destroys at once; on device it falls back to the deferred
			// Destroy.
			if (Application.isEditor) {
				GameObject.DestroyImmediate (obj);
			}
			else {				
				GameObject.Destroy (obj);
			}
		}
	}
	
	/// <summary>
	/// Walks up to the topmost transform. An object with no parent is its own root.
	/// </summary>
	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (true)
		{
			Transform p = t.parent;
			if (p == null) {
				break;
			}
			t = p;
		}

		return t.gameObject;
	}
	
	/// <summary>
	/// Finds an object in parent game objects of the component
	/// </summary>
	/// <returns>The in parents.</returns>
	/// <param name="go">Go.</param>
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		
		// Looks on the object itself first, then on each ancestor, and stops at the first match.
		// Returns null when nothing is found.
		object comp = go.GetComponent<T>();
		
		if (comp == null)
		{
			for (Transform t = go.transform.parent; t != null && comp == null; t = t.parent)
				comp = t.gameObject.GetComponent<T>();
		}
		
		return (T)comp;
	}
	
	/// <summary>
	/// Make an Instance of the specified ObjectName and Component.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	public static T MakeGameObject<T>(string objectName, bool dontDestroyOnLoad) where T : MonoBehaviour
	{
		return MakeGameObject<T> (objectName, null, dontDestroyOnLoad);
	}
	
	/// <summary>
	/// Make an Instance of the specified ObjectName and Component with parent transform.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	/// <param name='parent'>Parent transform.</param>
	/// <typeparam name="T">Component Type</typeparam>
	public static T MakeGameObject<T>(string objectName, GameObject parent, bool dontDestroyOnLoad) where T : MonoBehaviour
	{
		// The component is added before the optional reparent. Parenting keeps the new object's
		// default local pose.
		GameObject go = new GameObject(objectName);
		go.AddComponent(typeof(T));
		
		if (dontDestroyOnLoad) {
			GameObject.DontDestroyOnLoad(go);
		}
		
		T component = go.GetComponent<T>();
		
		if (parent != null) {
			NNUtil.SetParent(go, parent, false);
		}
		
		return component;
	}
}
