using static CRSystem;

/// <summary>
/// The values the race result hands on to the lobby, and the rank helpers of the result screens;
/// each reads and writes the game state kept in CRSystem.
/// </summary>
public class GlobalData
{
	public static bool m_IsEncoreMode = false;
	public static int m_TotalResultRankNo = 0;

	public static ePlayLevel m_PlayMode
	{
		get { return Instance.currentPlayLevel; }
		set { Instance.currentPlayLevel = value; }
	}

	public static eLobbyTabPage m_LobbyStartPage
	{
		get { return Instance.m_eCurrentLobbyPage; }
		set { Instance.m_eCurrentLobbyPage = value; }
	}

	public static eLobbyTabPage m_ReturnLobbyPage
	{
		get { return Instance.m_eCurrentLobbyPage; }
		set { Instance.m_eCurrentLobbyPage = value; }
	}

	public static eLobbyTabPage m_SelectLobbyPage
	{
		get { return Instance.m_eRequestLobbyPage; }
		set { Instance.m_eRequestLobbyPage = value; }
	}

	public static eScene m_NextScene
	{
		get { return Instance.m_eCurrentScene; }
		set { Instance.m_eCurrentScene = value; }
	}

	public static string m_SendName
	{
		get { return Instance.rideCarName; }
		set { Instance.rideCarName = value; }
	}

	public static bool m_IsPlusGoldPlusState
	{
		get { return m_IsNewYear; }
		set { m_IsNewYear = value; }
	}

	public static bool m_IsGameEndTutorial
	{
		get { return Instance.isTutorialComplete; }
	}

	public static RankData GetRankListData(ePlayLevel level)
	{
		return GetRankDataByLevelType(level);
	}

	public static RankData GetRankListData(eRankType type)
	{
		return Instance.GetMyInfo(type);
	}

	/// <summary>
	/// The first entry below the given score on that ranking, the one the player passes; null when
	/// the score passes nobody.
	/// </summary>
	public static RankData GetOtherRankListData(eRankType type, int score)
	{
		return Instance.GetCompareRank(type, score);
	}

	public static int CalculateTotalScore(int score)
	{
		return Instance.GetTotalScore(score);
	}

	public static void SortTotalRankScore()
	{
		Instance.SortRank(eRankType.Total);
	}

	/// <summary>
	/// The driver the player races with once a borrowed random driver is dropped: the selected one.
	/// </summary>
	public static int CreateRandomDriver()
	{
		return Instance.GetSelectedDriverIndex();
	}
}
