/// <summary>
/// Enumerations shared by the billing code: the backend to load (Global has Raven's value, so it
/// picks the Raven factory), an expansion subtype, and the error codes that failure results carry.
/// </summary>
public class BillingPlatformDefines
{
	public enum eBillingPlatform
	{
		Raven,
		Kakao,
		DraveLio,
		EditorMode,
		CustomMode,
		MaxCount,
		Global = Raven
	}

	public enum eBillingPlatformExpand
	{
		None,
		DraveLio_Original,
		DraveLio_360,
		MaxCount
	}

	public enum eResponseError
	{
		BilingPlatform_ER_0000,
		BilingPlatform_ER_1000,
		BilingPlatform_ER_1001,
		BilingPlatform_ER_1002,
		BilingPlatform_ER_1003,
		BilingPlatform_ER_1004,
		BilingPlatform_ER_1005,
        BilingPlatform_ER_2000,
        BilingPlatform_ER_2005,
        MaxCount
	}
}
