/*
 * Shows one promotion popup for a car trial above the car-house lobby page. Starting hands off to
 * that page's trial start. Destroying the popup by any route sets CRSystem.IsPromotion to false.
 */
using UnityEngine;

public class ExperiencePopup : PopupBase
{
	static ExperiencePopup ms_Instance;

	LobbyMyCarHouseMainPage m_MyCarRoom;
	
	
	public static ExperiencePopup CreateExperiencePopup(LobbyMyCarHouseMainPage myCarRoom)
	{
		ReleaseObject();
		ms_Instance	= new ExperiencePopup();
		
		GameObject objTemp = null;
		objTemp = ms_Instance.SetPopupWithPosition("UI/Prefabs/ExperiencePopup", new Vector3(0, 0, -20));

		ms_Instance 					= objTemp.GetComponent<ExperiencePopup>();
		ms_Instance.m_MyCarRoom			= myCarRoom;
		
		return ms_Instance;
	}
	
	public static void ReleaseObject()
	{
		if( ms_Instance == null)
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	/// <summary>
	/// Runs on every destruction, whether it comes from OnQuit, OnGameStart or a later Create, so
	/// the promotion flag is cleared each time.
	/// </summary>
	void OnDestroy()
	{
		// 한번 홍보팝업을 닫았다면 더이상 팝업이 뜨지 않도록 원천 차단
		CRSystem.instance.IsPromotion = false;
	}	
	

	//퇴장
	public void OnQuit()
	{
		ReleaseObject();
	}

	// 시작하기 버튼을 누름
	void OnGameStart()
	{
		//홍보팝업 이후 다음화면으로 넘어가도록 강제 실행
		GameObject obj=  GameObject.Find("LobbyMyCarHousePage(Clone)");
		// The lobby page is found again by its clone object name, replacing the page passed to
		// Create.
		m_MyCarRoom =  obj.GetComponentInChildren<LobbyMyCarHouseMainPage>();
		m_MyCarRoom.OnTrialStart();

		ReleaseObject();
	}	
	
}
