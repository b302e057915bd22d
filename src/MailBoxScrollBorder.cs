using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Recycles a small pool of rows over a longer data list. When a row scrolls out of the extended
/// clip area, it moves to the other end and is refilled.
/// </summary>
public class MailBoxScrollBorder : MonoBehaviour
{
    private const int m_ViewScrollCount = 4;
    public UIPanel m_Clipping_Panel;
    public UIDraggablePanel m_DragablePanel;
    public UIGrid m_Grid;

    private Vector4 m_BorderRange;
    private int m_FirstUnitIndex;       //현재 Unit 개수만큼 보여줄 값 중 시작 리스트 값 
    private int m_LastUnitIndex;        //현재 Unit 개수만큼 보여줄 값 중 마지막 리스트 값 
    private int m_CurrentViewUnitNumber;    //Unit 총 개수
    private int m_UnitDataCount;
    private bool m_IsInitBorder;
    private bool m_IsUpdateBorder;
    private List<MailBoxScrollUnit> m_UnitList;
    private List<CRSystem.MailBoxData> m_UnitDataList;

    

    public void InitBorder(List<MailBoxScrollUnit> _UnitList, List<CRSystem.MailBoxData> _UnitDataList, int _currentViewUnitNum)
    {
        m_UnitList = _UnitList;
        m_UnitDataList = _UnitDataList;
        m_UnitDataCount = m_UnitDataList.Count;
        m_CurrentViewUnitNumber = _currentViewUnitNum;

        //계산될 인덱스 초가ㅣ화 
        m_FirstUnitIndex = 0;
        // Last data index shown by the pool. The pool has _currentViewUnitNum+2 rows, starting at
        // index 0.
        m_LastUnitIndex = _currentViewUnitNum + 1;

        m_IsInitBorder = true;

        // Dragging is turned off for fewer than 4 entries. Recycling starts only when the entries
        // outnumber the visible count.
        if (m_UnitDataCount < m_ViewScrollCount)
        {
            m_DragablePanel.enabled = false;
        }

        if (m_UnitDataCount <= _currentViewUnitNum)
        {
            return;
        }

        m_IsUpdateBorder = true;
    }

    public void StopUpdate()
    {
        m_IsUpdateBorder = false;
        m_UnitList = null;
    }

    public void ResetBorder(List<MailBoxScrollUnit> _UnitList, int _currentViewUnitNum)
    {
        m_UnitList = _UnitList;
        // Counts rows, not data entries, so the drag and recycle checks below use the pool size.
        m_UnitDataCount = m_UnitList.Count;
        m_CurrentViewUnitNumber = _currentViewUnitNum;

        //계산될 인덱스 초가ㅣ화 
        m_FirstUnitIndex = 0;
        m_LastUnitIndex = _currentViewUnitNum + 1;

        SetUnitData();

        if (m_UnitDataCount < m_ViewScrollCount) 
        {
            m_DragablePanel.ResetPosition();
            m_DragablePanel.enabled = false;
        }

        if (m_UnitDataCount <= _currentViewUnitNum)
        {
            return;
        }

        m_IsUpdateBorder = true;
    }


    private void SetBorderRange()
    {
        m_BorderRange = m_Clipping_Panel.clipRange;
        // Adds three cell heights to the clip height, so a row is recycled only after it has gone
        // well past the visible edge.
        m_BorderRange.w += ( m_Grid.cellHeight * 3.0f );
    }

    private void Update()
    {
        if (!m_IsInitBorder) 
        {
            return;
        }

        if (!m_IsUpdateBorder)
        {
            return;
        }

        SetBorderRange();
        CheckUnit();
    }

    /// <summary>
    /// [유닛 보여주는 개수만큼]현재 리스트 인덱스에 맞게 데이터를 채움 
    /// </summary>
    private void SetUnitData()
    {

        int _ShowListCount = SetUnitCount(m_UnitDataList.Count);
        int _DataCount = m_UnitDataList.Count;
        for (int i = 0; i < _ShowListCount; ++i )
        {
            if ( ( i + m_FirstUnitIndex ) < _DataCount )
            {
                m_UnitList[i].Init( m_UnitDataList[i + m_FirstUnitIndex] );
            }
        }
    }

    /// <summary>
    /// 가장 마지막(맨 밑)에 있는 데이터를 채움 
    /// </summary>
    private void SetLastUnit()
    {
        // The bottom pool slot always shows m_LastUnitIndex.
        m_UnitList[m_CurrentViewUnitNumber +  1].Init(m_UnitDataList[m_LastUnitIndex]);
    }

    /// <summary>
    /// 가장 첫 번째(맨 위)에 있는 데이터를 채움  
    /// </summary>
    private void SetFirstUnit()
    {
        m_UnitList[0].Init(m_UnitDataList[m_FirstUnitIndex]);
    }

	#region Public

