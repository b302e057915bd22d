/*
 * Asks whether to rebuy a tool box. Create stores the shop page, rebuy amount and two description
 * values, then fills the description label from the localized ReBuyToolBoxMent format and the gold
 * label with the amount. Confirming forwards to the shop page's ReBuyToolBoxOk without closing;
 * cancelling tells the shop page and closes the popup with Done.
 */
using UnityEngine;

public class UIToolBoxInfo : PopupBase
{
	public enum eLabel
	{
		/// <summary>
		/// The values index m_popupLabel, so the prefab must place the description label first and
		/// the gold label second.
		/// </summary>
		desc    = 0,
		gold
	};
	
	public UILabel[] m_popupLabel;
	
	private static UIToolBoxInfo ms_Instance = null;
	private LobbyShopPage m_shoppage;
	private long m_rebuyAmt;
	private string m_descKeyValue_1;
	private string m_descKeyValue_2;
	
	public static UIToolBoxInfo Create( PopupStd.ResultHandle resultHandle, LobbyShopPage shopPage, long rebuyAmt, string descKeyValue_1, string descKeyValue_2)
	{
		ms_Instance = new UIToolBoxInfo();
		
		GameObject obj;
		obj = ms_Instance.SetPopupWithPosition("UI/Prefabs/ToolBoxBoughtInfoPopup", new Vector3(0, 0, -30));
		
		ms_Instance = obj.GetComponent<UIToolBoxInfo>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.m_rebuyAmt = rebuyAmt;
		ms_Instance.m_shoppage = shopPage;
		ms_Instance.m_descKeyValue_1 = descKeyValue_1;
		ms_Instance.m_descKeyValue_2 = descKeyValue_2;
		// UISettings runs only after every field is set, because it reads them.
		ms_Instance.UISettings();
		return ms_Instance;
	}
	
	private void UISettings()
	{		
		m_popupLabel[(int)eLabel.desc].text = string.Format(Localization.instance.Get("ReBuyToolBoxMent"), m_descKeyValue_1, m_descKeyValue_2);
		m_popupLabel[(int)eLabel.gold].text = m_rebuyAmt.ToString();
	}
	
	private void OnRebuy()
	{
		m_shoppage.ReBuyToolBoxOk();
	}
	
	private void OnCancel()
	{
		m_shoppage.ReBuyToolBoxCancel();
		OnExitToolBoxInfo();
	}
	
	protected void _UIUpdate()
	{
	}
	
	public static void ReleaseObject()
	{
		if (null == ms_Instance)
			return;
		
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("ReleaseObject");
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	public void OnExitToolBoxInfo()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("UIGlobalRankingInfoPopup On Exit Button");
		
		ReleaseObject();
		SendResult(PopupResult.eResultType.Done);
	}
}
