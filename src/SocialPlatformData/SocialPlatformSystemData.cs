/*
 * Holds four strings describing the device context: local time, time zone, country and language.
 * They sit on top of the shared user fields. Each is a virtual property with a plain getter and
 * setter; nothing here parses or checks the values.
 */
using UnityEngine;

namespace SocialPlatformData
{
	/// <summary>
	/// Social platform system data.
	/// </summary>
	public class SocialPlatformSystemData : UserDataElement
	{
		protected string	m_localtime;
		protected string	m_timezone;
		protected string	m_country;
		protected string	m_language;


		public virtual string country
		{
			get	
			{
				return m_country;
			}
			set	
			{
				m_country = value;
			}
		}

		public virtual string language
		{
			get	
			{
				return m_language;
			}
			set	
			{
				m_language = value;
			}
		}

		public virtual string localtime
		{
			get	
			{
				return m_localtime;
			}
			set	
			{
				m_localtime = value;
			}
		}

		public virtual string timezone
		{
			get	
			{
				return m_timezone;
			}
			set	
			{
				m_timezone = value;
			}
		}
	}
}
