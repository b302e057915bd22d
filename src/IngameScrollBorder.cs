using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recycles the pool of in-game friend rows over the friend list, as FriendRankScrollBorder does
/// for the ranking.
/// </summary>
public class IngameScrollBorder : MonoBehaviour
{
	const int m_ViewScrollCount = 4;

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
	CRSystem.eInGameFriendType m_Type = CRSystem.eInGameFriendType.InGame_Friend;

	List<IngameScrollUnit> m_UnitList;
	List<CRSystem.InGameFriendData> m_UnitDataList;

	public void InitBorder(List<IngameScrollUnit> _UnitList, int _currentViewUnitNum, CRSystem.eInGameFriendType _type)
	{
		m_UnitList = _UnitList;
		m_Type = _type;
		m_UnitDataList = CRSystem.Instance.m_ingameFriendData;
		m_UnitDataCount = m_UnitDataList.Count;

		m_CurrentViewUnitNumber = _currentViewUnitNum;
		m_FirstUnitIndex = 0;
		// The window holds view + 2 rows, indexes 0 to view + 1; a view of 4 uses six rows.
		m_LastUnitIndex = _currentViewUnitNum + 1;
		m_IsInitBorder = true;

		// Fewer than four friends can't scroll, so dragging is turned off.
		if (m_UnitDataCount < m_ViewScrollCount)
		{
			m_DragablePanel.enabled = false;
		}

		// With every friend in view nothing is recycled, so Update stays idle.
		if (m_UnitDataCount <= _currentViewUnitNum)
			return;

		m_IsUpdateBorder = true;
	}

	public void StopUpdate()
	{
		m_IsUpdateBorder = false;
		m_UnitList = null;
	}

	/// <summary>
	/// After a friend was removed or the list was fetched again.
	/// </summary>
	public void ResetBorder(List<IngameScrollUnit> _UnitList, int _currentViewUnitNum)
	{
		m_UnitList = _UnitList;
		m_UnitDataList = CRSystem.Instance.m_ingameFriendData;
		m_UnitDataCount = m_UnitList.Count;
		m_CurrentViewUnitNumber = _currentViewUnitNum;
		m_FirstUnitIndex = 0;
		m_LastUnitIndex = _currentViewUnitNum + 1;
		m_IsInitBorder = true;

		SetUnitData();

		if (m_UnitDataCount < m_ViewScrollCount)
		{
			m_DragablePanel.ResetPosition();
			m_DragablePanel.enabled = false;
		}
		else m_DragablePanel.enabled = true;

		if (m_UnitDataCount <= _currentViewUnitNum)
			return;

		m_IsUpdateBorder = true;
	}

	/// <summary>
	/// Fills the rows from the current window; with the flag the window goes back to the top first.
	/// </summary>
	public void FocusUnit(bool _FocusFlag)
	{
		if (m_IsInitBorder == false)
			return;

		if (_FocusFlag)
		{
			m_FirstUnitIndex = 0;
			m_LastUnitIndex = m_CurrentViewUnitNumber + 1;
		}

		SetUnitData();
	}

	void Update()
	{
		if (m_IsInitBorder == false)
			return;

		if (m_IsUpdateBorder == false)
			return;

		m_BorderRange = m_Clipping_Panel.clipRange;
		// w is the clip height; three more rows widen each border by 1.5 rows, so a row recycles
		// only well outside the view.
		m_BorderRange.w += m_Grid.cellHeight * 3f;
		CheckUnit();
	}

	void SetUnitData()
	{
		int totalCount = m_UnitDataList.Count;
		int unitNumber = SetUnitCount(totalCount);

		for (int i = 0; i < unitNumber && i < m_UnitList.Count; ++i)
		{
			if (i + m_FirstUnitIndex < totalCount)
			{
				m_UnitList[i].Init(m_UnitDataList[i + m_FirstUnitIndex], m_Type);
			}
		}
	}

	/// <summary>
	/// Recycles at most one row per frame, judged by the top row at index 0 and the bottom row at
	/// view + 1.
	/// </summary>
	void CheckUnit()
	{
		Vector3 _localPos = m_UnitList[0].transform.localPosition;

		if (_localPos.y > m_BorderRange.y + m_BorderRange.w / 2)
		{
			// The shift needs data at last + 1; at the end of the list the rows stop recycling.
			if (m_LastUnitIndex + 2 > m_UnitDataList.Count)
				return;

			ChangeUnit(true);
			m_FirstUnitIndex += 1;
			m_LastUnitIndex += 1;
			m_UnitList[m_CurrentViewUnitNumber + 1].Init(m_UnitDataList[m_LastUnitIndex], m_Type);
		}
		else if (m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition.y < m_BorderRange.y - m_BorderRange.w / 2)
		{
			if (m_FirstUnitIndex <= 0)
				return;

			ChangeUnit(false);
			m_FirstUnitIndex -= 1;
			m_LastUnitIndex -= 1;
			m_UnitList[0].Init(m_UnitDataList[m_FirstUnitIndex], m_Type);
		}
	}

	int SetUnitCount(int _ListCount)
	{
		if (_ListCount <= m_CurrentViewUnitNumber)
			return _ListCount;

		return m_CurrentViewUnitNumber + 2;
	}

	/// <summary>
	/// true moves the top row to the bottom, false the bottom row to the top.
	/// </summary>
	void ChangeUnit(bool _TrueUpAndFalseDown)
	{
		// The height of the whole pool: a view of 4 with 100-high cells moves a row by 600.
		float cycle = (m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight;
		if (_TrueUpAndFalseDown)
		{
			IngameScrollUnit unit = m_UnitList[0];
			Vector3 pos = unit.transform.localPosition;
			pos.y -= cycle;
			unit.transform.localPosition = pos;
			// The list keeps screen order, which CheckUnit relies on.
			m_UnitList.RemoveAt(0);
			m_UnitList.Add(unit);
		}
		else
		{
			IngameScrollUnit unit = m_UnitList[m_CurrentViewUnitNumber + 1];
			Vector3 pos = unit.transform.localPosition;
			pos.y += cycle;
			unit.transform.localPosition = pos;
			m_UnitList.RemoveAt(m_CurrentViewUnitNumber + 1);
			m_UnitList.Insert(0, unit);
		}
	}
}
