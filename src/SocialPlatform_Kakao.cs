/*
 * Kakao platform that creates its own Android plugin sender in _CreatePluginSender and keeps a
 * typed reference to it. It also declares a Kakao-only request command enum.
 */
using UnityEngine;
using SocialPlatformData;

public class SocialPlatform_Kakao : SocialPlatform
{
	protected SocialPlatformPluginSender_Kakao_Android m_KakaoPluginSender = null;

	public SocialPlatform_Kakao()
	{
	}

	protected override ISocialPlatformPluginSender _CreatePluginSender()
	{
		m_KakaoPluginSender = new SocialPlatformPluginSender_Kakao_Android();
		return m_KakaoPluginSender;
	}	
	
	public enum eKakaoCurrentRequestCommand
	{
		Command_SendPaymentInfo = 0,
		
		MaxCount,
	}	
}
