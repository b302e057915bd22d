/// <summary>
/// Editor platform that answers each request synchronously with success and no plugin involved. It
/// first calls the base method so the command and handle are recorded, then builds a result,
/// copying the item code (and, for gifts, the receiving account) from the request. The result goes
/// through the singleton's response handler, so the caller's handle runs before the method returns.
/// GetRemainTransaction and ChangeStore are not overridden, so those calls only record state.
/// </summary>
public class BillingPlatform_Editor : BillingPlatform
{
    override public void Initialize( ResponseHandle.Handle handle, BillingPlatformData.InitializeData param )
    {
		base.Initialize( handle, param );

		ResponseResult result = new ResponseResult();
		result.InitSuccess();

		BillingPlatform.instance.Initialize_Response( result );
    }

    override public void Purchase( ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param )
    {
        base.Purchase( handle, param );

        ResponseResult result = new ResponseResult();
		BillingPlatformResponseResult.Purchase data = new BillingPlatformResponseResult.Purchase();
		data.itemData.itemCode = param.itemData.itemCode;

		result.InitSuccess( data );
        BillingPlatform.instance.Purchase_Response( result );
    }

    override public void PurchaseSendPresent( ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param )
    {
        base.PurchaseSendPresent( handle, param );

        ResponseResult result = new ResponseResult();
        BillingPlatformResponseResult.PurchaseSendPresent data = new BillingPlatformResponseResult.PurchaseSendPresent();
		data.itemData.itemCode = param.itemData.itemCode;
		data.reciveAcountSeq = param.reciveAcountSeq;

		result.InitSuccess( data );
        BillingPlatform.instance.PurchaseSendPresent_Response( result );
    }
}
