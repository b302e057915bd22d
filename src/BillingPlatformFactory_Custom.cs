using UnityEngine;

/// <summary> 빌링 플랫폼 팩토리 </summary>
public class BillingPlatformFactory_Custom : BillingPlatformFactory
{
    // 생성자
    public BillingPlatformFactory_Custom() : base()
    {
    }

    /// <summary> 오브젝트 생성 </summary>
    public override BillingPlatform CreatePlatform()
    {
        // Every build gets the editor billing platform here; no device store platform is ever
        // chosen by this factory.
        return new BillingPlatform_Editor();
    }

    public override BillingPlatformData.InitializeData CreateInitializeData()
    {
        BillingPlatformData.InitializeData data = new BillingPlatformData.InitializeData();
        return data;
    }

    /// <summary> 아이템 구매 명령 데이터 생성 </summary>
    public override BillingPlatformData.PurchaseData CreatePurchaseData(string itemCode)
    {
        // The null start is overwritten at once, so callers always receive a fresh object whose
        // itemData already holds the code.
        BillingPlatformData.PurchaseData data = null;

        data = new BillingPlatformData.PurchaseData();
        data.itemData.itemCode = itemCode;

        return data;
    }

    public override BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData(string itemCode, string targetSequence)
    {
        BillingPlatformData.PurchaseSendPresentData data = null;

        data = new BillingPlatformData.PurchaseSendPresentData();
        data.itemData.itemCode = itemCode;
        // The target sequence names the receiving account for the gift purchase; it is passed
        // through unchecked.
        data.reciveAcountSeq = targetSequence;

        return data;
    }
}
