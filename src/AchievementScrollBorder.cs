using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recycles a fixed pool of scroll units by moving the top or bottom unit to the other end and
/// loading new data into it.
/// </summary>
public class AchievementScrollBorder : MonoBehaviour
{
	/// <summary>
	/// With fewer than 4 data entries, dragging is turned off and the panel is reset.
	/// </summary>
	private const int m_ViewScrollCount = 4;
	
	public UIPanel m_Clipping_Panel; // Panel...
	public UIDraggablePanel m_DragablePanel; // DragablePanel..
	public UIGrid m_Grid; // 그리드

	private Vector4 m_BasicClipRange; // 기본 visible 범위
	private Vector3 m_BasicPosition; // 기본 부모 위치

	private Transform myTrans; // 자신의 Transform
	
	private Vector4 m_BorderRange; // 경계 범위
	
	private int m_FirstUnitIndex; // 현재 화면상에 존재하는 유닛들의 데이터 첫번째 인덱스
	private int m_LastUnitIndex; // 마지막 인덱스 
	private int m_CurrentViewUnitNumber; // 현재 보여주는 유닛의 수
	private int m_UnitDataCount; // 유닛의 데이터 수 
	
	private bool m_IsInitBorder; // 경계 초기화 유무

	private bool m_IsUpdateBorder; // 업데이트 유무
	
	private List<AchievementScrollUnit> m_UnitList; // 유닛 리스트
	
	private List<AchievementData> m_UnitDataList; // 유닛의 데이터 리스트

	void Awake()
	{
		// 자신의 트랜스폼을 받아온다.
		myTrans = transform;

		// 클리핑 범위와 자신의 위치 초기값 설정
		m_BasicClipRange = m_Clipping_Panel.clipRange;
		// The initial clip range and position are saved in Awake so each InitBorder can restore
		// them.
		m_BasicPosition = myTrans.localPosition;
	}

	//------------------ 경계 초기화 -------------------//
	public void InitBorder(List<AchievementScrollUnit> _UnitList, 
	                       List<AchievementData> _UnitDataList, 
	                       int _currentViewUnitNum)
	{
		// BUg fix: ScrollView 갱신 지연 현상
		ResetBorder ();

		// 유닛 리스트를 받아온다.
		m_UnitList = _UnitList;

		// 유닛 데이터의 리스트와 수를 받아온다.
		m_UnitDataList = _UnitDataList;
		m_UnitDataCount = m_UnitDataList.Count;
		
		// 최대 보여지는 유닛의 수를 받아온다.
		m_CurrentViewUnitNumber = _currentViewUnitNum;
		
		// 유닛 데이터 인덱스 초기화
		m_FirstUnitIndex = 0;
		// The last index is view count + 1, since the pool holds view + 2 units, e.g. view 4 gives
		// indices 0..5.
		m_LastUnitIndex = (int)_currentViewUnitNum + 1;
		
		// 경계 초기화 완료
		m_IsInitBorder = true;

		// 유닛의 데이터 수가 4개보다 작다면
		if( m_UnitDataCount < m_ViewScrollCount )
		{
			// 스크롤 초기화 및 스크롤을 비활성화 해준다.
			m_DragablePanel.ResetPosition();
			m_DragablePanel.enabled = false;
		}
		else
		{
			// 스크롤을 활성화 해준다.
			m_DragablePanel.enabled = true;
		}
		//--------------------------
		// 유닛의 총개수가 보여지는 유닛 수 이하일 때...Update함수 자체를 사용하지 않도록 한다.
		if( m_UnitDataCount <= _currentViewUnitNum )
		{
			return;
		}
		//----------------------
		
		// 유닛 갱신을 바로 가능하도록 해준다.
		m_IsUpdateBorder = true;
	}

	void ResetBorder()
	{
		// 시작 부터 w range 값이 살짝 보이기 때문에 나오는 자식들이 나타남 -> 초기화 시 초기값 넣어주어 해결
		m_Clipping_Panel.clipRange = m_BasicClipRange;

		// panel의 position이 변경되면 나머지 시트들이 적용 받음 (시트 손상) -> 초기화 시 초기값 넣어주어 해결
		myTrans.localPosition = m_BasicPosition;
	}

	public void StopUpdate()
	{
		m_IsUpdateBorder = false;
        if (m_UnitList != null)
        {
            m_UnitList = null;
        }
	}

