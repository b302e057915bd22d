/*
 * Shows one day of the attendance event: the day label, reward name, count and icon, plus a stamp
 * whose state comes from comparing the day with AttendDataBase.m_AttendDay. The current day's
 * stamp can play a delayed scale tween, and when that tween finishes it opens AttendRewardPop.
 */
using UnityEngine;
using System.Collections;

public class AttendEventUnit : MonoBehaviour {
	public UILabel m_DayLabel;
	public UILabel m_ItemNameLabel;
	public UILabel m_ItemNumberLabel;
	public UISprite m_ItemSprite;
	public GameObject m_Stamp;
	
	// 일단 스탬프
	public enum StampState
	{
		None,		// 범위 이전
		Check,		// 체크된것
		Animation,  // 애니메이션
	}
	
	private AttendDataBase.AttendData m_Data;
	
	/// <summary>
	/// An m_AttendDay of 0 stamps every day. Otherwise earlier days are stamped, later ones are
	/// hidden, and the matching day animates only when isStampAni is set. Example: with m_AttendDay
	/// 3, days 1 and 2 show a stamp, day 3 animates and day 4 shows none.
	/// </summary>
	public void Set( AttendDataBase.AttendData data, bool isStampAni )
	{
		m_Data = data;
		SetDayLabel( data.value );
		SetItemName( data.RewardType );
		SetItemNumber( data.RewardCnt );
		SetItemSprite( data.RewardType );
		
		if( AttendDataBase.instance.m_AttendDay == 0 )
		{
			SetStamp (StampState.Check );	// 체크된 것	
		}
		else if( AttendDataBase.instance.m_AttendDay > data.value)
		{
			SetStamp( StampState.Check );	// 체크된것
		}
		else if( AttendDataBase.instance.m_AttendDay < data.value)
		{
			SetStamp( StampState.None );	// 스탬프 찍지 않는다.
		}
		else if (AttendDataBase.instance.m_AttendDay == data.value)
		{
			if(isStampAni == true)
			{	
				SetStamp( StampState.Animation );	// 애니메이션한다.
			}
			else
			{
				SetStamp( StampState.Check );	// 체크된것
			}
		}
	}
	
	// 몇일차인가?
	private void SetDayLabel( int day )
	{
		m_DayLabel.text = day.ToString();
	}
	
	// 아이템 찾아서 보여주기
	private void SetItemName( int itemcode )
	{
		string itemlabel = "itemcodeName" + itemcode.ToString();
		m_ItemNameLabel.text = Localization.instance.Get(itemlabel);
	}
	
	// 몇개 주는지?
	private void SetItemNumber( int cnt )
	{
		m_ItemNumberLabel.text = "x"+ cnt.ToString();
	}
	
	// 아이템 아이콘 보여주기
	private void SetItemSprite( int itemcode )
	{		
		m_ItemSprite.spriteName = "img_login_event_item" + itemcode.ToString();
		m_ItemSprite.MakePixelPerfect();
	}
	
	// 스탬프
	private void SetStamp( StampState state )
	{
		switch( state )
		{
		case StampState.None:
			Stamp_None();
			break;
			
		case StampState.Check:
			Stamp_Check();
			break;
			
		case StampState.Animation:
			StartCoroutine( Stamp_Animation() );
			break;
		}
	}
	
	private void Stamp_None()
	{
		NGUITools.SetActive(m_Stamp, false );
	}
	
	/// <summary>
	/// The stamp stays visible as placed in the prefab; only the scale tween is stopped.
	/// </summary>
	private void Stamp_Check()
	{
		TweenScale tween = m_Stamp.GetComponent<TweenScale>();
		tween.enabled = false;
	}
	
	/// <summary>
	/// The stamp is hidden for one second, then shown with the tween running. The tween calls
	/// ShowRewardPop by name when done, so renaming that method breaks the link without a compile
	/// error.
	/// </summary>
	private IEnumerator Stamp_Animation()
	{	
		TweenScale tween = m_Stamp.GetComponent<TweenScale>();
		tween.enabled = false;
		NGUITools.SetActive(m_Stamp, false);
		yield return new WaitForSeconds(1.0f);
		NGUITools.SetActive(m_Stamp, true);
		tween.enabled = true;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "ShowRewardPop";
	}
	
	private void ShowRewardPop()
	{
		// The result code is set before the reward popup opens.
		AttendDataBase.instance.m_AttendResultCode = 2;
		AttendRewardPop.CreateAttendRewardPop(m_Data);
	}
}
