/*
 * Stores the player's own global ranking status and last week's result, copied from a
 * GlobalRankingCommon packet by Init. Init does not set m_MyRank;
 * GlobalRankingDataBase.UpdateGroupData fills it after sorting the group.
 */
using UnityEngine;



public class GlobalRankingCommonData 
{
	public GlobalRankingDefine.eClassType m_eClassType; 
	public int m_GroupNum;
	public string m_MyRankPercent;
	public int m_MyCurrentPoint;
	public int m_MyRank;
	public int m_LadderRoundNumber;


	// 先週のランキングの記録
	public class RewardData
	{
		public string m_LastWeekMyRankPercent;										// パーセンテージ
		public GlobalRankingDefine.eClassType m_LastWeekMyClassNo; 					// クラスNo 1スタート(0は未所属)
		public int m_LastWeekMyGroupNo;												// 所属
	}
	public RewardData m_RewardData = new RewardData();
	


	public GlobalRankingCommonData()
	{
	}
	public void Init( NetRecive.GlobalRankingCommon packet  )
	{
		// Server class numbers start at 1, so subtracting 1 maps 1 to Legend_S and 0 to Unknown.
		// Last week's class number is shifted the same way.
		m_eClassType =  ((GlobalRankingDefine.eClassType)( packet.classNo - 1 ));
		m_GroupNum = packet.groupNum;
		m_MyRankPercent = packet.myRankPercent;
		m_MyCurrentPoint = packet.myCurrentPoint;
		m_LadderRoundNumber = packet.ladderRoundNumber;
		m_RewardData.m_LastWeekMyRankPercent = packet.lastWeekMyRankPercent;
		m_RewardData.m_LastWeekMyClassNo = ((GlobalRankingDefine.eClassType)( packet.lastWeekMyClassNo - 1 ));
		m_RewardData.m_LastWeekMyGroupNo = packet.lastWeekMyGroupNo;

		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log("//////////////////// " + m_RewardData.m_LastWeekMyRankPercent + " , " + m_RewardData.m_LastWeekMyClassNo + " , " + m_RewardData.m_LastWeekMyGroupNo);

	}


};
