using UnityEngine;

public class LobbyRankPage : NNTabDialog {

	protected LobbyMain m_MainMenu;
	
	//준비 버튼.
	public LobbyGameReadyButton readyButton;
	
	//게임센터..
	public GameCenter m_GameCenter;

	//추가된 버튼 지역화로 인한 스프라이트 처리...
	enum eGameCenterIcon
	{
		Achievement_AOS = 0,
		Achievement_IOS,
		LeaderBoard_AOS,
		LeaderBoard_IOS,

		MAXCOUNT
	}
	public UISprite[] m_GameCenterIconSprite;

	public GameObject m_WeeklyRankHelpButton;
	
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		m_MainMenu = m_Parent as LobbyMain;
	}

	public override void OnActive()
	{
		base.OnActive();
		
		// Entering this page marks the current scene as Lobby.
		if( CRSystem.s_dp_Local.m_gameScene != CRSystem.eScene.Lobby )
		{
			CRSystem.s_dp_Local.m_gameScene = CRSystem.eScene.Lobby;
		}

		// Keeps the buttons in step with later game-centre login changes while this page is
		// active.
		CRSystem.Event_GameCenterLogin += UpdateGameCenterLoginUI;
		
		readyButton.CheckToolBoxItem();		//ADUC-84 공구킷 상자가 없으면 꺼주고 있으면 켜준다.

		//게임센터 연동		
		InitGameCenterIcon();
		// InitGameCenterIcon already applies this same visibility.
		m_GameCenter.VisibleBtnObjs( CRSystem.isAlreadyGameCenterChecked );


		//타임어택으로 진입하는 경우 timeAttackPage로 자동으로 가주게끔 처리..
		if( CRSystem.s_dp_Local.m_playLevel == CRSystem.ePlayLevel.TimeAttack )
		{
			// Tab index 2 is opened when play level is TimeAttack.
			_ChangeActiveTab( 2, true);
		}

		m_WeeklyRankHelpButton.GetComponent<UIButtonMessage>().target = this.transform.parent.gameObject;
	}

	void InitGameCenterIcon()
	{
		for( int i =0; i < (int)eGameCenterIcon.MAXCOUNT ; ++i )
		{
			// Hides all icon variants, then shows only the AOS achievement and leaderboard icons.
			NGUITools.SetActive( m_GameCenterIconSprite[i].gameObject, false);
		}

		NGUITools.SetActive( m_GameCenterIconSprite[(int)eGameCenterIcon.Achievement_AOS].gameObject, true);
		NGUITools.SetActive( m_GameCenterIconSprite[(int)eGameCenterIcon.LeaderBoard_AOS].gameObject, true);

		m_GameCenter.VisibleBtnObjs( CRSystem.isAlreadyGameCenterChecked );
	}
	
	public override void OnDeactive() {

		CRSystem.Event_GameCenterLogin -= UpdateGameCenterLoginUI;


		base.OnDeactive();
	}
	/// <summary>
	/// 게임이 끝나고 다시 로비로 왔을 때, GC의 로그인 여부에 관계 없이 GC 버튼을 보여줬었다. 아닌 경우 숨기자!
	/// 여기서는 혹시 Init와의 쓸데없는 Duplicated Code를 막기 위해 찾는 건 x. 어차피 Event로 처리되니까.
	/// </summary>
	void UpdateGameCenterLoginUI( bool bFlag ){
		//게임센터..
		m_GameCenter.VisibleBtnObjs( bFlag );
	}

	void OnGamecenterLogin(){
		GameCenterManager.instance.GameCenterCheckLogin();
	}
}
