using UnityEngine;
using System;

public class NoticeUrl : PopupBase
{
    public UILabel testLabel;


    public bool isDestory;
    public Title title;
	public UICheckbox checkBox;
    public GameObject topLeft, bottomRight;
	public UISprite checkSprite;
	private string m_showKeyValue;
	public string noticeUrl;
	public bool m_IsCheckGabDay;
	private static NoticeUrl ms_Instance = null;
	private void Awake()
	{
		// Hidden at once so nothing shows until _Show runs.
		NNUtil.SetActive(this.gameObject,false);
	}

    void Start()
    {
    }

	void OnCheck()
	{
	}

	public static void Show(string url,string param,bool destroy)
	{
		// The new instance is only used to call SetPopupWithPosition; it is replaced right away by
		// the component on the created object.
		ms_Instance = new NoticeUrl();
		// This overload loads the global rank help prefab, not the web view prefab.
		GameObject obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/UIGlobalRankHelpPopup",new Vector3(0,0,-80));
		ms_Instance = obj.GetComponent<NoticeUrl>();
		ms_Instance.m_IsCheckGabDay = false;
		ms_Instance._Show(url,param);
		ms_Instance.isDestory = destroy;
	}
	public static void Show(string url,bool destroy)
	{
		ms_Instance = new NoticeUrl();
		GameObject obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/WebView",new Vector3(0,0,-80));
		ms_Instance = obj.GetComponent<NoticeUrl>();
		ms_Instance.m_IsCheckGabDay = false;
		ms_Instance._Show(url);
		ms_Instance.isDestory = destroy;
	}
	// keyvalue 하루에 딱 한번만 보여지게하는 기능 체크 외부에서 쓸경우 사용안해도 되... 차후 체크사항이 늘어난다면 그때처리
	public static bool Show(ResponseHandle.Handle handle, string url, string keyValue)
	{
		ms_Instance = new NoticeUrl();
		GameObject obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/WebView",new Vector3(0,0,-80));
		ms_Instance = obj.GetComponent<NoticeUrl>();
		ms_Instance.m_IsCheckGabDay = true;
		ms_Instance.m_ResponseHandle = handle;
		ms_Instance.m_showKeyValue = keyValue;
		// Already shown today: the handler is called with success at once and no view is made, so
		// callers always get their callback.
		if (!ms_Instance.GetGapDay())
		{
			ResponseResult result = new ResponseResult();
			result.InitSuccess();
			ms_Instance.m_ResponseHandle(result);
			ms_Instance.m_ResponseHandle = null;
			return false;
		}
		ms_Instance._Show(url);
		return true;
	}
	private bool GetGapDay()
	{
		// "equal" marks that no date was saved yet, meaning the notice is shown.
		string saveDate = PlayerPrefs.GetString(m_showKeyValue, "equal");
		if (saveDate == "equal")
			return true;
	    // The saved string must parse in the current culture; it was written with the default
	    // DateTime.ToString, so a culture change can make this throw.
	    DateTime saveDataTime = Convert.ToDateTime(saveDate);
	    DateTime now = DateTime.Now;
		// Compares calendar days in local time, so the notice comes back after midnight, not after
		// 24 hours.
		if (saveDataTime.Year != now.Year || saveDataTime.Month != now.Month || saveDataTime.Day != now.Day)
		{
			return true;
		}
	    return false;
	}
    
	ResponseHandle.Handle m_ResponseHandle;

	void OnExit()
    {
		// Saving today's date hides the notice for the rest of the day, only when opened with a
		// key.
		if (m_IsCheckGabDay && checkBox.isChecked)
		{
			DateTime now = DateTime.Now;
			PlayerPrefs.SetString(m_showKeyValue, now.ToString());
		}
		OSPlatformData.DestroyWebViewData destroyData = OSPlatformFactory.CreateDestroyWebViewData(noticeUrl);
		OSPlatform.instance.DestroyWebView(destroyData);

		NNUtil.SetActive(gameObject, false);

		// Cleared after calling so the handler runs only once.
		if(m_ResponseHandle != null)
		{
			ResponseResult result = new ResponseResult();
			result.InitSuccess();
			m_ResponseHandle(result);
			m_ResponseHandle = null;
		}
	}
	
