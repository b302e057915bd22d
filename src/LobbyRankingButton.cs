using UnityEngine;

/// <summary>
/// LobbyRankingButton.cs
/// 로비화면 상단의 '랭킹' 버튼. 
/// 누르면 랭킹화면으로 이동된다.
/// </summary>
public class LobbyRankingButton : MonoBehaviour
{
	/// <summary>
	/// Index into m_HomeButton: Home is shown while on the rank page, GoToHome elsewhere.
	/// </summary>
	private enum eHomeButtonState {
		Home			= 0,
		GoToHome,
		MAXCOUNT
	}

	public GameObject[] m_HomeButton;
	public LobbyMain	m_LobbyMain;

	/// <summary>
	/// Home Icon Changer
	/// </summary>
	public void OnSetHomeButton ()
	{
		GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.RankPage);
		m_LobbyMain.currentMenu = CRSystem.eLobbyTabPage.RankPage;

		// Moves the item mark from the ready tab over to the other flag when leaving for ranking.
		if(CRSystem.eej.ࡌ) {
			CRSystem.eej.ࢎ = true;
			CRSystem.eej.ࡌ = false;
		}
	}

	/// <summary>
	/// Set Rank Button
	/// </summary>
	public void SetRankBtn ()
	{
		if(m_LobbyMain.currentMenu == CRSystem.eLobbyTabPage.RankPage) {
			NGUITools.SetActive(m_HomeButton[(int)eHomeButtonState.GoToHome], false);
			NGUITools.SetActive(m_HomeButton[(int)eHomeButtonState.Home], true);
		} else {
			NGUITools.SetActive(m_HomeButton[(int)eHomeButtonState.GoToHome], true);
			NGUITools.SetActive(m_HomeButton[(int)eHomeButtonState.Home], false);
		}
	}
}
