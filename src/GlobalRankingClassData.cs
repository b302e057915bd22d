/*
 * Holds one ranking class's settings from the server: rate bounds, promotion and demotion ranges,
 * and the reward. init turns the server's 1-based class number into eClassType, so classNo 1
 * becomes Legend_S (0) and 0 becomes Unknown (-1).
 */
using UnityEngine;

public class GlobalRankingClassData 
{
	public GlobalRankingDefine.eClassType m_eClassType;
	public double m_StartRate;
	public double m_EndRate;
	public string m_RateTypeName;
	public int m_UpGradeRange;
	public int m_DownGradeRange;
	public int m_RewardQuantity;
	public string m_RewardTypeName;
	

	public GlobalRankingClassData()
	{
	}
	public void init( int classNo, double startRate, double endRate, string rateName, int upRange, int downRange, int reward, string rewardName )
	{
		m_eClassType = (GlobalRankingDefine.eClassType)(classNo-1);
		m_StartRate = startRate;
		m_EndRate = endRate;
		m_RateTypeName = rateName;
		m_UpGradeRange = upRange;
		m_DownGradeRange = downRange;
		m_RewardQuantity = reward;
		m_RewardTypeName = rewardName;
	}
}
