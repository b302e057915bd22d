/*
 * Moves the start line toward the player by the player's moveLength each frame and starts the race
 * timer once the player reaches the line.
 */
using UnityEngine;

/// <summary>
/// タイムアタック時、スタートライン処理
/// </summary>
public class TimeAttackStartLine : MonoBehaviour {
	void Update () {
		if(Player.instance.isPause || Player.instance.isTutorial) return;
		
		// カウントダウン表示時に、プレイヤーが近づいた時タイマー開始
		if(transform.localPosition.z <= Player.instance.mTrans.localPosition.z){
			// This call repeats every frame while the player is at or past the line, not just
			// once.
			Player.instance.m_TimeAttackManager.m_UIManager.PlayTimer();
		}
		
		// Below z -5 the line is deactivated, which also ends these checks.
		if(this.transform.localPosition.z < -05.0f){
			NGUITools.SetActive(this.gameObject, false );
		}else{
			Player _player = Player.instance;
			Vector3 _position = transform.localPosition;
			
			_position.z -= _player.moveLength;
			transform.localPosition = _position;
		}
	}
}