	/// <summary>
	/// Unlike InitBorder, this does not replace m_UnitDataList; the count comes from the unit list
	/// instead of the data list.
	/// </summary>
	public void ResetBorder(List<AchievementScrollUnit> _UnitList, int _currentViewUnitNum)
	{
		// 유닛 리스트를 받아온다.
		m_UnitList = _UnitList;
		
		// 유닛 데이터의 리스트와 수를 받아온다.
		m_UnitDataCount = m_UnitList.Count;
		
		// 최대 보여지는 유닛의 수를 받아온다.
		m_CurrentViewUnitNumber = _currentViewUnitNum;
		
		// 유닛 데이터 인덱스 초기화
		m_FirstUnitIndex = 0;
		m_LastUnitIndex = (int)_currentViewUnitNum + 1;
		
		// 유닛의 테이터 셋팅
		SetUnitData();
		
		// 유닛의 데이터 수가 4개보다 작다면
		if( m_UnitDataCount < m_ViewScrollCount )
		{
			// 스크롤 초기화 및 스크롤을 비활성화 해준다.
			m_DragablePanel.ResetPosition();
			m_DragablePanel.enabled = false;
		}
		
		// 유닛의 총개수가 보여지는 유닛 수 이하일 때...Update함수 자체를 사용하지 않도록 한다.
		if( m_UnitDataCount <= _currentViewUnitNum )
		{
			return;
		}
		
		// 유닛 갱신을 바로 가능하도록 해준다.
		m_IsUpdateBorder = true;
	}
	
	private void SetBorderRange()
	{
		// 클리핑 범위를 경계값으로 설정해준다.
		m_BorderRange = m_Clipping_Panel.clipRange;
		// x,z값은 init 무조건 수행->y,w만 받아옴
		m_BorderRange.w += m_Grid.cellHeight * 3.0f;
	}
	
	void Update()
	{
		// 경계가 초기화 됐는지 체크
		if( m_IsInitBorder == false )
		{
			return;
		}
		
		// 업데이트 가능여부를 체크
		if( m_IsUpdateBorder == false )
		{
			return;
		}
		
		// 클리핑 범위의 값을 복사하여 경계값을 새롭게 설정해준다.
		SetBorderRange();
		
		// 유닛을 확인하여 움직인 것이 존재하면 바꿔준다.
		CheckUnit();
	}
	
	// 유닛의 데이터를 셋팅
	private void SetUnitData()
	{
		// 화면에 보여져야할 유닛의 최대 인덱스 부터 순차로 정해준다.
		int _currentUnitCount = SetUnitCount(m_UnitDataList.Count);
		
		int _totalDataCount = m_UnitDataList.Count;
		
		// 유닛의 데이터를 설정
		for( int i = 0; i < _currentUnitCount; ++i )
		{
			// Skips pool slots past the end of the data, so short lists leave the extra units with
			// their old contents.
			if( i + m_FirstUnitIndex < _totalDataCount )
			{
				m_UnitList[i].Init(m_UnitDataList[i + m_FirstUnitIndex]);
			}
		}	
	}
	
	// 마지막 유닛을 셋팅
	private void SetLastUnit()
	{
		// Slot view + 1 is the bottom of the pool and receives the new last entry.
		m_UnitList[(int)m_CurrentViewUnitNumber + 1].Init(m_UnitDataList[m_LastUnitIndex]);
	}
	
	// 첫번째 유닛을 셋팅
	private void SetFirstUnit()
	{
		m_UnitList[0].Init(m_UnitDataList[m_FirstUnitIndex]);
	}
	
	
	/// <summary>
	/// Ranks above 3 centre the focus two rows below the top; ranks 3 and under start at 0; the
	/// last rank and ranks past the end show the last screen.
	/// </summary>
	public void FocusUnit(bool _FocusFlag, int _FocusRankNumber)
	{
		if( m_IsInitBorder == false )
		{
			return;
		}
		
		// 포커스가 잡혔다면...
		if( _FocusFlag )
		{
			// 들어온 랭킹의 넘버가 3보다 크다면...
			if( _FocusRankNumber > 3 && _FocusRankNumber < m_UnitDataList.Count - 1)
			{
				// 첫번째 인덱스는? ( 랭킹 넘버 - 2 ) 
				m_FirstUnitIndex = _FocusRankNumber - 2;
			}
			// 들어온 랭킹이 3보다 작거나 같다면.. 
			else if( _FocusRankNumber <= 3 )
			{
				// 첫번째 인덱스만 0으로 한다.
				m_FirstUnitIndex = 0;
			}
			else if( _FocusRankNumber >= m_UnitDataList.Count - 1 )
			{
				// 첫번째 인덱스를 마지막 화면 기준으로 한다.
				m_FirstUnitIndex = m_UnitDataList.Count - m_CurrentViewUnitNumber;
			}	
		}
		
		// 유닛의 인덱스를 받아온 값으로 설정해준다.
		SetUnitIndex(m_FirstUnitIndex, m_FirstUnitIndex + m_CurrentViewUnitNumber + 1);

		// 유닛의 데이터를 설정
		SetUnitData();
	}
	
	// 유닛의 인덱스를 설정
	private void SetUnitIndex(int _FirstIndex, int _LastIndex)
	{
		m_FirstUnitIndex = _FirstIndex;
		m_LastUnitIndex = _LastIndex;
	}
	
