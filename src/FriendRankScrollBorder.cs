using UnityEngine;
using System.Collections.Generic;

// 주간랭킹 랭커들
public class FriendRankScrollBorder : MonoBehaviour {
	/// <summary>
	/// Below this many entries, dragging is turned off.
	/// </summary>
	const int m_ViewScrollCount = 4; // 드레그 하기위해 아래에서 부터 Scroll 이 4개 있어야함..

	public UIPanel m_Clipping_Panel;
	public UIDraggablePanel m_DragablePanel;
	public UIGrid m_Grid;
	Vector4 m_BorderRange;
	int m_FirstUnitIndex;
	int m_LastUnitIndex;
	int m_CurrentViewUnitNumber;
	int m_UnitDataCount;
	bool m_IsInitBorder;
	bool m_IsUpdateBorder;

	List<FriendRankScrollUnit> m_UnitList;
	List<CRSystem.RankData> m_UnitDataList;

	/// <summary>
	/// 초기 스크롤 뷰를 넣어 준다.
	/// </summary>
	/// <param name="_UnitList">_Unit list.</param>
	/// <param name="_currentViewUnitNum">_current view unit number.</param>
	public void InitBorder(List<FriendRankScrollUnit> _UnitList, int _currentViewUnitNum) {
		m_UnitList = _UnitList;

		// rank data list
		m_UnitDataList = CRSystem.s_dp_Local.GetCurrentRankDataList ();
		m_UnitDataCount = m_UnitDataList.Count;

		m_CurrentViewUnitNumber = _currentViewUnitNum;
		m_FirstUnitIndex = 0;
		// Rows hold view count + 2 units, so the last unit index is view + 1. For example, 4
		// visible rows use units 0 to 5.
		m_LastUnitIndex = _currentViewUnitNum + 1;
		m_IsInitBorder = true;

		// 개수가 스크롤뷰 개수보다 작을때
		if( m_UnitDataCount < m_ViewScrollCount ) 
		{
			m_DragablePanel.enabled = false;
		}
		else m_DragablePanel.enabled = true;

		// 개수가 스크롤뷰 숫자보다 적을 때는 업데이트 안함.
		m_IsUpdateBorder = false;
		if (m_UnitDataCount <= _currentViewUnitNum)
			return;

		// Recycling runs only when there is more data than visible rows.
		m_IsUpdateBorder = true;
	}

	public void StopUpdate()
	{
		m_IsUpdateBorder = false;
		m_UnitList = null;
	}

	/// <summary>
	/// 데이터를 한개 삭제 했을 경우.
	/// </summary>
	public void ResetBorder(List<FriendRankScrollUnit> _UnitList, int _currentViewUnitNum) {
		m_UnitList = _UnitList;
		// The count here comes from the unit list, not the data list.
		m_UnitDataCount = m_UnitList.Count;
		m_CurrentViewUnitNumber = _currentViewUnitNum;
		m_FirstUnitIndex = 0;
		m_LastUnitIndex = _currentViewUnitNum + 1;

		SetUnitData ();

		if( m_UnitDataCount < m_ViewScrollCount ) 
		{
			m_DragablePanel.ResetPosition(); 
			m_DragablePanel.enabled = false;
		}
		else m_DragablePanel.enabled = true;

		// 개수가 스크롤뷰 숫자보다 적을 때는 업데이트 안함.
		if (m_UnitDataCount <= _currentViewUnitNum)
			return;
		
		m_IsUpdateBorder = true;
	}
	void SetBorderRange()
	{
		m_BorderRange = m_Clipping_Panel.clipRange;

		// bottom
		m_BorderRange.w += m_Grid.cellHeight * 3f;
	}

	// Update is called once per frame
	void Update () {
		if( m_IsInitBorder == false )
			return;

		if (m_IsUpdateBorder == false)
			return;

		SetBorderRange ();
		CheckUnit ();
	}

	void SetUnitData () {

		//row개수를 구해 줍니다..
		int _unitNumber = SetUnitCount (m_UnitDataList.Count);

		int totalCount = m_UnitDataList.Count;

		// 유닛마다 데이터 인덱스를 계산해야함.
		for (int i = 0; i < _unitNumber; ++i)
		{
			// 데이터 개수의 한계치..
			if (i + m_FirstUnitIndex < totalCount)
			{
				m_UnitList[i].Init(m_UnitDataList[i + m_FirstUnitIndex]);
			}
		}
	}

	void SetLastUnit()
	{
		// The bottom unit, at index view + 1, shows data m_LastUnitIndex.
		m_UnitList[m_CurrentViewUnitNumber + 1].Init(
			m_UnitDataList[m_LastUnitIndex]);
	}

