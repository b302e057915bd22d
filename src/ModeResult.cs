/*
 * Fills the mode result screen once and routes its buttons to other result views or back to the
 * lobby. The first call to ShowModeResult sets the title, the visible buttons, the gold-plus
 * banner, the score list or time attack score, and the end-game tutorial. ShowRecoreScore runs the
 * record check separately. Every lobby button ends in ReturnLobby, which stores the target tab
 * globally and loads the Lobby scene.
 */
using UnityEngine;

using static CRSystem;

public class ModeResult : MonoBehaviour {


	public enum eButton
	{
		OkButton,		// hurdle mode only
		ReturnMyCarHouse,
		ReturnRank,
		ReturnShop,

		GotoCraShop,
	}

	public ResultManager m_ResultManager;
	public TimeAttackScore m_TimeAttackScore;
	
	public ModeScoreList m_ScoreList;
	
	public UILabel		m_TitleName;
	/// <summary>
	/// Indexed by casting eButton values, so the array order must match the enum, from OkButton at
	/// 0 to GotoCraShop at 4.
	/// </summary>
	public UIButton[]	m_ButtonGroup;
	public UILabel		m_HaveGold;
	public TweenAlpha	m_GoldPlusAlpha;
	public GameObject	m_GoldPlusEvent;
	
	public Tutorial_GameEnd m_GameEndTutorial;

	/// <summary>
	/// Guards ShowModeResult so the score rows are built once; a repeated init would instantiate
	/// them again.
	/// </summary>
	private bool m_FirstInit = true;
	private bool m_FirstReScore = true;

	public void ShowModeResult()
	{
		if( m_FirstInit )
		{
			m_FirstInit = false;
			
			InitModeResult();
		}
	}
	
	public void ShowRecoreScore()
	{
		Tracer.Log("showRecoreScore");
		// With the new year event on, a disabled gold-plus content returns early and skips the
		// record check too; when it is enabled and the plus state is set, the fade tween starts.
		if( m_ResultManager.m_IsNewYearEvent )
		{
			if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.GoldPlusEvent ) == false ) return;

