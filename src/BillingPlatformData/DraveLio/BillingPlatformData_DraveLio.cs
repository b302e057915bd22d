/*
 * DraveLio-specific payloads. The send-present data adds a transaction ID and a nested bill
 * registration result. That result holds a transaction ID, a response code, a rate, and app ID,
 * key, name, private key and notify URL strings. All members are plain get/set properties over
 * protected fields.
 */
using UnityEngine;

namespace BillingPlatformData.DraveLio
{
	public class PurchaseSendPresentData : BillingPlatformData.PurchaseSendPresentData
	{
		protected long					m_TransactionID;
		/// <summary>
		/// Created together with the object, so the DraveLio Android sender can read appName, rate,
		/// appID and notifyURL even when nothing was assigned; in that case it gets null strings
		/// and zero.
		/// </summary>
		protected BillRegistResultData	m_BillRegistResultData = new BillRegistResultData();
		
		public long transactionID
		{
			get { return m_TransactionID; }
			set { m_TransactionID = value; }
		}
		
		public BillRegistResultData billRegistResultData
		{
			get { return m_BillRegistResultData; }
			set { m_BillRegistResultData = value; }
		}
	}
	
	public class BillRegistResultData
	{
		protected long		m_TransactionID;
		protected long		m_ResCode;
		protected long		m_Rate;
		protected string	m_AppID;
		protected string	m_AppKey;
		protected string	m_AppName;
		protected string	m_PrivateKey;
		protected string	m_NotifyURL;
		
		public long transactionID
		{
			get { return m_TransactionID; }
			set { m_TransactionID = value; }
		}
		
		public long resCode
		{
			get { return m_ResCode; }
			set { m_ResCode = value; }
		}
		
		public long rate
		{
			get { return m_Rate; }
			set { m_Rate = value; }
		}
		
		public string appID
		{
			get { return m_AppID; }
			set { m_AppID = value; }
		}
		
		public string appKey
		{
			get { return m_AppKey; }
			set { m_AppKey = value; }
		}
		
		public string appName
		{
			get { return m_AppName; }
			set { m_AppName = value; }
		}
		
		public string privateKey
		{
			get { return m_PrivateKey; }
			set { m_PrivateKey = value; }
		}
		
		public string notifyURL
		{
			get { return m_NotifyURL; }
			set { m_NotifyURL = value; }
		}
	}
}
