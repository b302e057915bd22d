/*
 * Passes the ranking database's common data and user list, together with the group flag, to the
 * header and scroll list views.
 */
using UnityEngine;

public class UIGlobalRankingMain : MonoBehaviour
{
	public UIGlobalRankUserScrollList m_UserScrollList;
	public UIGlobalRankCommon m_RankCommon;
	
	public void Init( GlobalRankingDataBase globalRankingDB, bool isExistGroup )
	{
		m_RankCommon.Init( globalRankingDB.GetCommonData(), isExistGroup );
		m_UserScrollList.Init( globalRankingDB.GetUserDataList(), isExistGroup );
	}
}
