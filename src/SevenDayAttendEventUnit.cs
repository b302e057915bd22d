/*
 * Shows one day of the seven-day event: reward name, count and icon, plus a stamp set by comparing
 * the day with SevenDayAttendDataBase.m_AttendDay. Rewards of type "004" are shown by item number
 * and every other type by its type string. An animated stamp opens SevenDayAttendRewardPop when
 * its tween ends.
 */
using UnityEngine;
using System.Collections;

public class SevenDayAttendEventUnit : MonoBehaviour {
	public UILabel m_ItemNameLabel;
	public UILabel m_ItemNumberLabel;
	public UISprite m_ItemSprite;
	public GameObject m_Stamp;
	
	private SevenDayAttendDataBase.SevenDayAttendData m_Data;
	
	// 일단 스탬프
	public enum StampState
	{
		None,		// 범위 이전
		Check,		// 체크된것
		Animation,  // 애니메이션
	}
	
	/// <summary>
	/// The reward type code that switches the label and sprite to lookups by item number.
	/// </summary>
	private const string m_Consumable_Items = "004";
	
	/// <summary>
	/// The stamp rules match the other attendance unit: 0 stamps every day, earlier days are
	/// stamped, later ones are hidden, and the matching day animates if isStampAni is set. Example:
	/// m_AttendDay 5 stamps days 1–4, animates day 5 and hides days 6 and 7.
	/// </summary>
	public void Set( SevenDayAttendDataBase.SevenDayAttendData data, bool isStampAni )
	{
		m_Data = data;
		
		SetItemName( data );
		SetItemNumber( data.RewardCnt );
		SetItemSprite( data );
		
		if( SevenDayAttendDataBase.instance.m_AttendDay == 0 )
		{
			SetStamp (StampState.Check );	// 체크된 것	
		}
		else if( SevenDayAttendDataBase.instance.m_AttendDay > data.value)
		{
			SetStamp( StampState.Check );	// 체크된것
		}
		else if( SevenDayAttendDataBase.instance.m_AttendDay < data.value)
		{
			SetStamp( StampState.None );	// 스탬프 찍지 않는다.
		}
		else if (SevenDayAttendDataBase.instance.m_AttendDay == data.value)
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
		// Every unit's Set writes result code 2, so the code is set once any unit is filled,
		// whether or not a stamp animates.
		SevenDayAttendDataBase.instance.m_AttendResultCode = 2;
	}
	
	// 아이템 찾아서 보여주기
	private void SetItemName(SevenDayAttendDataBase.SevenDayAttendData data )
	{
		// For example, type "004" with itemNo 12 looks up "itemcodeName12", while type "002" looks
		// up "RecvType_002".
		int itemcode = data.itemNo;
		string rewardtype = data.RewardType;
		string itemlabel;
		
		if(rewardtype == m_Consumable_Items)
		{
			itemlabel = "itemcodeName" + itemcode.ToString();
		}
		else
		{
			itemlabel = "RecvType_" + rewardtype.ToString();
		}
		m_ItemNameLabel.text = Localization.instance.Get(itemlabel);
	}
	
	// 몇개 주는지?
	private void SetItemNumber( int cnt )
	{
		m_ItemNumberLabel.text = "x"+ cnt.ToString();
	}
	
	// 아이템 아이콘 보여주기
	private void SetItemSprite(SevenDayAttendDataBase.SevenDayAttendData data )
	{		
		int itemcode = data.itemNo;
		string rewardtype = data.RewardType;
		
		if(rewardtype == m_Consumable_Items)
		{
			m_ItemSprite.spriteName = "img_login_event_item" + itemcode.ToString();
		}
		else
		{
			m_ItemSprite.spriteName = "img_login_event_item" + rewardtype.ToString();
		}
		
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
	
	private void Stamp_Check()
	{
		TweenScale tween = m_Stamp.GetComponent<TweenScale>();
		tween.enabled = false;
	}
	
	/// <summary>
	/// Hides the stamp for one second, then runs the tween, which calls ShowRewardPop by name when
	/// it finishes.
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
		SevenDayAttendRewardPop.CreateAttendRewardPop(m_Data);
	}
}
