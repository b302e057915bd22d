using UnityEngine;
using System.Collections.Generic;

// 포인트 주간 랭킹 스크롤
public class FriendRankScrollList : MonoBehaviour {

	/// <summary>
	/// This is the pool size. SetUnitCount never asks for more than 4 + 2 units.
	/// </summary>
	const int maxRankScrollCount = 6; // 맥스 위에 한개 나오는거 포함
	public UIDraggablePanel dragAblePanel;

	// 스크롤 바
	public FriendRankScrollBorder m_Border;
	public UIGrid m_Grid;
	bool m_IsDoingCreateRank = false;
	public bool isDoingCreateRank
	{
		get { return m_IsDoingCreateRank; }
	}
	
	/// <summary>
	/// 스크롤을 몇개만 보여줌.
	/// 기본 4개 보여주고 5개까지는 키움.
	/// </summary>
	int m_CurrentViewUnitNumber = 4;

	/// <summary>
	/// 실제 쓰는 유닛들
	/// </summary>
	public FriendRankScrollUnit[] rankScrollList;
	List<FriendRankScrollUnit> usedRankScrollList = new List<FriendRankScrollUnit>();


	// Position 초기화
	public void InitRank()
	{
		GetComponent<UIGrid>().transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	// 랭킹 데이터만큼 연차로 차곡차곡 스크롤 뷰에 넣음.
	public	void CreateRank()
	{
		// The flag stays true until the build finishes, and is reset on the empty-data return too.
		m_IsDoingCreateRank = true;

		Loading.Create( "Make Friend Rank scroll!" );

		// 일단 전부 다 껀 다음에
		UnvisibleAllScroll();

		// 랭킹 데이터의 개수를 받아 옴.
		int rankDataCount = CRSystem.s_dp_Local.GetCurrentRankDataCount();

		// 랭킹데이터가 한개도 없을때..
		if( rankDataCount < 1)
		{
			Loading.ReleaseObject();
			m_IsDoingCreateRank = false;
			return;
		}

        // This also sets m_CurrentViewUnitNumber, which must happen before InitBorder receives it.
        int viewUnitNumber = SetUnitCount(rankDataCount);

		// 6게 까지는 초기화를 함
		for (int i=0; i < viewUnitNumber; ++i)
		{
            NGUITools.SetActive( rankScrollList[i].gameObject, true);

			usedRankScrollList.Add(rankScrollList[i]);
		}

		// 보더 셋팅
		m_Border.InitBorder(usedRankScrollList,
			m_CurrentViewUnitNumber);

		// No focus is given here, so the border window starts at its current first index.
		m_Border.FocusUnit(false, 0); // -> m_RankNumber는 초기 1등이 포커스가 가게 하기 위해 0이 들어가있음.

		// 리포지션
		m_Grid.Reposition();

		Loading.ReleaseObject();

		m_IsDoingCreateRank = false;
	}

	void UnvisibleAllScroll()
	{
		// Clearing the used list first stops old units from being listed twice.
		usedRankScrollList.Clear();

		// 6게 까지는 초기화를 함
		for (int i = 0; i < (int)maxRankScrollCount; ++i) {
			NGUITools.SetActive( rankScrollList[i].gameObject, false);
		}
	}

	int SetUnitCount( int _ListCount )
	{
		int _amountNum = _ListCount;

		// 기본 4개로 되돌린 뒤 계산
		m_CurrentViewUnitNumber = 4;

		// 한개라도 넘어가면
		if (_amountNum == 5) {
			m_CurrentViewUnitNumber = 5;
            return _amountNum;
        }

        if (_amountNum <= m_CurrentViewUnitNumber)
            return _amountNum;

		// 하나 더 출력용
        return m_CurrentViewUnitNumber + 2;
	}

}
