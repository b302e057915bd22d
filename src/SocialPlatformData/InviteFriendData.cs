/*
 * Holds the friend to invite and the message text; both properties are plain fields with no
 * checks.
 */
using UnityEngine;

namespace SocialPlatformData
{
	public class InviteFriendData
	{
		protected SocialPlatformFriendData m_FriendInfo;
		protected string m_Message;

		public SocialPlatformFriendData friendInfo 
		{
			get 	
			{
				return m_FriendInfo;
			}
			set	
			{
				m_FriendInfo = value;
			}
		}

		public string message
		{
			get	
			{
				return m_Message;
			}
			set	
			{
				m_Message = value;
			}
		}
	}
}
