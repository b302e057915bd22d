/*
 * Only in time-attack runs, during Awake this shows the stored score for the current play level as
 * a time on the in-game digit display. When no level data exists, it shows 0 instead.
 */
using UnityEngine;

/// <summary>
/// TimeAttack中の最高記録の作成と更新
/// </summary>
public class TimeAttackBestRecord : MonoBehaviour
{
    #region Variable
	public SortNumericSprite 		m_Numeric_BestTime;
    #endregion
    
    #region UnityEngine UnityMethod
    void Awake()
	{
		if (CRSystem.g_Instance.g_data.playLevel != CRSystem.ePlayLevel.TimeAttack) {
			return;
		}

        int	bestTimeScore = ( CRSystem.g_Instance.PlayLevelData(CRSystem.g_Instance.g_data.playLevel) != null ) ? CRSystem.g_Instance.PlayLevelData(CRSystem.g_Instance.g_data.playLevel).score : 0;

        m_Numeric_BestTime.SetDateTimeSpriteForInGame(bestTimeScore);       
    }
	#endregion
    
    #region Method
    	#region callback
		#endregion
	#endregion
}
