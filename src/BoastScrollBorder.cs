/*
 * Recycles a small pool of rank rows over a longer list of rank data, making a scroll view look
 * endless. The pool holds the visible row count plus two rows. When the top row scrolls past the
 * top of the border, it moves to the bottom and takes the next data entry. Scrolling the other way
 * moves the bottom row to the top and gives it the previous entry. `InitBorder` or `ResetBorder`
 * must run before `Update` does anything; `StopUpdate` halts recycling.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoastScrollBorder : MonoBehaviour {

	const int m_ViewScrollCount = 6;

	public UIPanel m_Clipping_Panel;
	public UIDraggablePanel m_DragablePanel;
	public UIGrid m_Grid;

	Vector4 m_BorderRange;
	/// <summary>
	/// Data index shown by pool row 0. `m_LastUnitIndex` is the data index of the last pool row,
	/// which is always first + view count + 1.
	/// </summary>
	int m_FirstUnitIndex;
	int m_LastUnitIndex;
	int m_CurrentViewUnitNumber;
	int m_UnitDataCount;

	bool m_IsInitBorder = false;
	bool m_IsUpdateBorder = false;

	List<BoastScrollUnit> m_UnitList;
	List<CRSystem.RankData> m_UnitDataList;

	//초기화
	public void InitBorder(List<BoastScrollUnit> _UnitList, List<CRSystem.RankData> _UnitDataList, int _currentViewUnitNum) {
		// The unit and data lists are kept by reference, not copied, and the unit list is
		// reordered in place as rows recycle.
		m_UnitList = _UnitList;
		m_UnitDataList = _UnitDataList;
		m_UnitDataCount = m_UnitDataList.Count;
		m_CurrentViewUnitNumber = _currentViewUnitNum;

		m_FirstUnitIndex = 0;
		m_LastUnitIndex = _currentViewUnitNum + 1;
		m_IsInitBorder = true;

		// Fewer than six entries turns dragging off entirely.
		if(m_UnitDataCount < m_ViewScrollCount) {
			m_DragablePanel.enabled = false;
		}

		// When all entries fit in the view, no recycling is needed, so `Update` stays idle.
		if(m_UnitDataCount <= _currentViewUnitNum) return;
		m_IsUpdateBorder = true;
	}
	public void StopUpdate() {
		m_IsUpdateBorder = false;
		m_UnitList = null;
	}
	public void ResetBorder(List<BoastScrollUnit> _UnitList, int _currentViewUnitNum) {
		m_UnitList = _UnitList;
		// The data count here comes from the unit list, and `SetUnitData` refills the rows from
		// the data list passed to `InitBorder`.
		m_UnitDataCount = m_UnitList.Count;
		m_CurrentViewUnitNumber = _currentViewUnitNum;

		m_FirstUnitIndex = 0;
		m_LastUnitIndex = _currentViewUnitNum + 1;
		SetUnitData();

		if(m_UnitDataCount < m_ViewScrollCount) {
			m_DragablePanel.ResetPosition();
			m_DragablePanel.enabled = false;
		}

		if(m_UnitDataCount <= _currentViewUnitNum) return;
		m_IsUpdateBorder = true;
	}
	void SetBorderRange() {
		m_BorderRange = m_Clipping_Panel.clipRange;
		// Grows the clip height by three rows so a row is only recycled once it is well outside
		// the visible area.
		m_BorderRange.w += m_Grid.cellHeight * 3;
	}

	// Update is called once per frame
	void Update () {
		if(!m_IsInitBorder) return;
		if(!m_IsUpdateBorder) return;
		SetBorderRange();
		CheckUnit();
	}

	void SetUnitData() {
		// Fills at most view count + 2 rows, starting at `m_FirstUnitIndex`, and leaves rows past
		// the end of the data untouched.
		int setUnitCount = SetUnitCount(m_UnitDataList.Count);
		int unitDataListCount = m_UnitDataList.Count;
		for (int i = 0; i < setUnitCount; i++)
		{
			if ((i + m_FirstUnitIndex) < unitDataListCount)
			{
				m_UnitList[i].Init(m_UnitDataList[i + m_FirstUnitIndex]);
			}
		}
	}
	void SetLastUnit() {
		m_UnitList[m_CurrentViewUnitNumber + 1].Init(m_UnitDataList[m_LastUnitIndex]);
	}
	void SetFirstUnit() {
		m_UnitList[0].Init(m_UnitDataList[m_FirstUnitIndex]);
	}

	public void FocusUnit(bool _FocusFlag, int _FocusRankNumber) {
		if(!m_IsInitBorder) return;

		if(_FocusFlag) {
			// With view count 6 and 20 entries: a focused rank of 10 gives first index 8, rank 3
			// or lower gives 0, and rank 19 or higher gives 14. Without the flag, the current
			// first index is kept and the rows are refilled.
			if(_FocusRankNumber > m_ViewScrollCount / 2 &&
				_FocusRankNumber < (m_UnitDataList.Count - 1))
			{
				m_FirstUnitIndex = _FocusRankNumber - 2;
			}
			else if(_FocusRankNumber <= m_ViewScrollCount / 2)
			{
				m_FirstUnitIndex = 0;
			}
			else if(_FocusRankNumber >= m_UnitDataList.Count - 1)
			{
				m_FirstUnitIndex = m_UnitDataList.Count - m_CurrentViewUnitNumber;
			}
		}

		SetUnitIndex(m_FirstUnitIndex, m_FirstUnitIndex + m_CurrentViewUnitNumber + 1);
		SetUnitData();
	}

	void SetUnitIndex(int _FirstIndex, int _LastIndex) {
		m_FirstUnitIndex = _FirstIndex;
		m_LastUnitIndex = _LastIndex;
	}

	void CheckUnit() {
		//Check First Index
		Vector3 vPos = m_UnitList[0].transform.localPosition;
		// Border y plus half its height is its top edge, and y minus half is its bottom edge.
		if(vPos.y > m_BorderRange.y + (m_BorderRange.w / 2))
		{
			// Stops advancing once the last row already shows the final entry, so
			// `m_LastUnitIndex` never passes the end of the data.
			if((m_LastUnitIndex + 2) > m_UnitDataList.Count) return;

			ChangeUnit(true);
			SetUnitIndex(++m_FirstUnitIndex, ++m_LastUnitIndex);
			SetLastUnit();
		}
		//Check First Index 역방향
		else if(m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition.y < m_BorderRange.y - (m_BorderRange.w / 2))
		{
			if(m_FirstUnitIndex <= 0) return;

			ChangeUnit(false);
			SetUnitIndex(--m_FirstUnitIndex, --m_LastUnitIndex);
			SetFirstUnit();
		}
	}


	int SetUnitCount(int _ListCount) {
		int SetCount = _ListCount;
		if(SetCount <= m_CurrentViewUnitNumber) {
			return SetCount;
		} else {
			//Unitcount = 화면 개수 + 2 // 스크롤 스코프에 내용물 1개를 더 집어넣고 한개는 안보이는 곳에
			return (m_CurrentViewUnitNumber + 2);
		}
	}

	//Scroll Unit Location Reversal
	void ChangeUnit(bool _TrueUpAndFalseDown) {
		// Up: row 0 drops by (view count + 2) row heights and moves to the end of the list; with 6
		// visible rows that is 8 rows. Down: the last row rises by the same amount, and the
		// reverse, move, reverse sequence puts it first, so [a..h] becomes [h,a..g].
		if(_TrueUpAndFalseDown) {
			Vector3 vPos = m_UnitList[0].transform.localPosition;
			vPos.y += -((m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight);
			m_UnitList[0].transform.localPosition = vPos;
			m_UnitList.Add(m_UnitList[0]);
			m_UnitList.RemoveAt(0);
		} else {
			Vector3 vPos = m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition;
			vPos.y += (m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight;
			m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition = vPos;
			m_UnitList.Reverse();
			m_UnitList.Add(m_UnitList[0]);
			m_UnitList.RemoveAt(0);
			m_UnitList.Reverse();
		}
	}

	//Gizmo 영역
	void OnDrawGizmos() {
		// Draws the expanded border rectangle in this object's local space, so the recycling edges
		// can be seen in the editor.
		Vector3 vPos = new Vector3(m_BorderRange.x, m_BorderRange.y, 0);
		Vector3 vSize = new Vector3(m_BorderRange.z, m_BorderRange.w, 0);

		Gizmos.color = Color.red;
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(vPos, vSize);
	}
}
