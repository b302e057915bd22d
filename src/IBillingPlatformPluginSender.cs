/// <summary>
/// Declares commands sent to a billing plugin without response handles. GetStoreType is the only
/// one that returns a value directly.
/// </summary>
public interface IBillingPlatformPluginSender
{
	void StartUp();
	void Initialize(BillingPlatformData.InitializeData param);
	void Purchase(BillingPlatformData.PurchaseData param);
	void PurchaseSendPresent(BillingPlatformData.PurchaseSendPresentData param);
	string GetStoreType(string itemid, string amount, string appid);
	void ChangeStore(BillingPlatformData.ChangeStoreData param);
	void GetRemainTransaction();
	void ConsumeItems();
}