    public void FocusUnit( bool _FocusFlag, int _FocusRankNumber)
    {
        if (!m_IsInitBorder)
        {
            return;
        }

        if (_FocusFlag)
        {
            // A focused rank above 3 puts the window two entries above it. Ranks 0 to 3 show from
            // the top, and the last rank and ranks past the end show the last page.
            if ((_FocusRankNumber > 3) && (_FocusRankNumber < m_UnitDataList.Count - 1 ))
            {
                m_FirstUnitIndex = (_FocusRankNumber - 2);      
            }
            else if (_FocusRankNumber <= 3)
            {
                m_FirstUnitIndex = 0;      
            }
            else if (_FocusRankNumber >= (m_UnitDataList.Count - 1 ))
            {
                m_FirstUnitIndex = (m_UnitDataList.Count - m_CurrentViewUnitNumber);      
            }
        }

        SetUnitIndex(m_FirstUnitIndex, m_FirstUnitIndex + m_CurrentViewUnitNumber + 1);
        //현재 리스트 인덱스에 맞게 데이터를 채움 
        SetUnitData();
    }

    #endregion Public
	#region Private
    private void SetUnitIndex( int _FirstIndex, int _LastIndex)
    {
        m_FirstUnitIndex = _FirstIndex;
        m_LastUnitIndex = _LastIndex;
    }

    /// <summary>
    /// 유닛들이 스크롤 범위에서 벗어났는지 체크 
    /// </summary>
    private void CheckUnit()
    {
        //첫 번째 유닛(맨 위에 있는 유닛)의 위치 변수 
        Vector3 _FirstUnitPos = m_UnitList[0].transform.localPosition;

        if (_FirstUnitPos.y > (m_BorderRange.y + (m_BorderRange.w / 2) ))
        {
            // 제일 뒤(인덱스가 가장 큰 값)에 해당하는 RankList 는 1개의 배열차이이므로 LastIndex + 2 인 경우 빠져나감 (현재 2 : 버튼 개수를 추가 해준것 )
            if (( m_LastUnitIndex + 2 ) > m_UnitDataList.Count )
            {
                return;
            }
            
            //맨 위의 첫번째벗어났으므로 맨 위에 있던 UnitList를 맨 아래로 옆으로 
            ChangeUnit(true);

            //현재 인덱스 커지므로 1을 추가 시켜줌 
            SetUnitIndex((m_FirstUnitIndex += 1), (m_LastUnitIndex += 1));

            //데이터를 채워 넣음 
            SetLastUnit();
        }
        //아래로
        else if ( m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition.y < ( m_BorderRange.y - ( m_BorderRange.w / 2 ) ) )
        {
            //인덱스가 가장 작은 값의 경우 빠져나감 
            if (m_FirstUnitIndex <= 0)
            {
                return;
            }

            ChangeUnit(false);

            //현재 인덱스 감소 0보다 작아지지 않도록 조건처리 됨 
            SetUnitIndex((m_FirstUnitIndex -= 1), (m_LastUnitIndex -= 1));
            //데이터 넣음 
            SetFirstUnit();
        }
    }

    private int SetUnitCount(int _ListCount)
    {
        //현재 리스트 개수에 따라 Unit 개수 리턴 
        int unitCount = _ListCount;
        if (unitCount <= m_CurrentViewUnitNumber)
        {
            return unitCount;
        }
        else
        {
            return (m_CurrentViewUnitNumber + 2);
        }
    }

    //위 : true 아래 : false
    private void ChangeUnit(bool _TrueUpAndFalseDown)
    {
        if (_TrueUpAndFalseDown)
        {
            //Unit 의 CellHeight 만큼 더해준다 ( Grid 이용 ) 
            Vector3 tempPosition = m_UnitList[0].transform.localPosition;

            // Moves the top row down by the height of the whole pool. For example, 6 rows of 100
            // gives -600.
            tempPosition.y += -((m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight);

            m_UnitList[0].transform.localPosition = tempPosition;
            //맨 앞의 위치와 인덱스를 맨 뒤로 밀어줌 
            m_UnitList.Add(m_UnitList[0]);
            m_UnitList.RemoveAt(0);
        }
        else
        {
            Vector3 tempPosition = m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition;

            tempPosition.y += (m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight; 

            m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition = tempPosition;
            //맨 뒤에 있는 요소와 인덱스를 맨 앞으로 밀어줌 
            m_UnitList.Reverse();
            m_UnitList.Add(m_UnitList[0]);
            m_UnitList.RemoveAt(0);
            m_UnitList.Reverse();
        }
    }

    private void OnDrawGizmos()
    {
        Vector3 _CenterPos = new Vector3(m_BorderRange.x, m_BorderRange.y, 0);
        Vector3 _Size = new Vector3(m_BorderRange.z, m_BorderRange.w, 0);
        Gizmos.color = Color.red;
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawWireCube(_CenterPos, _Size);
    }
    #endregion

}
