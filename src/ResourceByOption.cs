/*
 * Loads a Resources asset, preferring a "_Low" suffixed variant when the quality setting is Low
 * and falling back to the plain path when that variant does not load.
 */
using UnityEngine;

public class ResourceByOption
{
	public static Object Load( string _originPath)
	{				
		Object result = Resources.Load( Name(_originPath) );
		
		return ( result) ? result : Resources.Load(_originPath);
	}
	
	public static string Name( string _originName)
	{		
		string resultName = _originName;		
	
		if( CRSystem.QualityChecker.IsQuality(PlayOption.eQuality.Low) )
			resultName += "_Low";
		
		return resultName;
	}	
	
}
