/*
 * Fills the time attack result panel with counts, this run's time, the best time, the grade and
 * the prize. When a ranking record for the player exists, it also picks one of two outcomes. The
 * first is the new-record sequence, which hides the buttons and hands m_ButtonPanel to
 * NewRecordControl to show later. The second is the plain grade panel with the buttons shown at
 * once. Lower times are better throughout.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeAttackScore : MonoBehaviour {
	enum eGrade
	{
		F,
		C,
		B,
		A,
		S,
		SS,
		MAXCOUNT
	}

	public UILabel chachaCount;
	public UILabel chachaCombo;

	public UILabel currentTime;
	public UILabel bestTime;
	public GameObject[] gradeObjs;

	public NewRecordControl m_NewRecord;

	public UILabel prizeLabel;

	public GameObject gradePanel;

	// 240303 Start
	public GameObject m_ButtonPanel;
	// 240303 End

	private static Dictionary<string, int> prizeTable;

	public void InitScore()
	{
		chachaCount.text =string.Format(Localization.instance.Get("CountText"),Player.instance.m_ChaChaCount);
		chachaCombo.text =string.Format(Localization.instance.Get("CountText"),Player.instance.m_ChaChaComboCount);
		currentTime.text =TimeAttackRankingDataBase.instance.GetTimeToString(Player.instance.m_TotalScore);
		
		CRSystem.RankData timeCheckData = TimeAttackRankingDataBase.instance.GetMyRank();
		// With no ranking record for the player, the best time, grade and buttons are all left as
		// they were.
		if(timeCheckData != null)
		{
			//240313 Start
			// 기록으로부터 자기 이름을 찾을 수 없으면 Player.instance.m_TotalScore;를 사용한다.
			int score = timeCheckData.score;
			// 기록이 0인 경우도 시간을 안쓰는 것과 같게한다.
			if(timeCheckData.score == 0 || (Player.instance.m_TotalScore != 0 && timeCheckData.score > Player.instance.m_TotalScore))
				score = Player.instance.m_TotalScore;
			// A stored 65000 with this run at 60000 shows 60000, since the faster time wins. A
			// stored 0 shows this run, and a run of 0 keeps the stored time.
			bestTime.text = TimeAttackRankingDataBase.instance.GetTimeToString(score);
			//240313 End

			CalcGrade();

			IsRecordScore(timeCheckData.score);
		}
	}

	void IsRecordScore(int score)
	{
		int preData = score;
		int newData = Player.instance.m_TotalScore;
			
		// 신기록인 경우~
		// 기록이 0이면 신기록 처리안함.
		if(newData > 0)
		{
			// A run of 0 never counts as a record. Otherwise a first time, or any smaller time,
			// does.
			if(preData == 0 || newData < preData)
			{
				SetActiveButton(false);
				NGUITools.SetActive(m_NewRecord.gameObject, true);
				m_NewRecord.ShowNewRecord(ResultManager.eResultState.ModeResult,m_ButtonPanel);
				return;
			}
		}
		//랭크표시 On
		NGUITools.SetActive(gradePanel, true);
		//240303 Start
		SetActiveButton(true);
		//240303 End
	}
	
	private void SetActiveButton(bool _flag)
	{
		NGUITools.SetActive(m_ButtonPanel,_flag);
	}
	
	void CalcGrade()
	{
		int prize = 0;
		string grade = TimeAttackRankDataBase.instance.GetGradeToTime(Player.instance.m_TotalScore, out prize);
		prizeLabel.text = prize.ToString();
		
		//모두 끈다.
		for(int i =0 ; i < (int)eGrade.MAXCOUNT; i ++)
		{
			NGUITools.SetActive(gradeObjs[i], false);
		}

		// Only the object matching the grade string is turned back on, and an unknown string
		// leaves every grade hidden. gradeObjs needs six entries in eGrade order.
		switch(grade)
		{
			case "F":
				NGUITools.SetActive(gradeObjs[(int)eGrade.F], true);
				break;
			case "C":
				NGUITools.SetActive(gradeObjs[(int)eGrade.C], true);
				break;
			case "B":
				NGUITools.SetActive(gradeObjs[(int)eGrade.B], true);
				break;
			case "A":
				NGUITools.SetActive(gradeObjs[(int)eGrade.A], true);
				break;
			case "S":
				NGUITools.SetActive(gradeObjs[(int)eGrade.S], true);
				break;
			case "SS":
				NGUITools.SetActive(gradeObjs[(int)eGrade.SS], true);
				break;
		}
	}
}
