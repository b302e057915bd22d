/*
 * Base record for the user, friend and system data types: a user ID, nickname and profile image
 * URL as plain properties.
 */
using UnityEngine;

namespace SocialPlatformData
{
	/// <summary>
	/// User data element.
	/// </summary>
	public class UserDataElement
	{
		//ID
		protected string m_UserID;
		//NickName
		protected string m_NickName;
		//ProfileImageURL
		protected string m_ProfileImageUrl;

		// Constrcutor
		public UserDataElement() { }

		/// <summary>
		/// Sets only these three fields back to null; fields declared in derived classes stay
		/// unless a subclass overrides this.
		/// </summary>
		public virtual void Reset()
		{
			m_UserID = null;
			m_NickName = null;
			m_ProfileImageUrl = null;
		}



		public string userID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
			}
		}

		public string nickName
		{
			get
			{
				return m_NickName;
			}
			set
			{
				m_NickName = value;
			}
		}

		public string profileImageUrl 
		{
			get
			{
				return m_ProfileImageUrl;
			}
			set
			{
				m_ProfileImageUrl = value;
			}
		}



	}

}
