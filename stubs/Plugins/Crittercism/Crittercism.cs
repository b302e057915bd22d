// Stands in for the Crittercism crash-report service: breadcrumbs and the user name go to the debug log.
using UnityEngine;

public class CrittercismManager
{
	public static readonly CrittercismManager instance = new CrittercismManager();

	public void SetBreadcrumb(string owner, string step, string value)
	{
		Debug.Log("[Crittercism] " + owner + " " + step + " " + value);
	}
}

public static class CrittercismAndroid
{
	public static void SetUsername(string name)
	{
		Debug.Log("[Crittercism] user " + name);
	}
}
