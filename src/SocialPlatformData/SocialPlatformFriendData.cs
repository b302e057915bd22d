using UnityEngine;

namespace SocialPlatformData
{
	/// <summary>
	/// Social platform user data element : 사용자 데이타 요소.
	/// </summary>
	public class SocialPlatformFriendData : UserDataElement
	{
		/// <summary>
		/// Defaults to false and true below, so a friend built without platform data counts as
		/// reachable.
		/// </summary>
		protected bool m_IsMessageBlocked = false;		// message를 받을수 있는지.
		protected bool m_IsSentInvitMessage= false;		// invite message를 보냈는지.
		protected bool m_IsSupportedDevice = true;		// 게임이 설치 된 단말에서 message를 수신 할 수 있는지에 대한 값

		/// <summary>
		/// Starts as an empty string rather than null, unlike the fields in the base class.
		/// </summary>
		protected string m_messageUserKey = string.Empty;		// invite message를 보낼때 참조.
		protected string m_GameServerUserID = string.Empty;  // 게임서버 ID.

		public SocialPlatformFriendData()
		{
		}

		public bool isSupportedDevice
		{
			get
			{
				return m_IsSupportedDevice;
			}
			set
			{
				m_IsSupportedDevice = value;
			}
		}
		
		public bool isMessageBlocked
		{
			get
			{
				return m_IsMessageBlocked;
			}
			set
			{
				m_IsMessageBlocked = value;
			}
		}

		public virtual string gameServerUserID
		{
			get
			{
				return m_GameServerUserID;
			}
			set
			{
				m_GameServerUserID = value;
			}
		}

		public bool isSentInvitMessage
		{
			get
			{
				return m_IsSentInvitMessage;
			}
			set
			{
				m_IsSentInvitMessage = value;
			}
		}

		public string messageUserKey
		{
			get
			{
				return m_messageUserKey;
			}
			set
			{
				m_messageUserKey = value;
			}
		}

		public virtual void DebugPrint()
		{
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log (">> FriendData"); }
			// Throws if userID is null, because ToString is called on it.
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log("UserID : "+userID.ToString()+"NickName : "+ nickName); }
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("<< FriendData"); }
		}	
	}
}
