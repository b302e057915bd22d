/// <summary>
/// Declares one result callback for each IBillingPlatform operation, and each callback receives a
/// ResponseResult.
/// </summary>
public interface IBillingPlatformResponse
{
	void Initialize_Response(ResponseResult result);
	void Purchase_Response(ResponseResult result);
	void PurchaseSendPresent_Response(ResponseResult result);
	void ChangeStore_Response(ResponseResult result);
}
