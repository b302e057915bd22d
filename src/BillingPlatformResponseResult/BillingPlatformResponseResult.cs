/*
 * Payload types placed in a ResponseResult by the platforms. The success types copy request fields
 * back to the caller, and the fail types carry an error code.
 */
namespace BillingPlatformResponseResult
{
	public class InitializeFail : ResponseResultData
	{
		public BillingPlatformDefines.eResponseError errorCode { get; set; }

	}
	/// <summary>
	/// Its item data is created with the object, so a platform can set itemCode on it directly, as
	/// the editor platform does.
	/// </summary>
	public class Purchase : ResponseResultData
	{
		protected BillingPlatformData.PurchaseItemData m_ItemData = new BillingPlatformData.PurchaseItemData();
		public BillingPlatformData.PurchaseItemData itemData { get { return m_ItemData; } }
	}
	/// <summary>
	/// Unlike the other fail types, the error code here is a free string rather than an
	/// eResponseError value.
	/// </summary>
	public class PurchaseFail : ResponseResultData
	{
		protected string m_eErrorCode;
		public string errorCode { get { return m_eErrorCode; } set { m_eErrorCode = value; } }
	}
    public class GetRemainTransaction : ResponseResultData
	{
		protected BillingPlatformData.PurchaseItemData m_ItemData = new BillingPlatformData.PurchaseItemData();
		public BillingPlatformData.PurchaseItemData itemData { get { return m_ItemData; } }
    }

    public class GetRemainTransactionFail : ResponseResultData
    {
        public BillingPlatformDefines.eResponseError errorCode { get; set; }
    }
    public class PurchaseSendPresent : ResponseResultData
	{
        protected string m_ReciveAcountSeq;
		protected BillingPlatformData.PurchaseItemData m_ItemData = new BillingPlatformData.PurchaseItemData();
		public BillingPlatformData.PurchaseItemData itemData { get { return m_ItemData; } }
        public string reciveAcountSeq { get { return m_ReciveAcountSeq; } set { m_ReciveAcountSeq = value; } }
	}
	public class PurchaseSendPresentFail : ResponseResultData
	{
		public BillingPlatformDefines.eResponseError errorCode { get; set; }
	}
}
