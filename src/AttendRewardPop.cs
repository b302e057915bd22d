/*
 * Opens the reward popup for one attendance day from a Resources prefab, explains the reward and
 * where to collect it, and logs the claim through Generic_HTTP_Log.
 */
using UnityEngine;

public class AttendRewardPop : MonoBehaviour {
	public UILabel m_RewardExplain;
	public UILabel m_GainExplain;
	
	private static AttendRewardPop ms_Instance;
	
	/// <summary>
	/// When a Popup-tagged object exists, the popup is parented to it and its local transform is
	/// reset with z at -20; without one, it keeps the prefab's transform at the scene root.
	/// </summary>
	public static void CreateAttendRewardPop(AttendDataBase.AttendData data)
	{
		GameObject attendRewardPopup = Instantiate(Resources.Load("UI/Prefabs/AttendEvent/AttendRewardPop")) as GameObject;
		GameObject popuproot = GameObject.FindGameObjectWithTag("Popup");
		if(popuproot != null)
		{
			attendRewardPopup.transform.parent = popuproot.transform;
			attendRewardPopup.transform.localPosition = new Vector3(0f, 0f ,-20f);
			attendRewardPopup.transform.localRotation = Quaternion.identity;
			attendRewardPopup.transform.localScale = Vector3.one;
		}
		ms_Instance = attendRewardPopup.GetComponent<AttendRewardPop>();
		ms_Instance.Init(data);
	}
	
	/// <summary>
	/// Reward types up to 3 point the player to the mailbox and higher types to the item shop; the
	/// log receives the day, type and count unchanged.
	/// </summary>
	private void Init( AttendDataBase.AttendData data )
	{
		//보상 타입 인덱스가 없어서 텍스트 직접 표시, index개편으로인해 언어팩 인덱스 다시 작성
			m_RewardExplain.text = string.Format(Localization.instance.Get("AttendRewardExplain"), Localization.instance.Get("itemcodeName"+ data.RewardType.ToString()),  data.RewardCnt.ToString());
		
		//보상 획득처
		if(data.RewardType <= 3)
		{
			m_GainExplain.text = Localization.instance.Get("AttendGainExplain_MailBox");
		}
		else
		{
			m_GainExplain.text = Localization.instance.Get("AttendGainExplain_ItemShop");
		}
		
		Generic_HTTP_Log.AttendEvent(data.value, data.RewardType, data.RewardCnt);
	}
	
	/// <summary>
	/// Destroys only the latest popup, because each Create overwrites ms_Instance.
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
