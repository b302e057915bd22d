using UnityEngine;

public class ThirdParytSDKManager
{

	private static ThirdParytSDKManager m_Instance = null;

	public static ThirdParytSDKManager instance
	{
		get {
			if( m_Instance == null ) {
				m_Instance = new ThirdParytSDKManager();
			}
			return m_Instance;
		}
	}


	public enum GrowMobileEvent {
		init,							//게임 최초 설정

		patch,							//패치 완료

		fb_signin,						//페이스북로그인
		g_signin,						//구글로그인

		tutorial,						//튜토리얼완료

		start_mode,						//모드중 하나를 시작한다

		/// <summary>
		/// The amounts are 100, 2000, 12000 and 65000.
		/// </summary>
		shop_trophy_amount,				//샾(트로피구입) - amount(구입양 100,2000,12000,65000)

		invite,							//친구초대	

		gold,

		trophy,

		normal,

		boss,

		timeattack				
	}
	
	/// <summary>
	/// Both arguments are passed through as strings to DraveLioervice.
	/// </summary>
	public void GrowMobileAction( string placement, string quantity ) {
		DraveLioervice.instance.GrowMobile_Action( placement, quantity );
	}
	
	public void GrowMobilePurchase( string currency, string amount ) {
		DraveLioervice.instance.GrowMobile_Purchase( currency, amount );
	}	

	public enum UpsightPlacements {
		app_start,						// 앱 시작

		lobby,							// 로비

		shop_trophy,					// 육성 유니크포인트 상점

		shop_garage,					// 육성 부품 상점

		shop_character,					// 육성 사이드바이크 상점

		shop_tire,						// 육성 타이어 상점

		shop_gold,						// 서바이벌 상점

		friend_add,						// 친구 추가

		finish_stage,					// 스테이지 완료
	}


}
