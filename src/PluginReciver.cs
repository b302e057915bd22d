using UnityEngine;


/// <summary>
/// 네이티브에서 Pushmsg등을 받을수 있음.
/// </summary>
public class PluginReciver : MonoBehaviour
{
	/// <summary>
	/// This function's instance is singleton. 
	/// </summary>
	protected static T _MakeInstance<T>(string objectName) where T : PluginReciver
	{
		// The second argument to MakeGameObject is passed as true for every receiver made through
		// here.
		return NNUtil.MakeGameObject<T>(objectName , true);
	}
}
