/*
 * Sets up the time-attack UI: it hides a fixed set of scene objects found by name, finds the
 * timer, best-record and section-lap components in the scene, and offers start and stop for the
 * timer. Other code reaches the timer through this class; TimeAttackStartLine calls PlayTimer and
 * TimeAttackSectionRapTime reads m_TimeAttackTimer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIの更新、UI非表示要素を設定する。
/// </summary>
public class TimeAttackUIManager : MonoBehaviour {
	public TimeAttackTimer				m_TimeAttackTimer;
	public TimeAttackBestRecord 		m_BestRecordUI;
	public TimeAttackSectionRapTime		m_SectionRapTimeUI;

	private List<GameObject>	m_HideUIList = new List<GameObject> ();	// 非表示リスト配列
	
	/// <summary>
	/// UIマネージャー設定
	/// </summary>
	public void InitUIManager () {
		// TymeAttackモード以外はリターンする
		if(CRSystem.sharedData.GetCurrentPlayLevel() != CRSystem.ePlayLevel.TimeAttack) return;

		// UI非表示要素を設定
		AddHideUIList( GameObject.Find("Rival_Panel") );	// ランニングスコア
		AddHideUIList( GameObject.Find("TxtFont") );		// ランニング文字
		AddHideUIList( GameObject.Find("PTgold") );			// 獲得ゴールド数
		AddHideUIList( GameObject.Find("PTgoldIcon") );			// 獲得ゴールド数
		
		// Found across the whole scene, replacing any inspector assignment. PlayTimer and
		// StopTimer call through this field, so it must be found.
		this.m_TimeAttackTimer = FindObjectOfType(typeof(TimeAttackTimer)) as TimeAttackTimer;
	    this.m_BestRecordUI = FindObjectOfType(typeof(TimeAttackBestRecord)) as TimeAttackBestRecord;
		this.m_SectionRapTimeUI = FindObjectOfType(typeof(TimeAttackSectionRapTime)) as TimeAttackSectionRapTime;
		
		HideUI();
		CRSystem.sharedData.SetPlayOrdinalNumber();
	}
	
	/// <summary>
	/// タイマー更新
	/// </summary>
	public void UpdateUI () {}
	
	/// <summary>
	/// 設定されたタイマーを開始させる
	/// </summary>
	public void PlayTimer(){
		this.m_TimeAttackTimer.InitPlayTimer ();
	}

	/// <summary>
	/// 設定されたタイマーを停止させる。
	/// </summary>
	public void StopTimer(){
		this.m_TimeAttackTimer.EndTimer();
	}
	
	/// <summary>
	/// UI非表示オブジェクトをリストへ追加させる。
	/// </summary>
	/// <param name="_obj">オブジェクト</param>
	void AddHideUIList(GameObject _obj){
		m_HideUIList.Add(_obj);
	}

	/// <summary>
	/// UIを非表示にする。
	/// </summary>
	void HideUI(){
		// Deactivates every object collected in InitUIManager.
		for (int i  = 0 ; i < this.m_HideUIList.Count ; i++) {
			NGUITools.SetActive(this.m_HideUIList[i],false);
		}
	}
}
