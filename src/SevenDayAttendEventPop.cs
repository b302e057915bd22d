/*
 * Shows the seven-day attendance popup, replacing any open instance. It fills each unit from
 * SevenDayAttendDataBase and formats the event period from the start and end strings. Exit reports
 * Done before destroying the popup.
 */
using UnityEngine;

public class SevenDayAttendEventPop : PopupBase {
	
	public SevenDayAttendEventUnit[] m_AttendUnit;
	public UILabel m_EventDate;		///< 이벤트 기간
	private static SevenDayAttendEventPop ms_Instance = null;
	
	public static SevenDayAttendEventPop CreateAttendEventPop(PopupStd.ResultHandle resultHandle, bool isStampAni)
	{
		// Releasing first keeps only one popup alive; ms_Instance is overwritten right after.
		ReleaseObject();
		SevenDayAttendEventPop.ms_Instance = new SevenDayAttendEventPop();
		GameObject go = ms_Instance.SetPopup("UI/Prefabs/AttendEvent/SevenDayAttendEventPop");
        SevenDayAttendEventPop.ms_Instance = go.GetComponent<SevenDayAttendEventPop>();
		SevenDayAttendEventPop.ms_Instance.m_ResultHandle = resultHandle;
		SevenDayAttendEventPop.ms_Instance.Init(isStampAni);
		return SevenDayAttendEventPop.ms_Instance;
	}
	
	private void Init(bool isStampAni)
	{
		SetDate();
		
		for(int i = 0; i < m_AttendUnit.Length; ++i)
		{
			// A unit without a matching non-null entry is left as in the prefab, so a short list
			// does not throw.
			if(i < SevenDayAttendDataBase.instance.m_AttendDataList.Count && SevenDayAttendDataBase.instance.m_AttendDataList[i] != null)
			{
				m_AttendUnit[i].Set(SevenDayAttendDataBase.instance.m_AttendDataList[i], isStampAni);
			}
		}	
	}
	
	/// <summary>
	/// Only the text before the first '.' is parsed, and it must be exactly MM-dd or ParseExact
	/// throws FormatException; for example, "07-01.x" gives month 7, day 1. Only month and day fill
	/// the four format slots.
	/// </summary>
	private void SetDate()
	{
		string startDateTime = SevenDayAttendDataBase.instance.m_StartDateTime;
		string endDateTime = SevenDayAttendDataBase.instance.m_EndDateTime;
		char[] symbol = {'.'};
		string[] startArray = startDateTime.Split(symbol);
		System.DateTime startDate = System.DateTime.ParseExact(startArray[0], "MM-dd", null);
		string[] endArray = endDateTime.Split(symbol);
		System.DateTime endDate = System.DateTime.ParseExact(endArray[0], "MM-dd", null);
		
		m_EventDate.text = string.Format(Localization.instance.Get("SevenAttendEventDate"), startDate.Month, startDate.Day,
											endDate.Month, endDate.Day);
	}
	
	public static void ReleaseObject()
	{
		if ( ms_Instance == null) return;
		ms_Instance.DestroyObj( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	public void OnExit()
	{
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}
}
