/*
 * Popup showing this week's friend-overtake rank rewards and where the player stands. Create loads
 * the prefab and stores the result handle. Start then requests the reward tables, fills
 * WeeklyRankDataBase and runs Init, CalculateRank, SelectBox, SetLabel and RankColor in that
 * order, since the later steps read the rank and overtake counts that CalculateRank sets. OnExit
 * sends a Done result and releases the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class WeeklyRankPopup : PopupBase
{
	public WeeklyRankUnit[] m_WeeklyRankUnit;

	public UILabel[]  Rank_Label;
	public UISprite[] SelectBoxes;
	public UILabel[]  Announce;
	public UISprite[] Crown_Spr;

	private int m_MyRank			 = 0;
	private int m_OvertakenFriendCount = 0;
	
	/// <summary>
	/// Defaults used when the matching localization values do not parse as integers.
	/// </summary>
	private int m_FriendMax			 = 30;
	private int m_rankRangePage		 = 5;
	private int m_RankRewardCount	 = 10;




	/// <summary>
	/// Taken once when the component is constructed; the player's entry and the list size drive the
	/// rank, labels and colouring.
	/// </summary>
	List<CRSystem.RankData> rankDataList = CRSystem.instance.GetCurrentRankDataList();

	//--------------------------------------------------------------
	#region Create & release

	protected static WeeklyRankPopup ms_Instance = null;
	public static WeeklyRankPopup Create(PopupStd.ResultHandle resultHandle)
	{

		ReleaseObject();
		
		ms_Instance = new WeeklyRankPopup();

		GameObject kObj	= ms_Instance.SetPopup("UI/Prefabs/WeeklyRankPopup");
		ms_Instance	= kObj.GetComponent<WeeklyRankPopup>();
		ms_Instance.m_ResultHandle = resultHandle;

		
		return ms_Instance;
	}


	/// <summary>
	/// Unit i gets range entry i for every select box, so m_WeeklyRankDataList must hold at least
	/// SelectBoxes.Length entries, and m_RankRewardInfoList at least three for the labels below.
	/// </summary>
	void Init()
	{
		//순위 수치 나란히
		for (int i = 0; i < SelectBoxes.Length; i++)
		{
			if(WeeklyRankDataBase.instance.m_WeeklyRankDataList[i] != null)
				m_WeeklyRankUnit[i].Set(WeeklyRankDataBase.instance.m_WeeklyRankDataList[i],i);
		}


		//순위별 보상
		Rank_Label[0].text = string.Format(Localization.instance.Get("Rank_First"),  WeeklyRankDataBase.instance.m_RankRewardInfoList[0].rewardQty);
		Rank_Label[1].text = string.Format(Localization.instance.Get("Rank_Second"), WeeklyRankDataBase.instance.m_RankRewardInfoList[1].rewardQty);
		Rank_Label[2].text = string.Format(Localization.instance.Get("Rank_Third"),  WeeklyRankDataBase.instance.m_RankRewardInfoList[2].rewardQty);
	}


	
	//--------------------------------------------------------------
	public static void ReleaseObject()
	{
		if( ms_Instance == null )
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}

	#endregion

	IEnumerator Start()
	{
		// Data must arrive before Init; on failure the popup is released and the remaining steps
		// are skipped.
		yield return StartCoroutine( ReciveLastWeekReward() );
		if( ms_Instance != this )
			yield break;

		Init();

		CalculateRank();
	
		SelectBox();

		SetLabel();

		RankColor();
	}


	#region Network

	IEnumerator ReciveLastWeekReward()
	{
		Loading.Create( "ReciveLastWeekReward" );

		NetQuery.CurrentRankReward kQuery = new NetQuery.CurrentRankReward();
		kQuery.SetQuery();

		NetDispatcherResult kResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( kQuery, kResult ) );

		if ( kResult.isSuccess )
		{
			NetRecive.CurrentRankReward recivePacket = kResult.GetReciveData<NetRecive.CurrentRankReward>();
			WeeklyRankDataBase.instance.Build(recivePacket);
		}
		else
		{
			OfflineManager.instance.DisConnectPop();
			ReleaseObject();
		}

		// Runs on both paths, so the loading indicator is removed after the request either way.
		Loading.ReleaseObject();
	}
	#endregion

	private void SetLabel()
	{
		Announce[0].text = string.Format(Localization.instance.Get("OvertakenFriend"), rankDataList.Count, "[ffff00]" + m_OvertakenFriendCount.ToString() + "[-]"); //ffff00 노란색
		Announce[1].text = string.Format(Localization.instance.Get("CurrentRank"),  rankDataList.Count, "[70E2FD]" + m_MyRank.ToString() + "[-]");//70E2FD 하늘색
	}


	/// <summary>
	/// Returns the parsed value or the fallback, so "25" gives 25 while "abc" keeps the current
	/// field value.
	/// </summary>
	private int SetIntConvert(string parsedStr, int parsedInt)
	{
		int result;
		if(int.TryParse(parsedStr, out result))
		{
			return result;
		}
		return parsedInt;
	}

	private void SelectBox()
	{
		//셀렉트박스 전체 정지
		for (int i = 0; i < SelectBoxes.Length; i++)
		{
			NGUITools.SetActive(SelectBoxes[i].gameObject,false);
		}


		string strFriendMax      = string.Format(Localization.instance.Get("WeeklyRank_FriendMax"));
		string strrankRangePage  = string.Format(Localization.instance.Get("WeeklyRank_rankRangePage"));
		string strRankRewardCount= string.Format(Localization.instance.Get("WeeklyRank_RewardCount"));

		m_FriendMax         = SetIntConvert(strFriendMax,m_FriendMax);
		m_rankRangePage     = SetIntConvert(strrankRangePage, m_rankRangePage);
		m_RankRewardCount   = SetIntConvert(strRankRewardCount, m_RankRewardCount);

		//활성화된 셀렉트박스 찾기
		if(m_OvertakenFriendCount >= 0)
		{
			//추월한 친구 수가 최대치보다 많이 이길 경우 맨 끝에 박스에 체크 (ex 추월한 친구 30명 이상)
			if(m_OvertakenFriendCount >= m_FriendMax)
			{
				// Overtaking at least m_FriendMax friends selects the box at index 6, whatever the
				// range size.
				NGUITools.SetActive(SelectBoxes[6].gameObject,true);
			}
			else //나머지 셋팅
			{
				// Integer division runs before Round, so 12 overtaken with a page of 5 gives 2 and
				// the rounding changes nothing.
				double index = System.Math.Round ( (double)(m_OvertakenFriendCount/m_rankRangePage) );
				
				if(SelectBoxes.Length > index && index >= 0)
				{
					NGUITools.SetActive(SelectBoxes[(int)index].gameObject,true);
				}
			}
		}
		
	}

	/// <summary>
	/// Rank is the 1-based position of the isMe entry, and overtaken friends are those after it:
	/// index 2 of 8 gives rank 3 and 5 overtaken. Without an isMe entry, both stay 0.
	/// </summary>
	private void CalculateRank()
	{
		for(int i = 0; i < rankDataList.Count; i++)
		{
			if(rankDataList[i].isMe)
			{
				m_MyRank =  i+1;
				m_OvertakenFriendCount = rankDataList.Count - (i+1);
				break;
			}
		}
	}

	/// <summary>
	/// The crown and dark label colour apply only for ranks 1 to 3 when more players than
	/// m_RankRewardCount are listed; ranks outside 1 to 3 reset every label colour instead.
	/// </summary>
	private void RankColor()
	{
		if( m_MyRank >= 1 && m_MyRank <= 3 ) // 내가 1~3등이면(rankspr에 값 체크) 해당 왕관과 라벨 색변경.
		{
			if( rankDataList.Count > m_RankRewardCount)
			{
				NGUITools.SetActive(Crown_Spr[m_MyRank-1].gameObject,true);
				Rank_Label[m_MyRank-1].color = new Color32( 0, 18, 38, 255 );
			}
		}
		else //아니면
		{
			for(int i = 0; i < Rank_Label.Length; i++)
			{
				Rank_Label[i].color = new Color(255,255,255);
			}
		}
	}


	private void OnExit()
	{
		SendResult( PopupResult.eResultType.Done, null );
		ReleaseObject();
	}
}
