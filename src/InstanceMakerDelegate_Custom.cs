/*
 * Substitutes custom subclasses when OSPlatformProcessInvoker or SetupStartupGameObject is
 * requested, and otherwise defers to the base factory.
 */
using UnityEngine;


public class InstanceMakerDelegate_Custom : InstanceMakerDelegate
{
	public override T MakeInstance<T>()
	{
		System.Type object_type = typeof(T);
		T obj;
		obj = default(T);

		if (object_type == typeof(OSPlatformProcessInvoker))
		{
			object obj_type = new OSPlatformProcessInvoker_Custom();
			obj = (T)obj_type;
		}
		if (object_type == typeof(SetupStartupGameObject))
		{
			object obj_type = new SetupStartupGameObject_Custom();
			obj = (T)obj_type;
		}
		
		// A non-null obj means one of the two exact-type checks matched; any other type, including
		// subclasses of those two, goes to the base.
		if(null != obj)
			return obj; 
	
		return base.MakeInstance<T>();
	}

	public override T MakeGameObject<T>(GameObject parent, bool dontDestroyOnLoad)
	{
		return base.MakeGameObject<T>(parent, dontDestroyOnLoad);
	}
}
