using Xunit;

public class ResponseResultTests
{
    // Every plug-in receiver hands its answer on through ResponseResult; callers read it back by type.
    [Fact]
    public void FailedPurchaseCarriesItsDataOnlyUnderItsOwnType()
    {
        var result = new ResponseResult();
        var fail = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.UserCancel, "-1005");
        result.InitFail("BILLING", fail);

        Assert.False(result.isSuccess);
        Assert.Equal("BILLING", result.errorCode);
        Assert.Same(fail, result.GetResultData<BillingProcessorErrorData>());
        Assert.Null(result.GetResultData<BillingPlatformResponseResult.PurchaseFail>());
    }
}