	void SetFirstUnit()
	{
		m_UnitList[0].Init(
			m_UnitDataList[m_FirstUnitIndex]);
	}

	// 포커스 유닛 ( m_RankNUmber 을 컨텐츠에서 받아 온다.
	public void FocusUnit(bool _FocusFlag, int _FocusRankNumber)
	{
		if (m_IsInitBorder == false)
			return;

		if (_FocusFlag) {

			// 중간에 서있을 때
			if( _FocusRankNumber > 3 && _FocusRankNumber < m_UnitDataList.Count -1 ) {
				m_FirstUnitIndex = _FocusRankNumber - 2;
			} else if( _FocusRankNumber <= 3 ) {
				m_FirstUnitIndex = 0;
			} else if( _FocusRankNumber >= m_UnitDataList.Count-1 ) {
				m_FirstUnitIndex = m_UnitDataList.Count - m_CurrentViewUnitNumber;
			}
		}

		// 다시 인덱스 세팅
		SetUnitIndex( m_FirstUnitIndex, m_FirstUnitIndex + m_CurrentViewUnitNumber + 1 );

		// 세팅
		SetUnitData();
	}

	void SetUnitIndex(int _FirstIndex, int _LastIndex) {
		m_FirstUnitIndex = _FirstIndex;
		m_LastUnitIndex = _LastIndex;
	}


	void CheckUnit()
	{
		// 아래로 내려갈건지, 위로 올릴건지 체크
		Vector3 _localPos = m_UnitList[0].transform.localPosition;

		// Once the top unit passes the upper threshold, it wraps to the bottom and the window
		// moves down by one, until the last index + 2 would pass the data count.
		if (_localPos.y > m_BorderRange.y + m_BorderRange.w / 2)
		{
			// 뒤집기 하고 데이터 갱신
			if (m_LastUnitIndex + 2 > m_UnitDataList.Count)
				return;

			ChangeUnit(true);

			SetUnitIndex(m_FirstUnitIndex += 1, m_LastUnitIndex += 1);
			SetLastUnit();

		}
		else if (m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition.y <
			m_BorderRange.y - m_BorderRange.w / 2)
		{
			// 뒤집기 하고 데이터 갱신
			if (m_FirstUnitIndex <= 0)
				return;

			ChangeUnit(false);

			SetUnitIndex(m_FirstUnitIndex -= 1, m_LastUnitIndex -=1);
			SetFirstUnit();
		}
	}

	int SetUnitCount( int _ListCount )
	{
		int _amountNum = _ListCount;

		if (_amountNum <= m_CurrentViewUnitNumber)
			return _amountNum;

		// 하나 더 출력용
		return m_CurrentViewUnitNumber + 2;
	}
	
	void ChangeUnit(bool _TrueUpAndFalseDown) {
		// true 일 경우 위로 옮겨진다. (아래로 내려가는 스크롤)
		if (_TrueUpAndFalseDown) {
			// 맨 위에 있는 unit을 맨 아래로 내림
			Vector3 _changeUnitLocalPos = m_UnitList[0].transform.localPosition;
			// Moves the unit by the full height of the cycle. For example, 4 visible rows and a
			// cellHeight of 100 move it 600.
			_changeUnitLocalPos.y += -((m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight);
			m_UnitList[0].transform.localPosition = _changeUnitLocalPos;
			
			// 옮긴 unit을 리스트 끝으로 wrap 함 
			m_UnitList.Add(m_UnitList[0]);
			m_UnitList.RemoveAt(0);
		}
		else { // false 일 경우 아래로 옮겨진다. (위로 올라가는 스크롤)
			// 맨 아래 있는 unit을 맨 위로 올림
			Vector3 _changeUnitLocalPos =
				m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition;
			_changeUnitLocalPos.y += (m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight;
			m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition = _changeUnitLocalPos;
			
			// 옮긴 unit을 리스트 앞으로 wrap 함 
			m_UnitList.Reverse();
			m_UnitList.Add(m_UnitList[0]);
			m_UnitList.RemoveAt(0);
			m_UnitList.Reverse();
		}
	}

	void OnDrawGizmos()
	{
		// Draws the recycle border in the editor, in this object's local space.
		Vector3 _centerPos = new Vector3(m_BorderRange.x, m_BorderRange.y, 0);
		Vector3 _size = new Vector3(m_BorderRange.z, m_BorderRange.w, 0);
		Gizmos.color = Color.red;
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(_centerPos, _size);
	}
}
