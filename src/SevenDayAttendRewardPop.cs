/*
 * Opens the seven-day reward popup from a Resources prefab under the Popup-tagged root. It names
 * the reward by the same "004" rule as the units, always points to the mailbox, and logs the claim
 * with a numeric type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenDayAttendRewardPop : PopupBase {
	//일곱날 출석부 보상팝업
	private static SevenDayAttendRewardPop ms_Instance;
	
	public UILabel m_RewardExplain;
	public UILabel m_GainExplain;
	
	private static Dictionary<string, int> m_TypeDic;

	/// <summary>
	/// Instantiated directly rather than through SetPopup; without a Popup root, the prefab's
	/// transform is kept.
	/// </summary>
	public static void CreateAttendRewardPop(SevenDayAttendDataBase.SevenDayAttendData data)
	{
		GameObject attendRewardPopup = Instantiate(Resources.Load("UI/Prefabs/AttendEvent/SevenDayAttendRewardPop")) as GameObject;
		GameObject popuproot = GameObject.FindGameObjectWithTag("Popup");
		if(popuproot != null)
		{
			attendRewardPopup.transform.parent = popuproot.transform;
			attendRewardPopup.transform.localPosition = new Vector3(0f, 0f ,-20f);
			attendRewardPopup.transform.localRotation = Quaternion.identity;
			attendRewardPopup.transform.localScale = Vector3.one;
		}
		ms_Instance = attendRewardPopup.GetComponent<SevenDayAttendRewardPop>();
		ms_Instance.Init(data);
	}
	
	private void Init( SevenDayAttendDataBase.SevenDayAttendData data )
	{
		int itemcode = data.itemNo;
		string rewardtype = data.RewardType;
		string itemlabel;
		
		//보상 이름 표시
		if(rewardtype == "004")
		{
			itemlabel = "itemcodeName" + itemcode.ToString();
		}
		else
		{
			itemlabel = "RecvType_" + rewardtype.ToString();
		}
		m_RewardExplain.text = string.Format(Localization.instance.Get("AttendRewardExplain"), Localization.instance.Get(itemlabel),  data.RewardCnt.ToString());
		
		//보상 획득처
		m_GainExplain.text = Localization.instance.Get("AttendGainExplain_MailBox");
		
		// Types "001" to "003" log as 1 to 3, and "004" logs as itemNo + 3, so itemNo 2 gives 5;
		// any other type logs 0.
		int logType = 0;
		
		switch(data.RewardType)
		{
		case "001":
			logType = 1;
			break;
		case "002":
			logType = 2;
			break;
		case "003":
			logType = 3;
			break;
		case "004":
			logType = data.itemNo + 3;
			break;
		}
		
		Generic_HTTP_Log.AttendEvent( data.value, logType, data.RewardCnt );
	}
	
	/// <summary>
	/// Only the latest popup is destroyed, because each Create overwrites ms_Instance.
	/// </summary>
	public static void ReleaseObject()
	{
		if ( ms_Instance == null) return;
		UnityEngine.Object.Destroy( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	public void OnExit()
	{
		ReleaseObject();
	}
}
