/*
 * Typed access to the shared base HTTP instance.
 */
using UnityEngine;

public class HTTP : Generic_HTTP
{
	public static new HTTP instance
	{
		get
		{
			// The as cast gives null when the base instance is not an HTTP.
			return Generic_HTTP.baseInstance as HTTP;
		}
	}
	
	override protected void Init()
	{
		base.Init();
	}
}
