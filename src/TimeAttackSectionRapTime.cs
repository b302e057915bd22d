/*
 * Measures and shows lap times for each section in time-attack. SetSectionRapTime is called with
 * the index of the section just finished. It takes the time since its previous call from the race
 * timer and stores it in milliseconds. It then updates the labels, compares the lap with the saved
 * section time, and slides the panel in and out. UpdateSectionBest writes the stored laps to
 * shared data.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// タイムアタック時のラップタイムを計算するクラス
/// </summary>
public class TimeAttackSectionRapTime : MonoBehaviour {

	private float m_PrevPlayTime;						// ラップタイム計算に使う
	private Vector3 m_InitPos = new Vector3(1355, 
                                            -361, 0);	// ラップラベルを見える状態にするのに使う
	private Vector3 m_CenterPos = new Vector3(508, 
                                              -361, 0);	// ラップラベルを見える状態にするのに使う
	private Vector3 m_EndPos = new Vector3(140, 
                                           -159, 0);		// ラップラベルを見える状態にするのに使う	
	
	public UILabel m_RapTime;	// ラップタイム
	public UILabel m_Section;	// セクション
	public UILabel m_RapTimeGap;// ベストタイム差
	
	public int[] m_SectionRapTime = new int [5];	// ラップタイム(int型・小数点以下含まない）

	/// <summary>
	/// セクションラップタイム計算
	/// </summary>
	/// <param name="_whatSection">現在どのセクションを抜けたか</param>
	public void SetSectionRapTime(int _whatSection){
		// m_PrevPlayTime starts at 0, so the first section is measured from the timer's start. For
		// example, timer 75.25 and previous 50.0 give 25.25 s, stored as 25250.
		float _rapTime = Player.instance.m_TimeAttackManager.m_UIManager.m_TimeAttackTimer.GetPlayTime() - m_PrevPlayTime;
		int _intRapTime = (int)(_rapTime * 1000.0f);
		// _whatSection must be 0..4 for the five-entry array; the section label shows it plus one.
		m_SectionRapTime[_whatSection] = _intRapTime;

		m_PrevPlayTime = Player.instance.m_TimeAttackManager.m_UIManager.m_TimeAttackTimer.GetPlayTime();
		
		m_RapTime.text = TimeAttackRankingDataBase.instance.GetTimeToString(_intRapTime);

		// セクション数を表示
		string _sectionText = string.Format( Localization.instance.Get("Section"), _whatSection+1);
		m_Section.text = _sectionText;
		SetSectionBestRapTimeGap(_whatSection);
	}

	/// <summary>
	/// ベストラップタイムの差を表示。
	/// </summary>
	void SetSectionBestRapTimeGap(int _whatSection){
		int _fetchSectionTime = CRSystem.sharedData.GetTimeAttackSectionTime(_whatSection);
		int _defference = m_SectionRapTime[_whatSection] - _fetchSectionTime;

		// 初回プレイ時は表示しない
		if(_fetchSectionTime == 0){
			// A saved time of 0 means there is no record yet. The gap label is hidden but is still
			// filled in and animated.
			NGUITools.SetActive(m_RapTimeGap.gameObject, false);
		}else{
			NGUITools.SetActive(m_RapTimeGap.gameObject, true);
		}

		// 表示する文章を作成
		if(_defference >= 0){
			// The gap is shown in seconds: 25250 against a saved 24000 gives (+1.25). Equal or
			// slower laps get a plus sign; faster laps show the negative value as is.
			string _replacedSymbol = string.Format("(+{0})", _defference / 1000.0f);
			m_RapTimeGap.text = _replacedSymbol;
			m_RapTimeGap.color = new Color(0.0f,0.3921f,1.0f);
		}else{
			string _replacedSymbol = string.Format("({0})", _defference / 1000.0f);
			m_RapTimeGap.text = _replacedSymbol;
			m_RapTimeGap.color = new Color(1.0f,0.0f,0.2352f);
		}

		StartCoroutine(StartAnimation());
	}
	
	/// <summary>
	/// セクションベストラップタイムを設定
	/// </summary>
	public void UpdateSectionBest(){
		// Each section's saved value is overwritten with this run's lap.
		for(int i  = 0 ; i < m_SectionRapTime.Length ; i++ ){
			int _fetchSectionTime = CRSystem.sharedData.GetTimeAttackSectionTime(i);
			
			if(_fetchSectionTime == 0){
				CRSystem.sharedData.SetTimeAttackSectionTime( i, m_SectionRapTime[i] );
			}else{
				CRSystem.sharedData.SetTimeAttackSectionTime( i, m_SectionRapTime[i] );
			}
		}
	}
	
	/// <summary>
	/// ラップタイム用のアニメーションを表示する。
	/// </summary>
	IEnumerator StartAnimation(){
		transform.localPosition = m_InitPos;
		TweenPosition.Begin(this.gameObject, 0.5f, m_CenterPos);
		// WaitForSeconds uses scaled time, so this pause lasts longer while Time.timeScale is
		// lowered at the goal.
		yield return new WaitForSeconds(1.0f);
		TweenPosition.Begin(this.gameObject, 0.5f, m_EndPos);
	}
 }
