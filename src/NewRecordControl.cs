/*
 * Plays the new-record sequence on the result screen. ShowNewRecord stores the result state and
 * the button panel, fills the digit group from Player.instance.m_TotalScore, starts a two-step
 * tween coroutine and plays the attached audio. While m_FirstInit is true, Update spawns fireworks
 * at random spots every 0.2 to 0.5 seconds. After about two seconds EndAnimation clears
 * m_FirstInit, which stops the fireworks. It may then hand the view to ResultManager through
 * CheckChangeRank, and finally shows the stored button panel.
 */
using UnityEngine;
using System.Collections;

public class NewRecordControl : MonoBehaviour {
	public UILabel m_NewRecordName;
	public SortNumericSprite m_NumericGroup;
	public GameObject m_FireworksParticleS;
	public GameObject m_FireworksParticleB;
	public ResultManager m_ResultManager;
	public Transform m_AnchorTopPositon;

	public GameObject gradePanel;
	/// <summary>
	/// True until EndAnimation runs. It gates both ShowNewRecord and the firework spawning in
	/// Update, so once it is false a repeated ShowNewRecord call is ignored.
	/// </summary>
	private bool m_FirstInit = true;
	private ResultManager.eResultState m_CurrentState;
	private GameObject m_CurrentResultButtonPanel;
	
	/// <summary>
	/// Reset to 0 in InitNewRecord, so the first firework spawns on the next frame.
	/// </summary>
	private float m_DelayTime;
	private float m_ElapsedTime;
	
	public void ShowNewRecord(ResultManager.eResultState _State, GameObject _buttonPanel)
	{
		if(!m_FirstInit){ return; }
		
		m_CurrentResultButtonPanel = _buttonPanel;
		m_CurrentState = _State;
		// In TimeAttack the name label and digits move to fixed local positions before the tweens
		// start from there.
		if( CRSystem.m_CurrentPlayLvType == CRSystem.ePlayLevel.TimeAttack )
		{
			m_NewRecordName.transform.localPosition = new Vector3(480,100,-10);
			m_NumericGroup.transform.localPosition = new Vector3(465,0,-10);
		}
		InitNewRecord();
	}

	void InitNewRecord()
	{
		m_DelayTime = 0;
		m_ElapsedTime = 0;
		SetNumericGroup();
		//240313 Start
		StartAnimation();
		audio.Play();
		//240313 End
	}

	void SetNumericGroup()
	{
		// A total result shows the score after CRSystem.GetNumericGroup. A mode result shows it
		// raw, or as a time in TimeAttack. Other states leave the digits unchanged.
		if(m_CurrentState == ResultManager.eResultState.TotalResult)
		{
			m_NumericGroup.SetNumericSprite(CRSystem.GetNumericGroup(Player.instance.m_TotalScore));
		}
		else if(m_CurrentState == ResultManager.eResultState.ModeResult)
		{
			if( CRSystem.m_CurrentPlayLvType != CRSystem.ePlayLevel.TimeAttack )
			{
				m_NumericGroup.SetNumericSprite(Player.instance.m_TotalScore);
			}
			else
			{
				m_NumericGroup.SetDateTimeSprite(Player.instance.m_TotalScore);
			}
		}
	}

	void StartAnimation()
	{
		if( CRSystem.m_CurrentPlayLvType != CRSystem.ePlayLevel.TimeAttack )
		{
			StartCoroutine(Animation());
		}else{
			StartCoroutine(AnimationToTimeAttack());			
		}
	}
	
