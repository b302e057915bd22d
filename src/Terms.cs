/*
 * Shows the terms-acceptance popup. Show opens two platform web views, one for each terms URL,
 * placed over four anchor objects, and keeps the OK button disabled until both checkboxes are
 * ticked. OnCheck1 and OnCheck2 recolour their label and re-evaluate the button. OnOkTerms closes
 * both web views by URL, reports a Done result to the stored handle and hides the popup.
 */
using UnityEngine;

public class Terms : MonoBehaviour 
{
    // !!!!! Don't modify value. Modify in Editor.
    public enum ePos
    {
        /// <summary>
        /// These values index posObject, so their order must match the array assigned in the
        /// editor.
        /// </summary>
        Left,
        LeftBottom,
        Right,
        RightBottom
    }

    public UICheckbox checkButton1;
    public UICheckbox checkButton2;

    public UIButton okButton;
    public UILabel okMent1;
    public UILabel okMent2;
    public UISprite okButtonSprite;

    PopupStd.ResultHandle m_ResultHandle = null;

    public UnityEngine.GameObject[] posObject = null;

    private void Awake()
    {
    }
    
	void Start () {
	}

    /// <summary>
    /// Looks for the camera on the direct parent only. If none is found it logs an error and
    /// returns null.
    /// </summary>
    private Camera GetCamera( Transform trans )
    {
        Camera cam = trans.parent.gameObject.GetComponent<Camera>();

        if (cam == null)
        {
            UnityEngine.Debug.LogError("Terms : Not found camera..");
        }

        return cam;
    }
	
	public void Show(PopupStd.ResultHandle resultHandle)
	{
		NNUtil.SetActive(gameObject, true);
        m_ResultHandle = resultHandle;

        // Both boxes are unticked before OnCheck1 and OnCheck2 run, so each Show starts with white
        // labels and a disabled OK button.
        okButton.isEnabled = false;

		checkButton1.isChecked = false;
        checkButton2.isChecked = false;

		OnCheck1 ();
		OnCheck2 ();

		UpdateOKButtonUI();

		UnityEngine.Camera cam = GetCamera(transform);
		
		Vector3 v0 = cam.WorldToScreenPoint(posObject[(int)Terms.ePos.Left    ].transform.position);
		Vector3 v1 = cam.WorldToScreenPoint(posObject[(int)Terms.ePos.LeftBottom].transform.position);
		
		Vector3 v2 = cam.WorldToScreenPoint(posObject[(int)Terms.ePos.Right        ].transform.position);
		Vector3 v3 = cam.WorldToScreenPoint(posObject[(int)Terms.ePos.RightBottom].transform.position);
		
		// Flips y so it is measured from the top of the screen. For example, with Screen.height
		// 1080, v0.y 900 and v1.y 300: lpy = 180 and lh = 1080 - 300 - 180 = 600. Width is the x
		// distance between the top and bottom anchors of one side.
		int lpx = (int)v0.x;
		int lpy = Screen.height - (int)v0.y;
		int lw =  (int)(v1.x - (int)v0.x);
		int lh =  Screen.height - (int)v1.y - lpy;
		
		int rpx = (int)v2.x;
		int rpy = Screen.height - (int)v2.y;
		int rw  = (int)(v3.x - (int)v2.x);
		int rh  = Screen.height - (int)v3.y - rpy;
		
		 // Each view starts 20 pixels right of its anchor. The same URL is later passed to
		 // CreateDestroyWebViewData to close it.
		 OSPlatformData.CreateWebViewData w = OSPlatformFactory.CreateCreateWebViewData(lpx + 20, lpy, lw, lh, Glocalization.instance.address.accepTermsURLFirst);
		OSPlatform.instance.CreateWebView(w);

		OSPlatformData.CreateWebViewData d = OSPlatformFactory.CreateCreateWebViewData(rpx + 20, rpy, rw, rh, Glocalization.instance.address.accepTermsURLSecond);
		OSPlatform.instance.CreateWebView(d);

		gameObject.transform.localPosition -= new Vector3(0.0f,0.0f,150.0f);

		if( Glocalization.instance.spec.isDebugLog )
		{
			UnityEngine.Debug.Log("lpx : " + lpx + "lpy : " + lpy + "lw : " +lw + "lh : " + lh );
		}
		
		if( Glocalization.instance.spec.isDebugLog )
		{
			UnityEngine.Debug.Log("rpx : " + rpx + "rpy : " + rpy + "rw : " +rw +"rh : " + rh  );
		}
	}

    private void OnCheck1()
    {
		if( checkButton1.isChecked )
		{
			// The byte channels 245, 149 and 47 are divided by 255 to give the 0–1 range Color
			// expects; an unticked label goes back to white.
			okMent1.color = new Color(245.0f/255.0f, 149.0f/255.0f, 47.0f/255.0f, 1.0f);
		}
		else
		{
			okMent1.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}

		UpdateOKButtonUI();
    }

    private void OnCheck2()
    {
		if( checkButton2.isChecked )
		{
			okMent2.color = new Color(245.0f/255.0f, 149.0f/255.0f, 47.0f/255.0f, 1.0f);
		}
		else
		{
			okMent2.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
		
		UpdateOKButtonUI();
    }

	private void UpdateOKButtonUI()
	{
		// OK is enabled only when both boxes are ticked; any other combination disables it.
		if( checkButton1.isChecked && checkButton2.isChecked )
		{
			okButton.isEnabled = true;
		}
		else
		{
			okButton.isEnabled = false;
		}
	}

	private void OnOkTerms()
	{
        // The web views are closed by the same URLs Show used to open them, so those addresses
        // must not change while the popup is open.
        OSPlatformData.DestroyWebViewData d = OSPlatformFactory.CreateDestroyWebViewData(Glocalization.instance.address.accepTermsURLFirst);
        OSPlatform.instance.DestroyWebView(d);

        d = OSPlatformFactory.CreateDestroyWebViewData(Glocalization.instance.address.accepTermsURLSecond);
        OSPlatform.instance.DestroyWebView(d);

		// If Show was given no handle, nothing is reported, but the popup still hides.
		if( m_ResultHandle != null )
		{
			PopupResult result = new PopupResult();
			result.resultType = PopupResult.eResultType.Done;
			m_ResultHandle(result);
		}

		NNUtil.SetActive(gameObject, false);
	}
}
