namespace SocialPlatformResponseResult
{
	/// <summary>
	/// Result payloads attached to ResponseResult for the social commands.
	/// </summary>
	public class Initialize : ResponseResultData
	{
		protected eSuccessType m_SuccessType;

		public Initialize(eSuccessType type)
		{
			m_SuccessType = type;
		}

		public eSuccessType successType
		{
			get { return m_SuccessType; }
		}
	}

	public class Login : ResponseResultData
	{
		protected eSuccessType m_SuccessType;

		public Login(eSuccessType type)
		{
			m_SuccessType = type;
		}

		public eSuccessType successType
		{
			get { return m_SuccessType; }
		}
	}

	/// <summary>
	/// This adds no members. It only brings the global SendMessageResultData into this namespace
	/// beside the other command results.
	/// </summary>
	public class SendMessageResultData : global::SendMessageResultData
	{
	}
}
