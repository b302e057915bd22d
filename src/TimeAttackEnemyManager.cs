/*
 * Spawns time-attack enemies from a fixed pool. InitEnemyManager creates ten instances for each of
 * eleven types. Each UpdateEnemy call compares the player's distance with a moving threshold; once
 * it is passed, one regular enemy and possibly one special enemy are placed, plus a burst of up to
 * three during fast nitro. MakeEnemy reuses pool slots in turn and returns null once Car.carList
 * holds 30 entries.
 */
using UnityEngine;

/// <summary>
/// エネミーの管理をしているクラス
/// 距離を見ながら敵のコンポジションによる敵の配置を行い
/// MakeEnemyメソッドに配置レーン、種類の指示を飛ばしてプレハブ化させ生成する
/// TimeAttackのときにインスタンス化される
/// </summary>
public class TimeAttackEnemyManager : MonoBehaviour
{
    #region Variable
	private const	int 	m_MaxCount				= 10;
	/// <summary>
	/// The first index is the enemy type, 0 to 10, and m_EnemyIndex holds the next slot to use for
	/// each type.
	/// </summary>
	private Enemy[,] 		m_EnemyList 			= new Enemy[11, m_MaxCount];
	private int[] 			m_EnemyIndex 			= new int[11];
	public	int				m_TimeAttackStageLevel	= 7;
	
	float	m_NextEnemyPoint			= 0;
	float	m_StartMakeEnemyLenth		= 100;
	float 	m_TankerStartLength 		= 3000;
	float	m_TankerEndLength 			= 5000;
	float 	m_TumbrelStartLength 		= 2000;
	float	m_TumbrelEndLength 			= 5000;
	float	m_TankerCompositionInterval = 0;
	float	m_TumbrelCompositionInterval = 0;
    #endregion
    
    #region UnityEngine UnityMethod
    /// <summary>
    /// エネミーユニットを動的に作成する
    /// プレハブを配列に入れ、再利用する
    /// </summary>
	public void	InitEnemyManager() {
		if (CRSystem.g_Instance.g_data.playLevel != CRSystem.ePlayLevel.TimeAttack) {
			return;
		}
		
		for(int i = 0  ; i < 11 ; i++)
		{
			GameObject org = ResourceByOption.Load("Car/Enemy_" + ((Enemy.eEnemyType)i).ToString()) as GameObject;
			
			for(int j = 0 ; j < m_MaxCount ; j++)
			{
				GameObject obj = Instantiate(org) as GameObject;
				m_EnemyList[i, j]	= obj.GetComponentInChildren<Enemy>();
				GOStatic.SetParent(obj, gameObject);
				m_EnemyList[i, j].Create();
			}
		}
	}	
    #endregion
    
    #region Method
    	#region callback
		#endregion
		
    	#region public
	/// <summary>
	/// 敵の生成
	/// </summary>
	public void UpdateEnemy() {
	    GenerateEnemy();
	}
	/// <summary>
	/// エネミー情報、ナイトロ状態に応じて敵を生成するメソッド
	/// </summary>
	void GenerateEnemy()
	{	
	    Player player = Player.instance;

		// Nothing spawns until the distance reaches m_NextEnemyPoint plus 100, and each spawn
		// raises m_NextEnemyPoint.
		if(player.distance >= m_NextEnemyPoint + m_StartMakeEnemyLenth) 
		{
		    bool	change	= false;
		    
		    if( player.IsNitroState() == true ) {
			    float check	= 5.5f;
			    if( player.IsHyperBooster() == true ) {
				    check	= 6.5f;
			    }
			
			    // The speedRate limit falls as speed rises: at speed 100, nitro needs more than
			    // 4.5 and the hyper booster more than 5.5.
			    if(player.speedRate > check - player.speed * 0.01f)
			    {
				    int count = 0;
				    int start = CustomRandom.Range(0, 5);
				    // There are at most six tries, ending after three enemies; the lanes step from
				    // a random start and wrap within -2 to 2.
				    for(int i = 0 ; i < 6 && count < 3 ; i++) 
				    {
					    if(CustomRandom.Range(0, 50) < 35)
					    {
						    MakeEnemy(CustomRandom.Range(0, 8), (i + start) % 5 - 2);
						    count++;
					    }
				    }
				    
				    // The threshold advances by 10 plus the number of enemies spawned.
				    m_NextEnemyPoint += 10 + count;
			    }
			}
			    
			// change is not set to true in this method, so the regular placement also runs after a
			// burst.
			if(change == false) {
				int line = CustomRandom.Range(0, 5) - 2;
				// The type range starts at the smaller of level and 2; level 7 gives Range(2, 5).
				int level = Mathf.Min(m_TimeAttackStageLevel, 2);
				MakeEnemy(CustomRandom.Range(level, level + 3), line);
				// The special lane is the regular lane plus 2, wrapped: -2 becomes 0 and 1 becomes
				// -2, so it never matches the regular lane.
				int line2 = (line + 4) % 5 - 2;
				MakeSpecialEnemy(line2);
				
				// Level 7 gives 38 minus 5, so the next spawn is 33 units later.
				m_NextEnemyPoint += 38 - (int)(m_TimeAttackStageLevel * 0.8f);
			}
		}
	}
	
	/// <summary>
	/// プレハブを再利用してボックスの車に代入させることにより、動的に車を作成する
	/// </summary>
	Enemy MakeEnemy(int idx, int _line)
	{
		if(Car.carList.Count >= 30) {
			return null;
		}
		
		Enemy enemy = m_EnemyList[idx, m_EnemyIndex[idx]];
		NGUITools.SetActive(enemy.gameObject, true);
		
		enemy.Init(_line);
		// Slots are used in turn, so the eleventh request for one type reuses slot 0.
		m_EnemyIndex[idx] = (m_EnemyIndex[idx] + 1) % m_MaxCount; 
		return enemy;
	}
	
	void MakeSpecialEnemy(int _line) {
		Player player = Player.instance;
		// Type 10 appears between distances 3000 and 5000, each time 400 later than the previous
		// one; type 9 appears between 2000 and 5000 every 500, only when type 10 did not.
		if(player.distance >= m_TankerStartLength + m_TankerCompositionInterval && player.distance < m_TankerEndLength) 
		{
			MakeEnemy(10, _line);
			m_TankerCompositionInterval = m_TankerCompositionInterval + 400;
		}
		else if(player.distance >= m_TumbrelStartLength + m_TumbrelCompositionInterval && player.distance < m_TumbrelEndLength) 
		{
			MakeEnemy(9, _line);
			m_TumbrelCompositionInterval = m_TumbrelCompositionInterval + 500;
		}
		else {
			// Otherwise, the chance check uses 10 + level * 2, which is 24 at level 7, and the
			// type is 5 plus Range(0, min(level, 4)).
			if(CustomRandom.Range(0, 100) < 10 + m_TimeAttackStageLevel * 2) {
				MakeEnemy(5 + CustomRandom.Range(0, Mathf.Min(m_TimeAttackStageLevel, 4)), _line);
			}
		}
	}
		#endregion
	#endregion
}
