/*
 * Setup reads the instance property of each platform receiver and discards the value, so only the
 * side effects of those getters matter. The object itself is created through InstanceMaker on
 * first access.
 */
using UnityEngine;

public class SetupStartupGameObject
{
	protected static SetupStartupGameObject ms_Instance = null;

	public static SetupStartupGameObject instance {
		get  {
			if( ms_Instance == null ) {
				ms_Instance = InstanceMaker.instance.MakeInstance< SetupStartupGameObject >();
			}
			return ms_Instance;
		}
	}

	public virtual void Setup() {
		MonoBehaviour component = null;
		component = OSPlatformPluginReciver.instance;
		component = OSPlatformBehaviour.instance;
		component = BillingPlatformPluginReciver.instance;
		component = SocialPlatformPluginReciver.instance;
		component = OSPlatformPluginReciver.instance;
		component = DraveLioervicePluginReciver.instance;
	}
}
