/*
 * Fills the rank comparison panel once, with the player's entry beside another ranked entry:
 * score, rank, nickname, car icon, grade and profile image. It then plays the panel's animation
 * and sound. Normal modes compare the total score against the total ranking, while time attack
 * compares the raw time through the time attack ranking database. OnOk and OnViewBoast pass the
 * next view to the result manager.
 */
using UnityEngine;
using static CRSystem;

public class ChangeRankControl : MonoBehaviour {
	 
	public ResultManager m_ResultManager;
	
	public ChangeRankUnit m_MyRank;
	public ChangeRankUnit m_OtherRank;
	
	public GameObject m_AnchorCenter;
	
	private bool m_FirstInit = true;

	public void ShowChangeRank()
	{
		// Later calls return at once, so the panel is filled and animated only the first time.
		if( m_FirstInit == false ) return;
		
		SetChangeRankUnit();
		
		m_AnchorCenter.animation.Play();
		
		audio.Play();
		
		m_FirstInit = false;
	}
	
	void SetChangeRankUnit()
	{
		RankData myRankData = GlobalData.GetRankListData(GlobalData.m_PlayMode);
		RankData myTotalRankData = GlobalData.GetRankListData( eRankType.Total );

		int resultScore = GlobalData.CalculateTotalScore( Player.instance.m_Score );
		
		RankData otherRankData;
		// Outside time attack, the player row shows the total score and total rank, and the other
		// entry is looked up by that same score.
		if( GlobalData.m_PlayMode != ePlayLevel.TimeAttack )
		{
			otherRankData = GlobalData.GetOtherRankListData(eRankType.Total, resultScore);
			
			m_MyRank.score.text   = resultScore.ToString();
			m_MyRank.rank.text    = myTotalRankData.rank.ToString();
			
			m_OtherRank.score.text    = otherRankData.score.ToString();
			
			// The other entry's rank is kept globally as the total result rank number.
			GlobalData.m_TotalResultRankNo = otherRankData.rank;

			m_MyRank.scoreSubject.alpha = 1.0f;
			m_OtherRank.scoreSubject.alpha = 1.0f;
			
			// The player's total entry gets the new score before the total ranking is sorted at
			// the end of this method.
			myTotalRankData.score = resultScore;
		}
		else
		{
			// Time attack shows both scores as time strings, hides the score caption with alpha 0,
			// and shows the mode rank instead of the total rank.
			otherRankData = TimeAttackRankingDataBase.instance.GetCompareRank( Player.instance.m_Score );
			
			m_MyRank.score.text   = TimeAttackRankingDataBase.instance.GetTimeToString( Player.instance.m_Score );
			m_MyRank.rank.text    = myRankData.rank.ToString();
			
			m_OtherRank.score.text    = TimeAttackRankingDataBase.instance.GetTimeToString(otherRankData.score);
			
			m_MyRank.scoreSubject.alpha = 0.0f;
			m_OtherRank.scoreSubject.alpha = 0.0f;
		}
		

		
		CarDynamicData mycarData = CarInfoManager.instance.GetCarDataByName(GlobalData.m_SendName);

 
		m_MyRank.sysFontNameLabel.Text = myRankData.nickname;
        m_MyRank.nickName.text = myRankData.nickname;
		// When the processed text differs from the raw nickname, the label changed it to make it
		// fit, so the long-name label is used instead.
		if(m_MyRank.nickName.text == m_MyRank.nickName.processedText)
		{
			m_MyRank.SetLongNameLabel(false);
		}
		else
		{
			m_MyRank.SetLongNameLabel(true);
		}

		m_MyRank.SetCarIcon(mycarData, mycarData.userCarClassType);
        m_MyRank.SetGrade(myRankData.grade);
        m_MyRank.LoadProfileImage(myRankData.imageUrl);
		
		
		m_OtherRank.sysFontNameLabel.Text = otherRankData.nickname;
	 	m_OtherRank.nickName.text = otherRankData.nickname;
		m_OtherRank.rank.text = otherRankData.rank.ToString();
		if(m_OtherRank.nickName.text == m_OtherRank.nickName.processedText)
		{
			m_OtherRank.SetLongNameLabel(false);
		}
		else
		{
			m_OtherRank.SetLongNameLabel(true);
		}

		CarDynamicData compareCarData = CarInfoManager.instance.GetCarDataByIndex(otherRankData.carNo);
		
		m_OtherRank.SetCarIcon(compareCarData, otherRankData.carClass);
		m_OtherRank.SetGrade(otherRankData.grade);
        m_OtherRank.LoadProfileImage(otherRankData.imageUrl);
		 
		// The sort runs only after both rows have read their rank data, so the numbers shown are
		// the ones from before the sort.
		if( GlobalData.m_PlayMode != ePlayLevel.TimeAttack )
		{
			GlobalData.SortTotalRankScore();
		}
		else
		{
			TimeAttackRankingDataBase.instance.SortRank();
		}
	}
	
	void OnOk()
	{
		// Hurdle mode outside time attack goes on to the total result; every other case returns to
		// the mode result.
		if( m_ResultManager.m_IsEnableHurdleMode && GlobalData.m_PlayMode != ePlayLevel.TimeAttack )
		{
			m_ResultManager.ChangeViewResult( ResultManager.eResultState.TotalResult );
		}
		else
		{
			m_ResultManager.ChangeViewResult( ResultManager.eResultState.ModeResult );
		}	
	}
	
	void OnViewBoast()
	{
		m_ResultManager.ChangeViewResult( ResultManager.eResultState.Boast );
	}
}
