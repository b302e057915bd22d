using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small shared helpers for the object tree and server times.
/// </summary>
public class GOStatic
{
	/// <summary>
	/// Hangs child under parent, keeping the child's own local position, rotation and scale.
	/// </summary>
	public static void SetParent(GameObject child, GameObject parent)
	{
		Transform trans = child.transform;
		Vector3 localPosition = trans.localPosition;
		Quaternion localRotation = trans.localRotation;
		Vector3 localScale = trans.localScale;

		trans.parent = parent.transform;
		trans.localPosition = localPosition;
		trans.localRotation = localRotation;
		trans.localScale = localScale;
	}

	/// <summary>
	/// The camera whose culling mask draws the layer of the given object; null when none does.
	/// </summary>
	public static Camera GetCamera(Transform trans)
	{
		int layerMask = 1 << trans.gameObject.layer;
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			if ((camera.cullingMask & layerMask) != 0)
			{
				return camera;
			}
		}
		return null;
	}

	static readonly string[] ms_DateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyyMMddHHmmss", "yyyyMMddHHmm" };

	/// <summary>
	/// Reads a server time written in UTC and returns it as a UTC DateTime.
	/// </summary>
	public static DateTime ConvertUtcToDateTime(string utcTime)
	{
		return DateTime.ParseExact(utcTime, ms_DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
	}
}
