// グローバルに登録したいゲーム内で発生したイベント
public class GameEventSystem 
{
	// デリゲート登録用型定義 ///////////////////////////////////////////////////////////////////////////
	public delegate void EventHandle_Default();
	public delegate void EventHandle_ParamBool( bool value );
	public delegate void EventHandle_ParamFloat( bool value );
	public delegate void EventHandle_ParamInt( int value );
	public delegate void EventHandle_ParamLong( long value );


	// デリゲート登録用型定義 ///////////////////////////////////////////////////////////////////////////

	// グローバルイベント //////////////////////////////////////////////////////////////////

	// メールボックスの新着情報
	protected bool										m_IsMailBoxNewItem;
	public event EventHandle_ParamBool 					EventHandle_MailBoxNewItem;


	// ゲームスタート
	public event EventHandle_Default 					EventHandle_GameStart;


	// ロビーメインタブを変更リクエスト
	public event EventHandle_ParamInt					EventHandle_RequestChangeLobbyMainTab;


	// ゲーム内リザルトの完全終了
	public event EventHandle_Default 					EventHandle_InGameCompleteFinish;


	// 景品新着情報
	protected bool										m_IsAwardNewItem;
	public event EventHandle_ParamBool 					EventHandle_AwardNewItem;


	// シングルトン /////////////////////////////////////////////////////
	protected static GameEventSystem ms_Instance = null;
	/// <summary>
	/// Created the first time it is accessed. All subscribers and all callers that raise events
	/// share this one instance and its cached flags.
	/// </summary>
	public static GameEventSystem instance
	{
		get
		{
			if( ms_Instance == null )
			{
				ms_Instance = new GameEventSystem();
			}

			return ms_Instance;
		}
	}


	// メールボックスの新着情報
	public bool isMailBoxNewItem
	{
		get { return m_IsMailBoxNewItem; }
	}
	/// <summary>
	/// Stores the flag before notifying. A handler that reads isMailBoxNewItem sees the new value,
	/// and a later subscriber can read the last state without having been notified.
	/// </summary>
	public void OnMailBoxNewItem( bool isNewItem  )
	{
		m_IsMailBoxNewItem = isNewItem;

		// The null check skips the call when nobody has subscribed, because invoking a null event
		// throws.
		if( null != EventHandle_MailBoxNewItem )
		{
			// 登録されている人に呼んでもらう
			EventHandle_MailBoxNewItem( m_IsMailBoxNewItem  );
		}
	}



	// ゲームスタート
	public void OnGameStart()
	{
		if( null != EventHandle_GameStart )
		{
			// 登録されている人に呼んでもらう
			EventHandle_GameStart();
		}
	}



	// ロビーメインタブを変更リクエスト
	public void RequestChangeLobbyMainTab( CRSystem.eLobbyTabPage eLobbyPage )
	{
		// Subscribers receive the page as its int value. After they are notified, a locked lobby
		// tab is forced open by setting isLobbyTabForceChange and clearing the lock. The change
		// effect plays even when nobody has subscribed.
		if( null != EventHandle_RequestChangeLobbyMainTab )
		{
			// 登録されている人に呼んでもらう
			EventHandle_RequestChangeLobbyMainTab( (int)eLobbyPage );
		}

		// おまけ処理//////////////////////
		if( CRSystem.instance.isLobbyTabLocked == true )
		{
			// タブ切り替えの非常措置
			CRSystem.instance.isLobbyTabForceChange = true;	
			CRSystem.instance.isLobbyTabLocked = false;
		}

		// 演出用//////////////////////
		CRSystem.instance.PlayLobbyTabChangeEffect(eLobbyPage);



	}




	// ゲーム内リザルトの完全終了
	public void OnInGameCompleteFinish()
	{
		// A notification with no parameters and no cached state, unlike the mail and award events.
		if( null != EventHandle_InGameCompleteFinish )
		{
			// 登録されている人に呼んでもらう
			EventHandle_InGameCompleteFinish();
		}
	}



	// 景品新着情報
	public bool isAwardNewItem
	{
		get { return m_IsAwardNewItem; }
	}
	/// <summary>
	/// Works like OnMailBoxNewItem: it stores the award flag first, then passes it to the
	/// subscribers.
	/// </summary>
	public void OnAwardNewItem( bool isNewItem  )
	{
		m_IsAwardNewItem = isNewItem;

		if( null != EventHandle_AwardNewItem )
		{
			// 登録されている人に呼んでもらう
			EventHandle_AwardNewItem( m_IsAwardNewItem  );
		}
	}

	
	

}
