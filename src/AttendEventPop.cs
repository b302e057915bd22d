/*
 * Builds the attendance event popup from a prefab, fills its units from AttendDataBase, and on
 * exit reports Done to the caller's handler before destroying itself.
 */
using UnityEngine;

/// <summary>
/// Attend event pop.
/// </summary>
public class AttendEventPop : PopupBase {
	
	public AttendEventUnit[] m_AttendUnit;
	public UILabel m_EventDate;		///< 이벤트 기간
	private static AttendEventPop ms_Instance = null;
	/// <summary>
	/// The temporary object only serves to call SetPopup; the static is then replaced by the
	/// component on the created object, which receives the handler and is filled.
	/// </summary>
	public static AttendEventPop CreateAttendEventPop(PopupStd.ResultHandle resultHandle, bool isStampAni)
	{
		AttendEventPop.ms_Instance = new AttendEventPop();
		GameObject go = AttendEventPop.ms_Instance.SetPopup("UI/Prefabs/AttendEvent/AttendEventPop");
        AttendEventPop.ms_Instance = go.GetComponent<AttendEventPop>();
		AttendEventPop.ms_Instance.m_ResultHandle = resultHandle;
		AttendEventPop.ms_Instance.Init(isStampAni);
		return AttendEventPop.ms_Instance;
	}
	
	private void Init(bool isStampAni)
	{
		SetDate();
		
		for(int i = 0; i < m_AttendUnit.Length; ++i)
		{
			// Units and AttendDataBase entries are paired by index, so the list needs at least as
			// many entries as there are units.
			m_AttendUnit[i].Set(AttendDataBase.instance.m_AttendDataList[i], isStampAni);
		}
	}
	
	private void SetDate()
	{
		m_EventDate.text = Localization.instance.Get("AttendEventDate");
	}
	
	public static void ReleaseObject()
	{
		if ( ms_Instance == null) return;
		UnityEngine.Object.Destroy( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	public void OnExit()
	{
		// The result is sent before ReleaseObject destroys the object and clears the static.
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}
}
