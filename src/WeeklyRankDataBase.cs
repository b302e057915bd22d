/*
 * Holds weekly rank reward tables parsed from server packets in one lazily created shared
 * instance. Build fills the current week's tables and SetPrevRank fills the previous week's. Each
 * packs per-rank rewards into one list and friend-overtake range rewards into another. Both append
 * to the existing lists, and nothing here clears them.
 */
using System.Collections.Generic;

public class WeeklyRankDataBase
{
	//랭킹정보
	public List<WeeklyRankData> m_WeeklyRankDataList		  = new List<WeeklyRankData>();
	public List<WeeklyRankData> m_RankRewardInfoList		  = new List<WeeklyRankData>();
	public List<WeeklyRankData> m_PrevWeeklyRankDataList	  = new List<WeeklyRankData>();
	public List<WeeklyRankData> m_PrevRankRewardInfoList	  = new List<WeeklyRankData>();

	//=========================================================================================
	// Member method
	//=========================================================================================
	public void Build(NetRecive.CurrentRankReward packet)
	{
		// Per-rank rewards set only type, quantity and maxGoalValue, so minGoalValue stays 0. The
		// loop count comes from rwType, so the other getters must accept the same indexes.
		for (int nIndex= 0 ; nIndex < packet.rwType.Length ; nIndex++)
		{
			WeeklyRankData kData = new WeeklyRankData();
			kData.rewardType  = packet.GetRwType(nIndex);
			kData.rewardQty   = packet.GetRwQty(nIndex);
			kData.maxGoalValue= packet.GetMaxGoalValue(nIndex);

			m_RankRewardInfoList.Add(kData);
		}

		// Range rewards set both minGoalValue and maxGoalValue; the count comes from frRange.
		for (int nIndex = 0; nIndex < packet.frRange.Length; ++nIndex)
		{
			WeeklyRankData kData = new WeeklyRankData();
			kData.rewardType  = packet.GetFrType(nIndex);
			kData.rewardQty   = packet.GetFrQty(nIndex);
			kData.minGoalValue= packet.GetFrMinRange(nIndex);
			kData.maxGoalValue= packet.GetFrMaxRange(nIndex);

			m_WeeklyRankDataList.Add(kData);
		}
	}

	public void SetPrevRank(NetRecive.PrevRankReward packet)
	{
		// Same layout as Build, for the previous week: fwRwType drives the per-rank list and
		// fgRange drives the range list.
		for(int i = 0; i < packet.fwRwType.Length; i++)
		{
			WeeklyRankData kData = new WeeklyRankData();
			kData.rewardType   = packet.GetFrType(i);
			kData.rewardQty    = packet.GetfrQty(i);
			kData.maxGoalValue = packet.GetfrMaxValue(i);

			m_PrevRankRewardInfoList.Add(kData);
		}

		for(int i = 0; i < packet.fgRange.Length; i++)
		{
			WeeklyRankData kData = new WeeklyRankData();
			kData.rewardType   = packet.GetFgType(i);
			kData.rewardQty    = packet.GetfgQty(i);
			kData.minGoalValue = packet.GetfgMinRange(i);
			kData.maxGoalValue = packet.GetfgMaxRange(i);

			m_PrevWeeklyRankDataList.Add(kData);
		}

	}

	//=========================================================================================
	// Static  
	//=========================================================================================
	private static WeeklyRankDataBase ms_Instance = null;
	public  static WeeklyRankDataBase instance
	{
		get
		{
			// Created on first access and reused afterwards.
			if( ms_Instance == null )
			{
				ms_Instance = new WeeklyRankDataBase();
			}

			return ms_Instance;
		}
	}
	
	//=========================================================================================
	// inner class
	//=========================================================================================
	public class WeeklyRankData
	{
		public string rewardType;
		public int rewardQty;
		public int minGoalValue;
		public int maxGoalValue;
	}


}
