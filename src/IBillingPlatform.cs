/// <summary>
/// Declares billing operations: initialize, purchase, gift purchase and store change. Each takes a
/// response handle and a matching BillingPlatformData payload.
/// </summary>
public interface IBillingPlatform
{
	void Initialize(ResponseHandle.Handle handle, BillingPlatformData.InitializeData param);
	void Purchase(ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param);
	void PurchaseSendPresent(ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param);
	void ChangeStore(ResponseHandle.Handle handle, BillingPlatformData.ChangeStoreData param);
}
