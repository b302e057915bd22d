/*
 * Stages the player side of a time-attack race: the camera views during the countdown, the
 * slow-motion finish at the goal line, and the colour of the speed effects. InitPlayerManager
 * stores the player, the owning TimeAttackManager and the scene's CountDown, sets speed to zero,
 * places the player and applies the first countdown camera. UpdatePlayer, called each frame by
 * TimeAttackManager, runs the goal sequence, then the countdown camera, then the effect colours.
 * m_IsDirectionCollider is public and set from outside; together with the player's
 * m_TimeAttack_PassPinishLine it moves the goal sequence through its stages.
 */
using UnityEngine;


/// <summary>
/// タイムアタック時のプレイヤー関連処理
/// </summary>
public class TimeAttackPlayerManager : MonoBehaviour {
	private Player m_CurrentPlayer;
	
	// カウントダウン時のカメラ用
	private Vector3[] m_StartDirectionCameraPosition = new Vector3[3];
	private Vector3[] m_StartDirectionCameraRotation = new Vector3[3];
	private bool m_IsUpdateStartDirection;
	
	// ゴール演出等用
	public bool m_IsDirectionCollider;		// 当たったかどうか
	private bool m_PassGoalLineCollider; 	// ゴールラインを通り過ぎた時
	private bool m_PassGoalLine;				// ゴールステージからゲーム再開時trueにする

	private TimeAttackManager m_TimeAttackManager;

	/// <summary>
	/// Arrival speed at which the finish slow-down reaches its lowest time scale; see
	/// DirectionGoalLine.
	/// </summary>
	private float maxFinishSpeed;

	private CountDown m_CountDown;

	/// <summary>
	/// プレイヤーマネージャー初期設定
	/// </summary>
	public void InitPlayerManager (TimeAttackManager _manager) {
		// TimeAttackモード以外リターンする
		if(CRSystem.sharedData.GetCurrentPlayLevel() != CRSystem.ePlayLevel.TimeAttack) return;
		
		m_CurrentPlayer = Player.instance;
		m_TimeAttackManager = _manager;

		m_CountDown = FindObjectOfType(typeof(CountDown)) as CountDown;

		m_PassGoalLineCollider = false;
		m_PassGoalLine = false;
		maxFinishSpeed = 500.0f;

		InitPlayerFirstSpeed();
		InitPlayerPosition();
		InitStartDirection();
	}
	
	/// <summary>
	/// プレイヤーマネージャー更新
	/// </summary>
	public void UpdatePlayer () {
		DirectionGoalLine ();
		StartDirection();
		SetSpeedToParticle();
	}
	
	/// <summary>
	/// プレイヤー初期スピードを指定
	/// </summary>
	void InitPlayerFirstSpeed(){
		m_CurrentPlayer.speed = 0.0f;
	}
	
	/// <summary>
	/// スタート演出用の設定
	/// </summary>
	void InitStartDirection(){		
		m_StartDirectionCameraPosition[0] = new Vector3( 01.67853f, 1.486433f, 02.585177f);
		m_StartDirectionCameraPosition[1] = new Vector3( 02.772114f, 1.887948f, -01.576924f);
		m_StartDirectionCameraPosition[2] = new Vector3( 0.0f, 2.07328f, -02.660202f);
		m_StartDirectionCameraRotation[0] = new Vector3( 30.32534f, 239.0942f, 04.219227f);
		m_StartDirectionCameraRotation[1] = new Vector3( 29.94267f, 306.9833f, 355.8808f);
		m_StartDirectionCameraRotation[2] = new Vector3( 32.97533f, 0.0f, 0.0f);
		
		m_IsUpdateStartDirection = true;
		// m_CountDown.mIndex must be 0, 1 or 2 here, because it indexes the three-entry camera
		// arrays.
		UnityEngine.Camera.mainCamera.transform.localPosition = m_StartDirectionCameraPosition[m_CountDown.mIndex];
		UnityEngine.Camera.mainCamera.transform.eulerAngles = m_StartDirectionCameraRotation[m_CountDown.mIndex];
	}
	
	/// <summary>
	/// スタート演出用の処理
	/// </summary>
	void StartDirection(){
		if(!m_IsUpdateStartDirection){ return; }
		// Nothing changes once the countdown's fade has ended.
		if(m_CountDown.fade != null && m_CountDown.fade.isEnded) return;

		// mIndex values 1 to 3 select camera views 0 to 2. At 4 the player's saved camera type is
		// restored (PlayerPrefs key CameraType, default 0) and this staging stops for good.
		if(m_CountDown.mIndex - 01 == 03){
			m_CurrentPlayer.SetCameraType( (ChangeCamera.eType)PlayerPrefs.GetInt("CameraType",0) );
			m_IsUpdateStartDirection = false;
			
		}else if(m_CountDown.mIndex - 01 >= 0){
			UnityEngine.Camera.mainCamera.transform.localPosition = m_StartDirectionCameraPosition[m_CountDown.mIndex-1];
			UnityEngine.Camera.mainCamera.transform.eulerAngles = m_StartDirectionCameraRotation[m_CountDown.mIndex-1];
		}
	}
	
