/*
 * Counts race time while started and shows it in milliseconds through the sprite number display.
 * The running value is kept in the wrapped m_PlayTime.
 */
using UnityEngine;

/// <summary>
/// タイムアタック時のタイマー処理関連クラス
/// </summary>
public class TimeAttackTimer : MonoBehaviour {
	private const float m_MaxTime = 5940f;	// 99分表示できる

	public bool m_IsStartTimer;
	
	private FloatCrypto _mPlayTime = new FloatCrypto(0.0f);
	public float m_PlayTime {
		get { return this._mPlayTime.Get();}
		set { this._mPlayTime.Set(value);}
	}

	// タイマー表示で使う
	public SortNumericSprite	m_Numeric_Timer;
	
	private void Start(){
		this.m_Numeric_Timer.SetDateTimeSpriteForInGame(0);
	}
	
	/// <summary>
	/// プレイ時間を返す
	/// </summary>
	public float GetPlayTime(){
		return m_PlayTime;
	}
	
	/// <summary>
	/// プレイタイマーの初期化
	/// </summary>
	public void InitPlayTimer(){
		// m_PlayTime is not reset here, so a restart continues from the time already counted.
		m_IsStartTimer = true;
		this.m_Numeric_Timer.SetDateTimeSpriteForInGame(0);
	}
	
	/// <summary>
	/// プレイタイマーを止める
	/// </summary>
	public void EndTimer(){
		m_IsStartTimer = false;
	}
	
	private void Update () {
		// タイマーがスタートしてない場合リターン
		if(!m_IsStartTimer) {
			return;
		}
		
		// Time.deltaTime is scaled, so the timer slows along with Time.timeScale.
		m_PlayTime += Time.deltaTime;
		CalculationTime();
	}

	/// <summary>
	/// スプライトナンバリング処理
	/// </summary>
	private void CalculationTime(){		
		// Seconds are converted to whole milliseconds by truncation: 12.3456 gives 12345.
		int _time = (int)(m_PlayTime * 1000);
		SetTimerSprite(_time);
	}
	
	private void SetTimerSprite(int _setTime){
		// Seprite数値反映()を処理
		this.m_Numeric_Timer.SetDateTimeSpriteForInGame(_setTime);
	}
}
