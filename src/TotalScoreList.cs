/*
 * Fills the results grid with one ScoreUnit per configured score type and lays them out. It then
 * decides whether this run set a record for the current game mode.
 */
using UnityEngine;

public class TotalScoreList : MonoBehaviour {

    public GameObject m_ScoreUnit;
    public ScoreUnit.eScoreType[] m_TotalScoreUnitType;
    public NewRecordControl m_NewRecord;

    public GameObject m_ButtonPanel;

    public void InitTotalScoreList()
    {
        CreateTotalScoreUnit();
        GetComponent<UIGrid>().Reposition();
        IsRecordScore();
    }


    void CreateTotalScoreUnit()
    {
        int lenth = m_TotalScoreUnitType.Length;
        for (int i = 0; i < lenth; i++)
        {
            GameObject obj = Instantiate(this.m_ScoreUnit) as GameObject;
            obj.transform.parent = this.transform;
            // The zero position and unit scale are set after parenting; the UIGrid reposition that
            // follows sets the real layout.
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            ScoreUnit scoreUnit = obj.GetComponent<ScoreUnit>();
            scoreUnit.SetScoreUnit(m_TotalScoreUnitType[i]);
        }
    }

    void IsRecordScore()
    {
        int recordScore;

		if( CRSystem.GameInfo.GetTopRecord( CRSystem.GameInfo.m_eGameMode ) != null )
		{
			recordScore = CRSystem.GameInfo.GetTopRecord( CRSystem.GameInfo.m_eGameMode ).score;
		}
		else
		{
			// With no stored record the bar is 0, so any score of 0 or more counts as new.
			recordScore = 0;
		}
		
        int thisScore = Player.instance.m_Score;
       
        

        // Ties count as a record: the buttons are hidden and the panel is handed to
        // NewRecordControl. Otherwise the buttons appear at once and this object's AudioSource
        // plays.
        if (thisScore >= recordScore)
        {
            SetActiveButton(false);
            NGUITools.SetActive(m_NewRecord.gameObject, true);
            m_NewRecord.ShowNewRecord(ResultManager.eResultState.TotalResult, m_ButtonPanel);
        }
        else
        {
            SetActiveButton(true);
            this.audio.Play();
        }
    }

    /// <summary>
    /// 버튼 집합 온오프 설정.
    /// </summary>
    void SetActiveButton( bool _flag)
    {
        NGUITools.SetActive( this.m_ButtonPanel , _flag );
    }
}
