/*
 * Builds the score rows for the current play mode under a UIGrid and decides whether the result
 * beats the saved record. InitScoreList instantiates one ScoreUnit row per configured score type
 * and repositions the grid. InitRecordScore, called separately, compares the player's score with
 * the stored rank score and shows either the new-record view or the buttons.
 */
using UnityEngine;
using static CRSystem;

public class ModeScoreList : MonoBehaviour {

	public GameObject m_ScoreUnit;
	
	public ScoreUnit.eScoreType[] m_DriveModeUnitScoreType;
	public ScoreUnit.eScoreType[] m_BossModeUnitScoreType;
	public ScoreUnit.eScoreType[] m_TimeAttackModeUnitScoreType;
	
	public NewRecordControl m_NewRecord;
	
	public GameObject m_ButtonPanel;
	
	private ePlayLevel m_Mode;
	/// <summary>
	/// Row count for the last mode handled; it stays 0 when no case matches, so no rows are made.
	/// </summary>
	private int m_ModeUnitNum;
	
	public void InitScoreList( ePlayLevel _Mode )
	{
		m_Mode = _Mode;
		
		SetScoreUnit();
		
		// Reposition runs after the rows are parented, so the grid lays out the new children.
		GetComponent<UIGrid>().Reposition();
	}
	
	public void InitRecordScore()
	{
		IsRecordScore();
	}
	
	/// <summary>
	/// Drive and the hurdle race show the drive rows, Boss its own. Other modes keep the previous
	/// count, which starts at zero, and time attack is handled elsewhere.
	/// </summary>
	void SetScoreUnit()
	{
		switch( m_Mode )
		{
		case ePlayLevel.Huddle:
		case ePlayLevel.Drive: m_ModeUnitNum = m_DriveModeUnitScoreType.Length; break;
		case ePlayLevel.Boss: m_ModeUnitNum = m_BossModeUnitScoreType.Length; break;
		}
		
		CreateScoreUnit();
	}
	
	void CreateScoreUnit()
	{
		for(int i=0; i<m_ModeUnitNum; ++i)
		{
			GameObject temp = (GameObject)Instantiate( m_ScoreUnit ) as GameObject;
			// Each row is parented to the grid and its local position and scale are reset before
			// its score type is set.
			temp.transform.parent = transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			
			ScoreUnit scoreUnit = temp.GetComponent<ScoreUnit>();
			
			switch( m_Mode )
			{
			case ePlayLevel.Huddle:
			case ePlayLevel.Drive: scoreUnit.SetScoreUnit( m_DriveModeUnitScoreType[i] ); break;
			case ePlayLevel.Boss: scoreUnit.SetScoreUnit( m_BossModeUnitScoreType[i] ); break;
			}
		}
	}
	
	void IsRecordScore()
	{
		int RecordScore = 0;
		
		// With no stored rank data the record is 0, so any non-negative score counts as new.
		if( GlobalData.GetRankListData( GlobalData.m_PlayMode ) != null ) RecordScore = GlobalData.GetRankListData( GlobalData.m_PlayMode ).score;
		else RecordScore = 0;
		
		int ResultScore = Player.instance.m_Score;
		
		// Ties count as a new record: a score of 1200 against a saved 1200 shows the new-record
		// view.
		if( ResultScore >= RecordScore )
		{
			SetActiveButton( false );
			
			NGUITools.SetActive( m_NewRecord.gameObject, true );
			
			m_NewRecord.ShowNewRecord( ResultManager.eResultState.ModeResult, m_ButtonPanel );
		}
		else
		{
			SetActiveButton( true );
			
			// When there is no new record, the buttons appear at once and this object's audio
			// plays.
			audio.Play();	
		}
		
	}
	void SetActiveButton(bool _flag)
	{
		NGUITools.SetActive( m_ButtonPanel, _flag );
	}
}
