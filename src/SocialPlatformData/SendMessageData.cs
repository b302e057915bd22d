/*
 * Bundles a send-message request: the receiving friend, the text and a message type from
 * SocialPlatformDefines. All three setters store values unchecked. The Kakao Android sender reads
 * message and friendInfo.userID from it.
 */
using UnityEngine;
using SocialPlatformData;

namespace SocialPlatformData 
{
	public class SendMessageData
	{
		protected SocialPlatformFriendData m_FriendInfo;
		protected string m_Message;
		protected SocialPlatformDefines.eSendMessageType m_eMessageType;


		public SocialPlatformData.SocialPlatformFriendData friendInfo 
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
		public SocialPlatformDefines.eSendMessageType messageType
		{
			get	
			{
				return m_eMessageType;
			}
			set	
			{
				m_eMessageType = value;
			}
		}
	}
}
