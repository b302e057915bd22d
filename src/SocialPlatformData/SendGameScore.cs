/*
 * Carries one score as a long, starting at zero, with no range checks.
 */
using UnityEngine;

namespace SocialPlatformData
{
	public class SendGameScore
	{
		protected long	m_GameScore = 0;     // 전달할 점수 
		
		public long gameScore { 
			get 
			{ 
				return m_GameScore; 
			} 
			set 
			{ 
				m_GameScore = value; 
			}
		} //gameScore
	}
}