	/// <summary>
	/// ゴールに入った時の演出
	/// </summary>
	void DirectionGoalLine(){
		// No part of the goal sequence runs until m_PlayTime reaches the item manager's goalLine.
		if(m_CurrentPlayer.m_PlayTime < m_TimeAttackManager.m_ItemManager.goalLine) return;

		// m_PassGoalLineCollider makes this entry step run once: it stops the third main BGM
		// track, plays this object's AudioSource, enters finish mode and slows time.
		if(m_IsDirectionCollider && !m_CurrentPlayer.m_TimeAttack_PassPinishLine && !this.m_PassGoalLineCollider){
			this.m_PassGoalLineCollider = true;
			m_CurrentPlayer.m_DontDestroyObj = true;
			m_CurrentPlayer.mainBgmSound[2].Stop();
			audio.Play();
			Player.instance.TimeAttackFinishMode = true;

			// A slower arrival gives less slow motion. Speed 300 gives (500-300)/20 = 10 and a
			// timeScale of 0.13. At speed 500 or more the value clamps to 0, giving 0.03.
			float lenFromMaxSpeed = (maxFinishSpeed - m_CurrentPlayer.speed) / 20f;
			if (lenFromMaxSpeed < 0) {
				lenFromMaxSpeed = 0;
			}
			Time.timeScale = 0.03f + lenFromMaxSpeed * 0.01f;
		}

		// After the finish line, timeScale rises by 20 times deltaTime each frame. On reaching 1
		// it is pinned at 1, finish mode ends and moveLength is set to zero; m_PassGoalLine stops
		// this from running again.
		if(m_CurrentPlayer.m_TimeAttack_PassPinishLine && !this.m_PassGoalLine){
			Time.timeScale += Time.deltaTime * 20.0f;

			if(Time.timeScale >= 1.0f){
				Player.instance.TimeAttackFinishMode = false;
				this.m_PassGoalLine = true;
				m_CurrentPlayer.moveLength = 0.0f;

				Time.timeScale = 1.0f;
			}
		}
		
		// After the finish the player keeps moving forward 100 units per second of scaled time.
		if(m_CurrentPlayer.m_TimeAttack_PassPinishLine){
			// ゴール入った時にポジション調整
			m_CurrentPlayer.transform.Translate(new Vector3(0.0f, 0.0f, Time.deltaTime * 100.0f) );
		}
		if(m_IsDirectionCollider){
			DirectionMoveCamera();
		}
	}

	/// <summary>
	/// ゴール時のカメラ移動を設定
	/// </summary>
	void DirectionMoveCamera(){
		Transform _destCamera = UnityEngine.Camera.mainCamera.transform;
		// A fixed camera pose, applied again every frame while m_IsDirectionCollider is set,
		// placed 5 units before the goal line's local z.
		_destCamera.rotation = Quaternion.Euler(new Vector3(33.15819f, 317.0016f, 9.570308f));
		_destCamera.position = new Vector3 (6.27834f, 3.818895f,
		                                    m_TimeAttackManager.m_ItemManager.m_GoalLine.mTrans.localPosition.z - 05.0f);
	}

	/// <summary>
	/// プレイヤー位置を設定
	/// </summary>
	void InitPlayerPosition(){
		m_CurrentPlayer.mTrans.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
	}

	/// <summary>
	/// プレイヤーのスピードによってスリップストリームとプレイヤーの後ろのスピードを示すエフェクトを変化させる。
	/// </summary>
	void SetSpeedToParticle(){
		// Colour bands by speed: up to 200 white, up to 300 green, up to 400 yellow, up to 500 a
		// fixed custom colour, and red above that. Both effects always share a colour.
		if(m_CurrentPlayer.speed <= 200.0f){
			m_CurrentPlayer.effectManager.slipStream.startColor = Color.white;
			m_CurrentPlayer.effectManager.speed.startColor = Color.white;
		}else if(200.0f < m_CurrentPlayer.speed && m_CurrentPlayer.speed <= 300.0f) {
			m_CurrentPlayer.effectManager.slipStream.startColor = Color.green;
			m_CurrentPlayer.effectManager.speed.startColor = Color.green;
		}else if(300.0f < m_CurrentPlayer.speed && m_CurrentPlayer.speed <= 400.0f){
			m_CurrentPlayer.effectManager.slipStream.startColor = Color.yellow;
			m_CurrentPlayer.effectManager.speed.startColor = Color.yellow;
		}else if(400.0f < m_CurrentPlayer.speed && m_CurrentPlayer.speed <= 500.0f){
		    m_CurrentPlayer.effectManager.slipStream.startColor = new Color(0.9803f, 0.3333f, 0.1098f);
		    m_CurrentPlayer.effectManager.speed.startColor = new Color(0.9803f, 0.3333f, 0.1098f);
		}else if(500.0f < m_CurrentPlayer.speed){
			m_CurrentPlayer.effectManager.slipStream.startColor = Color.red;
			m_CurrentPlayer.effectManager.speed.startColor = Color.red;
		}
	}
}
