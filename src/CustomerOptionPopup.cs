/*
 * Shows one customer-service options popup at a time. Create destroys any earlier popup, spawns
 * the prefab at z = -70 and stores the caller's result handler. The FAQ, inquiry and privacy
 * buttons pass a browse type to CRSystem.OpenBrowser. Closing reports Done and then destroys the
 * popup.
 */
using UnityEngine;

public class CustomerOptionPopup : PopupBase
{
	public static CustomerOptionPopup ms_Instance = null;
		
	//옵션 팝업 생성
	public static CustomerOptionPopup Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		ms_Instance = new CustomerOptionPopup();
		
		GameObject objTemp = null;
		objTemp = ms_Instance.SetPopupWithPosition("UI/Prefabs/CustomerOptionPopup", new Vector3(0,0,-70));

		// The temporary instance is only used to call SetPopupWithPosition. The static reference
		// is then replaced by the component on the spawned object, which is what the buttons act
		// on.
		ms_Instance				= objTemp.GetComponent<CustomerOptionPopup>();
		ms_Instance.m_ResultHandle	= resultHandle;
		return ms_Instance;
	}

	//팝업 닫기
	public static void ReleaseObject()
	{
		if( ms_Instance == null)
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	
	//닫기버튼
	private void OnExit()
	{
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}

	//버튼 FAQ
	private void OnFAQ()
	{
		CRSystem.instance.OpenBrowser(ResolutionPar.CustomerService_BrowseType.FAQ);
	}

	//버튼 문의하기
	private void OnInquiry()
	{
		CRSystem.instance.OpenBrowser(ResolutionPar.CustomerService_BrowseType.INQUIRY);
	}

	//버튼 개인정보
	private void OnPrivacy()
	{
		CRSystem.instance.OpenBrowser(ResolutionPar.CustomerService_BrowseType.PRIVACY);
	}

}
