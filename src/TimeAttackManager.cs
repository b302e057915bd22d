/*
 * Connects the time-attack managers found among this object's children and drives them each frame.
 * InitManager must run first, because Update calls through the fields it fills. Update skips
 * everything outside time-attack mode, while paused, during the tutorial, or once the result
 * screen has started.
 */
using UnityEngine;

/// <summary>
/// タイムアタック用のマネージャークラス
/// </summary>
public class TimeAttackManager : MonoBehaviour {
	public TimeAttackUIManager			m_UIManager;
	public TimeAttackBackgroundManager  m_BackgroundManager;
	public TimeAttackEnemyManager		m_EnemyManager;
	public TimeAttackItemManager		m_ItemManager;
	public TimeAttackPlayerManager		m_PlayerManager;
	
	/// <summary>
	/// 関連クラスの初期化
	/// </summary>
	public void InitManager ()
    {
		this.m_UIManager = GetComponentInChildren<TimeAttackUIManager>();
		this.m_BackgroundManager = GetComponentInChildren<TimeAttackBackgroundManager>();
		this.m_EnemyManager = GetComponentInChildren<TimeAttackEnemyManager>();
		this.m_ItemManager = GetComponentInChildren<TimeAttackItemManager>();
		this.m_PlayerManager = GetComponentInChildren<TimeAttackPlayerManager>();

		this.m_UIManager.InitUIManager();
		this.m_BackgroundManager.InitBackgroundManager();
		this.m_EnemyManager.InitEnemyManager();
		this.m_ItemManager.InitItemManager();
		// The player manager is initialised last and receives this instance, since it later reads
		// m_ItemManager.goalLine through it.
		this.m_PlayerManager.InitPlayerManager(this);
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update ()
    {
		// TimeAttackモードではない場合リターンする
		if(CRSystem.sharedData.GetCurrentPlayLevel() != CRSystem.ePlayLevel.TimeAttack) return;
		
		Player player = Player.instance;
		
		if(player.isPause || player.isTutorial)
        {
			return;
        }

		// 結果スタート後は以下の更新をしない
		if(player.m_ResultManager != null && player.m_ResultManager.GetComponent<ResultManager>().m_IsStartResult){
			return;
		}
		
		// The background manager is initialised above but not updated here.
		this.m_UIManager.UpdateUI();
		this.m_EnemyManager.UpdateEnemy();
		this.m_ItemManager.UpdateItem();
		this.m_PlayerManager.UpdatePlayer();
	}
}
