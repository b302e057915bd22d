namespace SocialPlatformData
{
	namespace DraveLio360
	{
		/// <summary>
		/// S360 전화번호 사용을 위한 Socialplatformdata 확장클래스.
		/// 전화번호 , none앱유저.
		/// </summary>
		internal class NoneAppFriendData : SocialPlatformNoneAppFriendData
		{
			protected string m_PoneNumber;						// s360 전화번호.
			
			public NoneAppFriendData()
			{
			}


			/// <summary>
			/// Invite user key에 대한 게터
			/// </summary>
			/// <returns>The invite user key.</returns>
			public override string GetInviteUserKey()
			{
				// 유저 아이디를 갖고 있다면
				if (!string.IsNullOrEmpty(userID))
				{
					return userID;
				}
				
				// 없으면
				return phoneNumber;
			}

			/// <summary>
			/// Phone Number Getter and setter.
			/// </summary>
			/// <value>The phone number.</value>
			public string phoneNumber
			{
				get 	
				{
					return m_PoneNumber;
				}
				set 	
				{
					m_PoneNumber = value;
				}
			}
		}
	}
}
