/*
 * Raven-specific billing payloads that add a token and an account sequence to the base initialize,
 * purchase and send-present data. The initialize variant also carries a crypto key and an initial
 * vector string. Each property is a plain get/set over a protected field, and the Raven factory
 * fills these from the HTTP singleton.
 */
using UnityEngine;

namespace BillingPlatformData
{
	public class InitializeData_Raven : InitializeData
	{
		protected long		m_Token;
		protected long		m_AcountSeq;
		protected string	m_CryptoKey;
		protected string	m_InitialVector;
		
		public long token
		{
			get { return m_Token; }
			set { m_Token = value; }
		}
		
		public long acountSeq
		{
			get { return m_AcountSeq; }
			set { m_AcountSeq = value; }
		}
		
		public string cryptoKey
		{
			get { return m_CryptoKey; }
			set { m_CryptoKey = value; }
		}
		
		public string initialVector
		{
			get { return m_InitialVector; }
			set { m_InitialVector = value; }
		}
	}
	
	public class PurchaseData_Raven : PurchaseData
	{
		protected long	m_Token;
		protected long	m_AcountSeq;
		
		public long token
		{
			get { return m_Token; }
			set { m_Token = value; }
		}
		
		public long acountSeq
		{
			get { return m_AcountSeq; }
			set { m_AcountSeq = value; }
		}
	}
	
	public class PurchaseSendPresent_Raven : PurchaseSendPresentData
	{
		protected long	m_Token;
		protected long	m_AcountSeq;
		
		public long token
		{
			get { return m_Token; }
			set { m_Token = value; }
		}
		
		public long acountSeq
		{
			get { return m_AcountSeq; }
			set { m_AcountSeq = value; }
		}
	}
}