	// 유닛을 체크
	void CheckUnit()
	{
		// 맨 처음에 존재하는 유닛의 위치를 받아온다.
		Vector3 _tempPos = m_UnitList[0].transform.localPosition;
		
		// 첫번째 유닛의 위치가 경계 값보다 큼? -> 아래에서 위쪽으로 이동, 데이터가 감소...
		if( _tempPos.y > (m_BorderRange.y + m_BorderRange.w / 2.0f) )
		{
			// 받을 마지막 데이터 수가 유닛의 크기가 5개보다 크다면 더 이상 갱신하지 않는다.
			if( ( m_LastUnitIndex + 2 ) > m_UnitDataList.Count )
			{
				return;
			}
			
			// 유닛의 위치를 조절하여 순서를 바꿔준다.
			ChangeUnit(true);

			// 유닛의 데이터를 갱신해준다.
			SetUnitIndex(m_FirstUnitIndex+=1, m_LastUnitIndex+=1);
			
			SetLastUnit();
		}
		else if(m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition.y < (m_BorderRange.y - m_BorderRange.w / 2.0f) ) 
		{
			// 이미 보이는 맨 첫번째가 1이하 값을 가지고 있다면 더 이상 갱신하지 않는다. (인덱스 오류)
			if( m_FirstUnitIndex <= 0 )
			{
				return;
			}
			
			// 유닛의 위치를 조절하여 순서를 바꿔준다.
			ChangeUnit(false);

			// 유닛의 데이터를 갱신해준다.
			SetUnitIndex(m_FirstUnitIndex-=1, m_LastUnitIndex-=1);
			
			SetFirstUnit();		
		}
	}
	
	// 유닛을 몇개까지 셋팅할지 갯수를 정한다.
	private int SetUnitCount(int _ListCount)
	{
		int _CurrentUnitCount = 0;
		_CurrentUnitCount = _ListCount;
		
		// 데이터가 보여줘야하는 유닛수보다 적다면 전부 셋팅
		if( _CurrentUnitCount <= m_CurrentViewUnitNumber )
		{
			// 현재 데이터의 수를 반환
			return _CurrentUnitCount;
		}
		// 보여줘야하는 유닛수가 충분하면..
		else
		{
			// 조금더 보이게 2개를 추가해서 반환
			return m_CurrentViewUnitNumber + 2;
		}
	}
	
	
	// 유닛을의 위치를 위아래로 변경
	void ChangeUnit(bool _TrueUpAndFalseDown)
	{
		// true 일때...
		// 맨 위에서 맨 아래로 옮김(올라가는 것(유닛의 출력 데이터가 감소))
		if( _TrueUpAndFalseDown )
		{
			// 맨 처음에 존재하는 오브젝트의 위치를 받아와서
			Vector3 _tempPos = m_UnitList[0].transform.localPosition;
	
			// 랭킹의 수에 따라 위치를 Down 시켜준다. ( 랭킹수 * cellHeight( 유닛의 높이 ) )
			_tempPos.y += - ((m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight);

			// 다시 위치를 적용한다.
			m_UnitList[0].transform.localPosition = _tempPos;
			
			// 맨 처음에 존재하는 랭킹 유닛을 리스트의 제일 마지막에 컨테니터에 넣어준다. 
			m_UnitList.Add(m_UnitList[0]);
			// 적용시킨 후 컨테이너에서 맨 처음 인덱스 랭킹 컴포넌트를 제거한다.
			m_UnitList.RemoveAt(0);
		}
		// false 일때..
		// 맨 아래에서 맨 위로 옮김(내려가는 것(유닛의 출력 데이터가 증가))
		else
		{
			// 맨 끝에 존재하는 오브젝트의 위치를 받아옴
			Vector3 _tempPos = m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition;
			// 랭킹의 수에 따라 위치를 Up 시켜준다. ( 랭킹수 * cellHeight( 유닛의 높이 ) )
			_tempPos.y += (m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight;
			
			// 다시 위치를 적용한다.
			m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition = _tempPos;
			
			// 맨 끝에 존재하는 오브젝트를 리스트의 첫번째 인덱스로 이동시켜준다.
			m_UnitList.Reverse();
			m_UnitList.Add(m_UnitList[0]);
			
			// 적용시킨 후 컨테이너에서 마지막 인덱스 랭킹 컴포넌트를 제거한다.
			m_UnitList.RemoveAt(0);
			m_UnitList.Reverse();
		}
	}

	#region Debug

	private void OnDrawGizmos()
	{
		// 경계 Point
		Vector3 _TopLeftPoint = new Vector3( m_BorderRange.x, m_BorderRange.y, 0 );
		Vector3 _BottomRightPoint = new Vector3( m_BorderRange.z, m_BorderRange.w, 0 );

		Gizmos.color = Color.red;
		
		Gizmos.matrix = this.transform.localToWorldMatrix;
		// Draws the border as a wire cube using x,y as the centre and z,w as the size.
		Gizmos.DrawWireCube(_TopLeftPoint, _BottomRightPoint);
	}
	
	#endregion Debug
}
