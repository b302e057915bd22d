/*
 * Only in time-attack runs, this instantiates the time-attack background from the asset bundle
 * under this object, names it Background and keeps its TimeAttackBackground component; for other
 * play levels nothing is created.
 */
using UnityEngine;

public class TimeAttackBackgroundManager : MonoBehaviour
{
	private GameObject 				m_Map;
	public TimeAttackBackground 	m_Background;

	/// <summary>
	/// マップの作成と再生
	/// </summary>
	public void	InitBackgroundManager() {
		if (CRSystem.g_Instance.g_data.playLevel != CRSystem.ePlayLevel.TimeAttack) {
			return;
		}

		m_Map	= Instantiate(AssetBundleManager.instance.GetResourceGameObject("Background", "Background_TimeAttack")) as GameObject;
		GOStatic.SetParent(m_Map, gameObject);
		m_Background	= m_Map.GetComponent<TimeAttackBackground>();
		m_Map.name	= "Background";
	}
}
