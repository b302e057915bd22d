/*
 * Mode-selection popup: each button handler raises its matching event and then releases this
 * object through the shared release call, while cancel shows the car viewport again before
 * releasing.
 */
using UnityEngine;

public class DriveModeInfo : MonoBehaviour {
	public UISlider hiddenGauge;

	public delegate void DEL_DriveModeSelect();

	[HideInInspector]
	public event DEL_DriveModeSelect m_delDriveMode;

	[HideInInspector]
	public event DEL_DriveModeSelect m_delTimeAttackMode;

	[HideInInspector]
	public event DEL_DriveModeSelect m_delBossMode;

	[HideInInspector]
	public event DEL_DriveModeSelect m_delHudleMode;

	public Title m_Title;

	private void Awake(){

		//보스게이지 연출
		if( Glocalization.instance.spec.isBossMode ){ 
			// Gauge fill is the player's max distance over the boss distance, capped at 1; for
			// example, 300 over 600 gives 0.5.
			float MaxPercent = Mathf.Min( (float)Player.instance.m_maxDist / (float)Obf_BossData._distToBoss, 1.0f);
			hiddenGauge.sliderValue = MaxPercent;
		}
	}


	void OnCancel(){

		ViewPortCar.instance.SetVisible(true);

		Release();
	}

	void OnDriveMode() {
		m_delDriveMode();

		Release();
	}
	
	void OnTimeAttackMode() {
		m_delTimeAttackMode();

		Release();
	}


	void OnBossMode() {
		m_delBossMode();

		Release();
	}

	void OnHudleMode() {
		m_delHudleMode();

		Release();
	}
	
	private void Release() {
		CRSystem.s_dp_Local.release_GameObject( gameObject );
	}
}
