/*
 * Holds the seven-day attendance event state in a lazily created singleton: the event start and
 * end strings and one entry per day, which Build fills from a server packet.
 */
using System.Collections.Generic;

public class SevenDayAttendDataBase
{
	private static SevenDayAttendDataBase ms_Instance = null;
	public static SevenDayAttendDataBase instance
	{
		get
		{
			if(ms_Instance == null)
			{
				ms_Instance = new SevenDayAttendDataBase();
			}
			return ms_Instance;
		}
	}
	
	public int m_AttendDay;					///< 출석날짜
	public int m_AttendResultCode;			///< 출석결과코드
	public string m_StartDateTime;			///< 이벤트 시작날짜 및 시간
	public string m_EndDateTime;			///< 이벤트 끝나는 날짜 및 시간
	public List<SevenDayAttendData> m_AttendDataList = new List<SevenDayAttendData>();
	
	public class SevenDayAttendData
	{
		public int value;
		public int RewardCnt; 				///< 보상 횟수
		public int itemNo;					///< itemno
		public string RewardType;			///< 보상 종류=RewardType
	}
	
	/// <summary>
	/// Copies the date strings and appends one entry per attendList element to whatever the list
	/// already holds; m_AttendDay and m_AttendResultCode are not set here.
	/// </summary>
	public void Build(NetRecive.SevenDayAttendListInfo packet)
	{
		// 시작기간 날짜와 끝나는 기간 날짜
		m_StartDateTime = packet.startDateTime;
		m_EndDateTime = packet.endDateTime;
		
		for(int i = 0 ; i< packet.attendList.Length ; i++)
		{
			SevenDayAttendData attend = new SevenDayAttendData();
			
			attend.value = packet.GetDay(i);
			attend.RewardType = packet.GetRewardType(i);
			attend.RewardCnt = packet.GetRewardCount(i);	
			attend.itemNo = packet.GetItemNo(i);
			
			m_AttendDataList.Add(attend);
		}
	}
}
