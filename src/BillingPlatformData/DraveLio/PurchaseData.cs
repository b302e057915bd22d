namespace BillingPlatformData.DraveLio
{
    /// <summary>
    /// DraveLio purchase payload adding a numeric transaction ID and billing registration data.
    /// </summary>
    public class PurchaseData : BillingPlatformData.PurchaseData
    {
        protected long m_TransactionID;
        public long transactionID { get { return m_TransactionID; } set { m_TransactionID = value; } }
        
        protected BillRegistResultData  m_BillRegistResultData = new BillRegistResultData();
        public BillRegistResultData billRegistResultData { get { return m_BillRegistResultData; } set { m_BillRegistResultData = value; } }
	}
}
