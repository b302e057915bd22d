/*
 * Holds a non-app friend's phone number and picks the invite key: the user ID when present,
 * otherwise the phone number.
 */
using UnityEngine;

namespace SocialPlatformData.DraveLioFaceBook
{
	internal class NoneAppFriendData : SocialPlatformNoneAppFriendData
	{
		protected string m_PoneNumber;

		public override string GetInviteUserKey()
		{
			if (!string.IsNullOrEmpty(userID))
			{
				return userID;
			}
			return phoneNumber;
		}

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
