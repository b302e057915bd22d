/*
 * Lobby tab page for characters. It shows the trade button only when that content is enabled, and
 * sets the title and starts notify popups on activation. It passes activate and deactivate to the
 * character UI. Tutorial and trade popups report back through a handle created in OnActive, and an
 * Ok result refreshes the trade view.
 */
using UnityEngine;

public class LobbyDriverPage : NNTabDialogPage
{
	public LobbyGameReadyButton			readyButton;
	public DriverUnit					m_MainUI;
	public GameObject					m_CharTradeButton;

	protected PopupStd.ResultHandle 	m_PopupResultHandle;

	public override void OnInitialize()
	{
		base.OnInitialize();

		if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.CharacterRewardSell) == true)
		{
			NNUtil.SetActive(m_CharTradeButton, true);
		}
		else
		{
			NNUtil.SetActive(m_CharTradeButton, false);
		}
	}

	public override void OnActive()
	{
		base.OnActive();

		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Character");
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Driver);

		// The handle exists only after the page has been activated, so the tutorial and trade
		// popups depend on OnActive having run first.
		m_PopupResultHandle = new PopupStd.ResultHandle(PopEndReceiver);

		readyButton.CheckToolBoxItem();

		m_MainUI.OnActive();
	}
	
	public override void OnDeactive()
	{
		base.OnDeactive();

		m_MainUI.OnDeactive();
	}

	void OnTutorial()
	{
		Tutorial_Page_Driver.Create(m_PopupResultHandle);
	}

	void OnDriverTradePop()
	{
		if(m_MainUI.haveDriverCount > 1)
		{
			// 캐릭터 교환 팝업
			int specialDriverCount = CRSystem.instance.driverCount;
			
			// Each unowned driver at index 4, 5 or 6 lowers the target. With driverCount 7 and
			// none of them owned the target is 4: owning 4 drivers gives the first message, owning
			// 3 opens the trade popup.
			if(!IsHaveDriver(4))
			{
				specialDriverCount -= 1;
			}
			
			if(!IsHaveDriver(5))
			{
				specialDriverCount -= 1;
			}
			
			if(!IsHaveDriver(6))
			{
				specialDriverCount -= 1;
			}
			
			if(m_MainUI.haveDriverCount >= specialDriverCount)
			{
				// 등가 교환만 남았습니다. 
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "DontTryTradeCharacter_Buy");
			}
			else
			{
				TradeCharacterPop.Create(m_PopupResultHandle);
			}
		}
		else
		{
			// 교환 불가
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "DontTryTradeCharacter");
		}
	}

	public bool IsHaveDriver(int _index)
	{
		return CRSystem.instance.drivers[_index].haveDriver;
	}

	void PopEndReceiver(PopupResult Result)
	{
		if(Result.resultType == PopupResult.eResultType.Ok)
		{
			m_MainUI.UpdateTradeUI();
		}
	}

	public void OnShowEquipment()
	{
		GameEventSystem.instance.RequestChangeLobbyMainTab( CRSystem.eLobbyTabPage.EquipmentPage );
	}
}