	IEnumerator Animation()
	{
		// The name grows to scale 80 in 0.2 s and holds. After one second the digits hide, and the
		// name shrinks to 25 while moving to 86 units below the top anchor. The whole sequence
		// lasts about two seconds.
		TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(80,80,1));
		yield return new WaitForSeconds(1f);
		NGUITools.SetActive(m_NumericGroup.gameObject, false);
		TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(25,25,1));
		TweenPosition.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(350,m_AnchorTopPositon.localPosition.y - 86,-10));
		yield return new WaitForSeconds(1f);
		EndAnimation();
	}	

	IEnumerator AnimationToTimeAttack()
	{
		TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(50,50,1));
		yield return new WaitForSeconds(1f);
		NGUITools.SetActive(m_NumericGroup.gameObject, false);
		TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(25,25,1));
		TweenPosition.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(220,m_AnchorTopPositon.localPosition.y - 86,0));
		yield return new WaitForSeconds(1f);
		EndAnimation();
	}	

	void EndAnimation()
	{
		m_FirstInit = false;
		collider.enabled = false;
		// With hurdle mode on outside TimeAttack, only a total result triggers the rank check.
		// Otherwise, including every TimeAttack run, only a mode result does.
		if(m_ResultManager.m_IsEnableHurdleMode && 
			( CRSystem.m_CurrentPlayLvType != CRSystem.ePlayLevel.TimeAttack) )
		{
			if(m_CurrentState == ResultManager.eResultState.TotalResult) 
			{
				CheckChangeRank();
			}
		}
		else	// 허들이 아닐 때...
		{
			if(m_CurrentState == ResultManager.eResultState.ModeResult)
			{
				CheckChangeRank();
			}
		}
		// This runs after CheckChangeRank, which may already have switched ResultManager to
		// another view.
		NGUITools.SetActive(m_CurrentResultButtonPanel,true);
	}

	void Update()
	{
		if(!m_FirstInit){ return; }
		
		StartEffect();
	}

	void StartEffect()
	{
		m_ElapsedTime += Time.deltaTime;
		if(m_ElapsedTime >= m_DelayTime)
		{
			// When CustomRandom.Range(0,2) returns 1, this picks m_FireworksParticleB and the
			// wider size jitter.
			bool IsSType = CustomRandom.Range(0,2) == 1 ? true : false;
			
			GameObject obj;
			if(IsSType){	obj = m_FireworksParticleB;	}
			else{	obj = m_FireworksParticleS;	}
			
			GameObject effect = Instantiate(obj) as GameObject;
			effect.SetParent(gameObject);
			effect.transform.localPosition = new Vector3(CustomRandom.Range(-640f,640f),CustomRandom.Range(-360f,360f),-100);
			if( IsSType )
			{
				// Max size moves ten times as far as min size. With range 0.004, minSize rises by
				// 0.004 and maxSize by 0.04.
				float range = CustomRandom.Range(-0.01f,0.01f);
				effect.particleEmitter.minSize += range;
				effect.particleEmitter.maxSize += range*10;
			}else{
				float range = CustomRandom.Range(-0.005f,0.005f);
				effect.particleEmitter.minSize += range;
				effect.particleEmitter.maxSize += range*10;
			}
			m_ElapsedTime = 0;
			m_DelayTime = CustomRandom.Range(0.2f,0.5f);
		}
	}
	
	public void CheckChangeRank()
	{
		CarDynamicData myCarData = CarInfoManager.instance.GetCarDataByName(CRSystem.m_SelectCarName);
		// If the selected car has no data, nothing is written, no view changes and the offline
		// coin restore below is skipped.
		if(myCarData == null) return;
		
		CRSystem.RankData myRankData = CRSystem.GetRankDataByLevelType(CRSystem.m_CurrentPlayLvType);
		int nowScore = Player.instance.m_TotalScore;
		
		if( CRSystem.m_CurrentPlayLvType != CRSystem.ePlayLevel.TimeAttack )
		{
			if(m_CurrentState == ResultManager.eResultState.ModeResult)
			{
				myRankData.carNo = (int)myCarData.index;
				myRankData.carClass = myCarData.userCarClassType;
				myRankData.score = nowScore;
			}
			
			CRSystem.RankData myRankDataTotal = CRSystem.GetRankDataByRankType(CRSystem.eRankType.Total);
			int totalScore = CRSystem.GetNumericGroup(nowScore);
			CRSystem.RankData scoreRankData = CRSystem.GetRankDataBySelectScore(CRSystem.eRankType.Total, totalScore);
			
			if(scoreRankData != null && myRankDataTotal != null)
			{
				// A lower rank number is the better place. If the stored total rank is 5 and the
				// new grouped score would rank 3, then 3 < 5 switches the view: to Boast in hurdle
				// free mode, or to ChangeRank otherwise.
				if(scoreRankData.rank < myRankDataTotal.rank)
				{
					// 허들 프리모드면...
					if(CRSystem.m_IsHurdleFreeInit)
					{
						m_ResultManager.ChangeViewResult(ResultManager.eResultState.Boast);
					}
					else
					{
						m_ResultManager.ChangeViewResult(ResultManager.eResultState.ChangeRank);
					}
				}
			}
		}else{
			if(m_CurrentState == ResultManager.eResultState.TotalResult)
			{
				if(myRankData!=null){
					myRankData.carNo = (int)myCarData.index;
					myRankData.carClass = myCarData.userCarClassType;
					myRankData.score = nowScore;
				}
			}
			// Any non-null comparison result switches to ChangeRank, and gradePanel is turned on
			// either way.
			CRSystem.RankData scoreRankData = TimeAttackRankingDataBase.instance.GetCompareRank(nowScore);
			
			if( scoreRankData != null)
			{
				m_ResultManager.ChangeViewResult(ResultManager.eResultState.ChangeRank);
			}
			
			//랭크표창 on
			gradePanel.SetActive(true);
		}
		//240403 Start
		if( OfflineManager.instance.isOfflineMode == true )
		{
			// In offline mode the coin count is raised back to the backup value if it fell below
			// it, and is never lowered.
			if( PlayerDataBase.m_Coin < PlayerDataBase.m_BackupCoin)
			{
				PlayerDataBase.m_Coin = PlayerDataBase.m_BackupCoin;
			}
		}
		//240403 End
	}	
}
