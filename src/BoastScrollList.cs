/*
 * Builds the data for the rank scroll list and hands it to `BoastScrollBorder`. Outside time
 * attack, entries start at the local player's rank position and the player's own entry is skipped.
 * In time attack, entries start at the index equal to the player's rank. `SetUnitCount` decides
 * both how many pooled rows to show and the view count, and it must run before `InitBorder` reads
 * that count.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoastScrollList : MonoBehaviour {

	const int MaxScrollCount = 8;

	List<BoastScrollUnit> boastUnitList = new List<BoastScrollUnit>();
	List<CRSystem.RankData> boastDataList = new List<CRSystem.RankData>();
	/// <summary>
	/// Must hold at least `MaxScrollCount` rows, because `UnvisibleAllScroll` deactivates that many
	/// by index.
	/// </summary>
	public BoastScrollUnit[] scrollList;
	public BoastScrollBorder m_Border;
	public UIGrid m_Grid;

	int m_CurrentViewUnitNumber = 6;

	//리스트 생성
	public void CreateBoastList() {
		Loading.Create("CreateBoastList");

		//스태틱 좀비 정리(최대 8개까지 보이도록 출력.)
		UnvisibleAllScroll();

		//리스트 아이템 정리
		CRSystem.RankData rankData = null;
		boastDataList.Clear();

		if(CRSystem.instance.curPlayLevel != CRSystem.ePlayLevel.TimeAttack) {
			//Except Player unit
			CRSystem.RankData playerRankData = CRSystem.instance.GetPlayerRankData(CRSystem.eRankType.Total);
			List<CRSystem.RankData> rankDataList = CRSystem.instance.GetRankDataList(CRSystem.eRankType.Total);
			// Position of the player's own entry, which is skipped so it does not appear as a
			// boast target.
			int playerRankNum = rankDataList.IndexOf(playerRankData);
			int myRankNum = CRSystem.instance.myRank;
			// The loop begins one before the stored rank, treating the rank as 1-based.
			for(int i=myRankNum - 1; i < rankDataList.Count; i++) {
				if(i == playerRankNum) continue;

				rankData = rankDataList[i];
				boastDataList.Add(rankData);
			}
		} else if(CRSystem.instance.curPlayLevel == CRSystem.ePlayLevel.TimeAttack) {
			CRSystem.RankData myData = TimeAttackRankingDataBase.instance.GetMyRank();
			List<TimeAttackRankingUserData> timeAttackRankingData = TimeAttackRankingDataBase.instance.GetUserList();
			int myRankNum = myData.rank;
			for(int i=myRankNum; i < timeAttackRankingData.Count; i++) {
				rankData = timeAttackRankingData[i].m_rankData;
				boastDataList.Add(rankData);
			}
		}


		//리스트에 들어가야할 스크롤 갯수만큼 (맥스는 8개)
		int setUnitCount = SetUnitCount(boastDataList.Count);
		// Only the first `setUnitCount` rows are reactivated and pooled, in array order.
		for(int i=0; i < setUnitCount; i++) {
			NGUITools.SetActive(scrollList[i].gameObject, true);
			boastUnitList.Add(scrollList[i]);
		}

		//초기화
		m_Border.InitBorder(boastUnitList, boastDataList, m_CurrentViewUnitNumber);

		// Without focus, this keeps first index 0 and fills the pooled rows before the grid lays
		// them out.
		m_Border.FocusUnit(false, 0);
		m_Grid.Reposition();

		Loading.ReleaseObject();
	}

	//전체 정리
	void UnvisibleAllScroll() {
		// Clears the pool as well as hiding every row, so repeated calls do not add rows twice.
		boastUnitList.Clear();
		for(int i=0; i<MaxScrollCount; i++) {
			NGUITools.SetActive(scrollList[i].gameObject, false);
		}
	}

	int SetUnitCount(int _ListCount) {
		int SetCount = _ListCount;
		m_CurrentViewUnitNumber = 6;
		//게시물이 7개일 때는 7개를 모두 화면에 표시.
		if(SetCount == 7) {
			// With exactly 7 entries, all 7 fit in the view. The border then sees the count equal
			// to the view count and does no recycling.
			m_CurrentViewUnitNumber = 7;
			return SetCount;
		}

		if(SetCount <= m_CurrentViewUnitNumber) {
			return SetCount;
		} else {
			//Unitcount = 화면 개수 + 2 // 스크롤 스코프에 내용물 1개를 더 집어넣고 한개는 안보이는 곳에
			return (m_CurrentViewUnitNumber + 2);
		}
	}
}
