/*
 * Caches time attack ranking entries and keeps them ordered by time. UpdateGroupData rebuilds the
 * list from a server packet, and CreateEditorMode rebuilds it from local rank data. Both keep only
 * the entries that TimeAttackRankingUserData.Init accepts, then call SortRank. SortRank puts the
 * lowest nonzero time first and numbers the ranks from 1. The lookup methods walk this sorted
 * list.
 */
using System;
using System.Collections.Generic;
using NetRecive;

//===================================================================
//	TimeAttackランキングキャッシュ
//===================================================================
public class TimeAttackRankingDataBase
{
	List<TimeAttackRankingUserData> m_UserDataList = new List<TimeAttackRankingUserData>();

	private static TimeAttackRankingDataBase	ms_Instance	= null;

	public static TimeAttackRankingDataBase instance
	{
		get
		{
			if( ms_Instance == null )
			{
				ms_Instance = new TimeAttackRankingDataBase();
			}
			return ms_Instance;
		}
	}

    public void UpdateGroupData( TimeAttackRankingList packet )
	{
		// A packet without a list leaves the cached entries unchanged.
		if (packet.rankingList == null)
		{
			return;
		}

		this.m_UserDataList.Clear();
		for (int i = 0; i < packet.rankingList.Length; i++)
		{
			TimeAttackRankingUserData userData = new TimeAttackRankingUserData();
			bool result = userData.Init(
				packet.GetAccountSeq(i),
				packet.GetTimeAttack(i),
				packet.GetCarNo(i),
				packet.GetCarClass(i)
				);
			if (result)
			{
				this.m_UserDataList.Add(userData);
			}
		}
		this.SortRank();
	}

	public void CreateEditorMode()
	{
        List<CRSystem.RankData> dataList = CRSystem.instance.GetRankDataList(CRSystem.eRankType.Drive);
		int dataCount = dataList.Count;

		// Generated times start at 9000 and grow by one per entry, so sorting keeps the entries in
		// list order.
		int tAttack = 9000;
		this.m_UserDataList.Clear();

        for (int i = 0; i < dataCount; i++)
		{
			TimeAttackRankingUserData userData = new TimeAttackRankingUserData();
			bool result = userData.Init( dataList[i].accountSeq, (tAttack + i), 1, CRSystem.eCarClassType.S.ToString());
			if( result )
			{
				this.m_UserDataList.Add( userData );
			}
		}
		this.SortRank();
	}

	public int CompareRankData( TimeAttackRankingUserData x, TimeAttackRankingUserData y )
	{
        // Sorts by ascending time, with 0 (no time) placed after every real time. For example, 0,
        // 12000 and 9500 sort to 9500, 12000, 0.
        if( x.m_rankData.score == 0 )
			return ( y.m_rankData.score == 0 ) ? 0 : 1;
		
		if( y.m_rankData.score == 0 )
			return -1;

		return x.m_rankData.score.CompareTo( y.m_rankData.score );
	}

	public void SortRank()
	{
		this.m_UserDataList.Sort( new Comparison<TimeAttackRankingUserData>(CompareRankData) );
		// Ranks are list positions 1, 2, 3 and so on, so equal times still get different ranks.
		int tRank = 1;
		foreach( TimeAttackRankingUserData tUserData in this.m_UserDataList ) {
			tUserData.m_rankData.rank = tRank;
			tRank++;
		}
	}

	public void SortRank(List<TimeAttackRankingUserData> rankData)
	{
		rankData.Sort( new Comparison<TimeAttackRankingUserData>(CompareRankData) );
		int tRank = 1;
		foreach( TimeAttackRankingUserData tUserData in rankData ) {
			tUserData.m_rankData.rank = tRank;
			tRank++;
		}
	}

    public CRSystem.RankData GetCompareRank(long score)
	{
		// Returns the first entry before the player's own whose time is 0 or slower than score. If
		// the player's entry is reached first, the result is null. For example, entries 9000,
		// 10000 and then the player, with score 9200, return the 10000 entry.
		foreach(TimeAttackRankingUserData tData in this.m_UserDataList )
		{
			if( tData.m_rankData.isMe )
			{
				return null;
			}

            if (tData.m_rankData.score == 0 || tData.m_rankData.score > score)
			{
				return tData.m_rankData;
			}

		}

		return null;
	}

	public List<TimeAttackRankingUserData> GetUserList()
	{
		// Returns the cached list itself, so any change a caller makes affects the cache.
		return this.m_UserDataList;
	}

	public CRSystem.RankData GetMyRank()
	{
		foreach(TimeAttackRankingUserData tData in this.m_UserDataList )
		{
			if( tData.m_rankData.isMe )
			{
				return tData.m_rankData;
			}
		}

		return null;
	}

	public string GetTimeToString(int time)
	{
		// Formats milliseconds as mm:ss:fff. For example, 83456 gives 01:23:456.
		string mil = ((int)(time % 1000)).ToString("000");
		time = time / 1000;
		string sec = ((int)(time % 60)).ToString("00");
		string min = ((int)(time / 60)).ToString("00");

		return string.Format("{0}:{1}:{2}", min, sec, mil);
	}
}
