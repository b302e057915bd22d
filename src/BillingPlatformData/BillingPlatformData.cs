/*
 * Plain request payloads that the factories build and BillingPlatform passes on to the plugin
 * sender; the purchase, gift and result types all share PurchaseItemData.
 */
namespace BillingPlatformData
{
    public class InitializeData
    {
        public InitializeData()
        {
        }
    }

    /// <summary>
    /// Item fields carried by purchases and gifts; only itemCode is filled by the shown factories,
    /// while the transaction fields and amount keep their defaults (null and 0).
    /// </summary>
    public class PurchaseItemData
    {
        public PurchaseItemData()
        {
        }
        protected string m_ItemCode;
        public string itemCode { get { return m_ItemCode; } set { m_ItemCode = value; } }

        protected string m_transactionId;
        public string transactionId { get { return m_transactionId; } set { m_transactionId = value; } }
        protected string m_transactionData;
        public string transactionData { get { return m_transactionData; } set { m_transactionData = value; } }
        protected int m_amount;
        public int amount { get { return m_amount; } set { m_amount = value; } }
    }

    public class PurchaseData
    {
        public PurchaseData()
        {
        }
        /// <summary>
        /// Created with the payload and exposed only through a getter, so callers fill it in place,
        /// for example param.itemData.itemCode = itemCode.
        /// </summary>
        protected PurchaseItemData m_ItemData = new PurchaseItemData();
        public PurchaseItemData itemData { get { return m_ItemData; } }
    }

    public class PurchaseSendPresentData
    {
        public PurchaseSendPresentData()
        {
        }

        protected string m_TargetIdentity;
        protected string m_ReciveAcountSeq;

        protected PurchaseItemData m_ItemData = new PurchaseItemData();
        public PurchaseItemData itemData { get { return m_ItemData; } }

        /// <summary>
        /// Holds the receiving account sequence that the factories set from their targetSequence
        /// argument.
        /// </summary>
        public string reciveAcountSeq { get { return m_ReciveAcountSeq; } set { m_ReciveAcountSeq = value; } }
    }


    public class ChangeStoreData
    {
        public ChangeStoreData()
        {
        }

        /// <summary>
        /// Starts as an empty string, so a store change sent without setting storeType carries ""
        /// rather than null.
        /// </summary>
        protected string m_StoreType = string.Empty;
        public string storeType { get { return m_StoreType; } set { m_StoreType = value; } }
    }
}