			if( GlobalData.m_IsPlusGoldPlusState )
			{
				m_GoldPlusAlpha.enabled = true;
			}
		}

		// The record check runs only for the new year event, and only once per component.
		if( m_ResultManager.m_IsNewYearEvent )
		{
			if( m_FirstReScore )
			{
				m_FirstReScore = false;
				_InitModeResult();
			}
		}
	
	}
	
	private void InitModeResult()
	{
		SetTitleLabel();
		
		SetButton();

		SetGoldPlus();
		
		if( GlobalData.m_PlayMode != ePlayLevel.TimeAttack )
		{
			m_ScoreList.InitScoreList( GlobalData.m_PlayMode );
		}
		else
		{
			NGUITools.SetActive( m_TimeAttackScore.gameObject, true );
			m_TimeAttackScore.InitScore();
		}
		
	
		if( GlobalData.m_IsGameEndTutorial == false ) // 튜토리얼을 성공했으면 최초 성공 튜토리얼 실행하지 않는다.
		{
			NGUITools.SetActive( m_GameEndTutorial.gameObject, true );
		    m_GameEndTutorial.SetGameEndTutorial(false); 
		}
		else
		{
			NGUITools.SetActive( m_GameEndTutorial.gameObject, false );
		}
	}
	
	public void _InitModeResult()
	{
		// Time attack gets no record check here; only the score list compares the score with the
		// saved record.
		if( GlobalData.m_PlayMode != ePlayLevel.TimeAttack )
		{	
			m_ScoreList.InitRecordScore();
		}
	}
	
	
	private void SetTitleLabel()
	{
		// Modes other than these three leave the title text unchanged.
		switch( GlobalData.m_PlayMode )
		{
			case ePlayLevel.Drive:
				m_TitleName.text = Localization.instance.Get("DriveModeState");
			break;

			case ePlayLevel.Boss:
				m_TitleName.text = Localization.instance.Get("BossModeState");
			break;

			case ePlayLevel.TimeAttack:
				m_TitleName.text = Localization.instance.Get("TimeAttack");
			break;

		}
	}
	 
	private void SetHaveGold()
	{
		m_HaveGold.text = PlayerDataBase.instance.gameMoney.ToString();
	}
	
	private void SetGoldPlus()
	{
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.GoldPlusEvent ) )
		{
			NGUITools.SetActive( m_GoldPlusEvent, true );
		}
		else
		{
			NGUITools.SetActive( m_GoldPlusEvent, false );
		}
	}
	
	public void SetButton()
	{
		// Every button is hidden first, then one branch shows its own set: encore mode wins over
		// hurdle mode, which wins over the default three lobby buttons. Gold is shown in the
		// encore and default cases only.
		for(int i=0; i<m_ButtonGroup.Length; ++i)
		{
			NGUITools.SetActive( m_ButtonGroup[i].gameObject, false );
		}
		
		if( GlobalData.m_IsEncoreMode )
		{
		 	NGUITools.SetActive( m_ButtonGroup[ (int)eButton.GotoCraShop ].gameObject, true );
			
			SetHaveGold();
		}
		else if( m_ResultManager.m_IsEnableHurdleMode && GlobalData.m_PlayMode != ePlayLevel.TimeAttack )
		{
		 	NGUITools.SetActive( m_ButtonGroup[ (int)eButton.OkButton ].gameObject, true );
		}
		else
		{
		 	NGUITools.SetActive( m_ButtonGroup[ (int)eButton.ReturnMyCarHouse ].gameObject, true );
		 	NGUITools.SetActive( m_ButtonGroup[ (int)eButton.ReturnRank ].gameObject, true );
		 	NGUITools.SetActive( m_ButtonGroup[ (int)eButton.ReturnShop ].gameObject, true );
			
			SetHaveGold();
		}
		
	}
	
	void OnOk()
	{
		m_ResultManager.ChangeViewResult( ResultManager.eResultState.TotalResult );	
	}
	
	void OnReturnShop(GameObject sender)
	{
		ReturnLobby( sender, eLobbyTabPage.ShopPage );
	}
	
	void OnReturnRanking(GameObject sender)
	{
		ReturnLobby( sender, eLobbyTabPage.RankPage );
	}
	
	void OnReturnMyCarHouse(GameObject sender)
	{
		ReturnLobby( sender, eLobbyTabPage.MyCarHousePage );
	}

	void OnGotoCraShop(GameObject sender)
	{
		// Goes to the car house tab, the same target as OnReturnMyCarHouse.
		ReturnLobby( sender, eLobbyTabPage.MyCarHousePage );
	}
	
	protected void ReturnLobby(GameObject sender, eLobbyTabPage eLobbyTabPageType)
	{
		GameObject popup = GameObject.FindGameObjectWithTag( "Popup" );
		
		// 돌아가기 페이드효과 시간 재정비
		FadeEffect.Shot( popup, Color.black, 0f, 1f, 1f, false );

		Player.instance.Clear();
		GlobalData.m_LobbyStartPage = eLobbyTabPageType;
		
		UIButton _btn = sender.GetComponent<UIButton>();	
		// Only when the sender has a UIButton is time scale reset to 1 and the button disabled,
		// which keeps a second click from starting another load.
		if( _btn != null ) 
		{
			Time.timeScale = 1;
			_btn.isEnabled = false;
		}
		
		// A random driver that is both owned and attached is cleared, and a newly created random
		// driver index is given to the player before leaving.
		if(true == DriverDataBase.inst.randomDriverdata.isHave)
		{
			if(true == DriverDataBase.inst.randomDriverdata.isAttached)
			{
				DriverDataBase.inst.randomDriverdata.Clear();
				int randomDriverIndex = GlobalData.CreateRandomDriver();
				Player.instance.driverIndex = randomDriverIndex;
			}
		}

		GlobalData.m_ReturnLobbyPage = eLobbyTabPageType;
		GlobalData.m_NextScene = eScene.Lobby;
		// The target tab goes into the return page, while the select page is set to MaxCount.
		GlobalData.m_SelectLobbyPage = eLobbyTabPage.MaxCount;
				
		Application.LoadLevel( "Lobby" );
	}
	
	
}
