/*
 * A singleton that decides once, on first access, whether this session falls on a new calendar
 * day. It compares today's date string with the one stored in PlayerPrefs, then stores today's
 * date.
 */
using System;
using System.Text;
using UnityEngine;

public class NotifyPopupDatabase
{
	//===================================================================
	//	シーン種類
	//===================================================================
	public enum eStageType
	{
		None = 0,
		Lobby,
		MyCarHouse,
		InviteFriend,
		Shop,
		Driver,
        Equipment,
        MaxCount,
	}

	protected bool m_IsNewDay;

	public bool isNewDay
	{
		get
		{
			return m_IsNewDay;
		}
	}

	static NotifyPopupDatabase ms_Instance = null;
	static public NotifyPopupDatabase instance
	{
		get
		{
			if( ms_Instance == null )
			{
				ms_Instance = new NotifyPopupDatabase();
				ms_Instance.Build();
			}
			return ms_Instance;
		}
	}
	
	protected void Build()
	{
		_BuildNewDay();
	}

	protected void _BuildNewDay()
	{
		DateTime tNow = DateTime.Now;

		// The default string does not match a date string, so a first run counts as a new day.
		string tDate = PlayerPrefs.GetString( "NotifyPopupTodayCheck" , "Nothing" );

		if( tDate != tNow.Date.ToString() )
		{
			m_IsNewDay = true;
			PlayerPrefs.SetString( "NotifyPopupTodayCheck" , tNow.Date.ToString() );
		}
		else
		{
			m_IsNewDay = false;
		}
	}
}
