/// <summary>
/// Abstract-style factory picked once, from the configured billing platform, that creates the
/// matching platform, plugin receiver and request payloads. Each virtual creator returns null here,
/// so a subclass overrides only what its backend needs.
/// </summary>
public class BillingPlatformFactory
{
    protected static BillingPlatformFactory ms_Instance = null;
    public static BillingPlatformFactory instance
    {
        get
        {
            if( ms_Instance == null )
            {
                BillingPlatformFactory factory = null;
                BillingPlatformDefines.eBillingPlatform eType = Glocalization.instance.billingPlatform;

                switch( eType )
                {
                    case BillingPlatformDefines.eBillingPlatform.Raven:
                        factory = new BillingPlatformFactory_Raven();
                        break;
                    case BillingPlatformDefines.eBillingPlatform.Kakao:
                        factory = new BillingPlatformFactory_Kakao();
                        break;
                    case BillingPlatformDefines.eBillingPlatform.DraveLio:
                        factory = new BillingPlatformFactory_DraveLio();
                        break;
                    case BillingPlatformDefines.eBillingPlatform.EditorMode:
                        factory = new BillingPlatformFactory_Editor();
                        break;
                    case BillingPlatformDefines.eBillingPlatform.CustomMode:
                        factory = new BillingPlatformFactory_Custom();
                        break;
                }
                // If the configured value matches no case, MaxCount for example, factory stays
                // null. ms_Instance then stays null as well, so the switch runs again on the next
                // access.
                ms_Instance = factory;
            }
            return ms_Instance;
        }
    }

    /// <summary>
    /// The base versions return null; the editor factory, for example, has no receiver override, so
    /// callers get null from it.
    /// </summary>
    virtual public BillingPlatform CreatePlatform()
    {
        return null;
    }

    virtual public BillingPlatformPluginReciver CreatePluginReciver()
    {
        return null;
    }

	virtual public BillingPlatformData.InitializeData CreateInitializeData()
	{
		return null;
	}

    virtual public BillingPlatformData.PurchaseData CreatePurchaseData(string itemCode)
    {
        return null;
    }

    virtual public BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData(string itemCode,string targetSequence)
    {
        return null;
    }
}