	private void OnWebViewExit()
	{
		// Only popups opened with destroy set are removed here.
		if (isDestory == true)
		{
			OSPlatformData.DestroyWebViewData destroyData = OSPlatformFactory.CreateDestroyWebViewData(noticeUrl);
			OSPlatform.instance.DestroyWebView(destroyData);
			ms_Instance.DestroyObj(gameObject);
		}
	}

	public void _Show(string url)
	{
		noticeUrl = url;
		NNUtil.SetActive(this.gameObject,true);
		Vector3 mp = new Vector3();
		UIRoot uv = transform.root.GetComponent<UIRoot>();
		// Width in UI units follows the screen aspect at the root's fixed height.
		mp.x = uv.activeHeight * ((float)Screen.width/(float)Screen.height);
		mp.y = uv.activeHeight;
		mp.z = 0;
		if ( Glocalization.instance.spec.isDebugLog )
			Debug.Log("mp.x : " + mp.x + "mp.y : " + mp.y);
		// Example at 480 by 320 with active height 320: x 480 gives 1 minus 0.54 = 0.46; y gives 1
		// minus 0.81 = 0.19.
		float scaleX = mp.x/480 - 260/mp.x;
		float scaleY = mp.y/320 - 260/mp.y;
		transform.localScale = new Vector3(scaleX,scaleY,1);
		
        Camera cameraOrthographic = GOStatic.GetCamera(transform);                	


		Vector3 topLeftPos = cameraOrthographic.WorldToScreenPoint(topLeft.transform.position);
		Vector3 bottomRightPos = cameraOrthographic.WorldToScreenPoint(bottomRight.transform.position);

		int x = (int)topLeftPos.x;
		// Screen Y is measured from the bottom, so it is flipped to a top-left origin for the
		// native view.
		int y = Screen.height - (int)topLeftPos.y;
		int width = (int)(bottomRightPos.x - x);
		// Height is the flipped bottom minus the flipped top.
		int height = Screen.height - (int)bottomRightPos.y - y;

		OSPlatformData.CreateWebViewData webViewData = OSPlatformFactory.CreateCreateWebViewData(x, y, width, height, noticeUrl, null);
		OSPlatform.instance.CreateWebView(webViewData);
	}
	public void _Show(string url,string param)
	{
		noticeUrl = url;
		NNUtil.SetActive(this.gameObject,true);
		Vector3 mp = new Vector3();
		UIRoot uv = transform.root.GetComponent<UIRoot>();
		mp.x = uv.activeHeight * ((float)Screen.width/(float)Screen.height);
		mp.y = uv.activeHeight;
		mp.z = 0;

		if ( Glocalization.instance.spec.isDebugLog )
			Debug.Log("mp.x : " + mp.x + "mp.y : " + mp.y);
		float scaleX = mp.x/480 - 260/mp.x;
		float scaleY = mp.y/320 - 260/mp.y;
		transform.localScale = new Vector3(scaleX,scaleY,1);

        Camera cameraOrthographic = GOStatic.GetCamera(transform);


		Vector3 topLeftPos = cameraOrthographic.WorldToScreenPoint(topLeft.transform.position);
		Vector3 bottomRightPos = cameraOrthographic.WorldToScreenPoint(bottomRight.transform.position);
		
		int x = (int)topLeftPos.x;
		int y = Screen.height - (int)topLeftPos.y;
		int width = (int)(bottomRightPos.x - x);
		int height = Screen.height - (int)bottomRightPos.y - y;
		
		OSPlatformData.CreateWebViewData webViewData = OSPlatformFactory.CreateCreateWebViewData(x, y, width, height, noticeUrl, param);
		OSPlatform.instance.CreateWebView(webViewData);
	}
}
