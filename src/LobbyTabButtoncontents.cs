/*
 * Holds the lobby's tab buttons, keeps their new-item marks in step with game state, and passes
 * tab presses on to LobbyMain or the ranking button. Awake publishes the instance, and Start
 * registers it on CRSystem.eej, subscribes to award notifications and refreshes every mark once.
 * OnDestroy removes the subscription.
 */
using UnityEngine;

public class LobbyTabButtonContents : MonoBehaviour
{
	protected static LobbyTabButtonContents ms_Instance;
	public static LobbyTabButtonContents instance { get { return ms_Instance; } }

	public LobbyTabButton m_ShopButton;
	public LobbyTabButton m_DriverButton;
	public LobbyTabButton m_MyCarHouseButton;
	public LobbyTabButton m_MailBoxButton;
	public LobbyTabButton m_AwardButton;

	public LobbyMain	m_LobbyMain;
	public LobbyRankingButton	m_LobbyRankingBtn;

	private void Awake()
	{
		ms_Instance	= this;
	}

	private void Start()
	{
		CRSystem.eej.ࠈ = this;
		GameEventSystem.instance.EventHandle_AwardNewItem += OnAwardNewItem;
		_UpdateUI();
	}

	private void _UpdateUI()
	{
		_UpdateMyCarHouseUI();
		_UpdateShopUI();
		_UpdateDriverUI();

		_UpdateAwardUI();
	}

	private void _UpdateShopUI()
	{
		bool isVisible = Glocalization.instance.option.isVisibleLobbyShopTabNewIcon;
		m_ShopButton.SetVisibleNewMark(isVisible);
	}

	private void _UpdateDriverUI()
	{
		bool isVisible = Glocalization.instance.option.isVisibleLobbyDriverTabNewIcon;
		m_DriverButton.SetVisibleNewMark(isVisible);
	}

	/// <summary>
	/// Runs after the subscription in Start, so any award event raised here reaches OnAwardNewItem
	/// below.
	/// </summary>
	private void _UpdateAwardUI()
	{
		//	보상탭에서 숫자가 사라졌다가 레벨업 포함 보상창 확인 후 다시 나타나는 문제 수정
		GameEventSystem.instance.OnAwardNewItem(CRSystem.eej.ࠁ);
	}

	private void _UpdateMyCarHouseUI()
	{
		bool isNewCar = CarInfoManager.instance.isNewCarInDataBase; 
		
		if(isNewCar)
		{
			m_MyCarHouseButton.SetVisibleNewMark(true);
		}
		else
		{
			m_MyCarHouseButton.SetVisibleNewMark(false);
		}
	}

	public void OnRankTab()
	{
		// Rank tab presses are ignored while CRSystem.eej.eex is set.
		if (CRSystem.eej.eex)
			return;
		
		m_LobbyRankingBtn.OnSetHomeButton();
	}

	public void OnShopTab()
	{
		m_LobbyMain.OnRequestChangeToShopPage();
	}

	public void OnMyCarHouseTab()
	{
		m_LobbyMain.OnRequestChangeToMyCarHousePage();
	}

	public void OnDriverTab()
	{
		m_LobbyMain.OnRequestChangeToDriverPage();
	}

	public void OnMailBoxAndInviteTab()
	{
		m_LobbyMain.OnRequestChangeToMailInvitePage();
	}

	public void OnRewardBtn()
	{
		m_LobbyMain.OnAchievementPopup();
	}

	private void OnDestroy()
	{
		// Removed here so the event no longer calls back into this destroyed component.
		GameEventSystem.instance.EventHandle_AwardNewItem -= OnAwardNewItem;
	}

	private void OnAwardNewItem(bool isNewItem)
	{
		// The argument is ignored; the mark follows GameEventSystem's isAwardNewItem.
		bool isVisible = GameEventSystem.instance.isAwardNewItem;
		NGUITools.SetActive(m_AwardButton.m_NewMarkObject, isVisible);
	}
}
