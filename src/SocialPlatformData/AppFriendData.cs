namespace SocialPlatformData 
{
    namespace DraveLio360
    {
		/// <summary>
		/// App friend that also stores a phone number.
		/// </summary>
		internal class AppFriendData : SocialPlatformFriendData
		{
			protected string m_PoneNumber;
			
			
			public AppFriendData()
			{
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
