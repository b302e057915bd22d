/*
 * Extends the shared user fields with a game-server user ID, a message user key and a pin ID, each
 * a virtual plain property. All three start null. The inherited Reset does not clear them.
 */
using UnityEngine;

namespace SocialPlatformData
{
	/// <summary>
	/// Social platform user data.
	/// </summary>
	public class SocialPlatformUserData : UserDataElement
	{
		protected string m_GameServerUserID;
		protected string m_MessageUserKey;
		protected string m_PinID;

		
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

		public virtual string pinID
		{
			get
			{
				return m_PinID;
			}
			set
			{
				m_PinID = value;
			}
		}

		public virtual string messageUserKey
		{
			get
			{
				return m_MessageUserKey;
			}
			set
			{
				m_MessageUserKey = value;
			}
		}
	}
}
