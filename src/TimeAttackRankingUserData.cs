//---------------------------------------------------------------
/*
 *	タイムアタックのランキングのユーザーのパラメータを管理
 */
//---------------------------------------------------------------
public class TimeAttackRankingUserData
{
	public CRSystem.RankData				m_rankData;

	public TimeAttackRankingUserData()
	{

	}

	public bool Init(long accountSeq, int timeAttack, int carNo, string carClass)
	{
		// ランキングに表示させる情報
		this.m_rankData = new CRSystem.RankData();

		// サーバーの情報に合わせる
		CRSystem.RankData tRankData = CRSystem.instance.GetRankData( CRSystem.eRankType.Drive, accountSeq );

		// Only accounts that have Drive ranking data are kept. Otherwise Init returns false and
		// the database drops the entry.
		if (tRankData != null)
		{
			this.m_rankData.CloneSelf( tRankData );
			// The rank stays 0 until SortRank numbers the list.
			this.m_rankData.rank	= 0;
			this.m_rankData.score	= timeAttack;
			// Converts the car number from 1-based to 0-based.
			this.m_rankData.carNo	= carNo - 1;
			this.m_rankData.carClass= CRSystem.ToCarClassType(carClass);
			return true;
		}
		return false;
	}
}
