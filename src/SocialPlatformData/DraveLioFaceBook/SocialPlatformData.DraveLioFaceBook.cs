/*
 * Extends the app friend record with a phone number kept in a protected backing field.
 */
using UnityEngine;

namespace SocialPlatformData.DraveLioFaceBook
{
	internal class AppFriendData : SocialPlatformFriendData
	{
		protected string m_PoneNumber;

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
