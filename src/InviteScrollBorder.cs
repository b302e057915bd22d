using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scroll recycling for the invite list: only view count + 2 units exist, and rows move between the
/// top and bottom as the data index window slides.
/// </summary>
public class InviteScrollBorder : MonoBehaviour
{
	private const int m_ViewScrollCount = 5;
    public UIPanel m_Clipping_Panel;
    public UIDraggablePanel m_DragablePanel;
    public UIGrid m_Grid;

    private Vector4 m_BorderRange;

    //Unit들의 index
	private int m_FirstUnitIndex;
	private int m_LastUnitIndex;

    //Unit 데이터 개수
	private int m_CurrentViewUnitNumber;

    private bool m_IsInitBorder;
    private bool m_IsUpdateBorder;
	
	private List< InviteScrollUnit > m_UnitList;

	private List< SocialPlatformData.SocialPlatformNoneAppFriendData> m_UnitDataList;

	public void InitBorder( List< InviteScrollUnit > _UnitList , List< SocialPlatformData.SocialPlatformNoneAppFriendData > _unitDataList , int _currentViewUnitNum )
    {
    	m_UnitList = _UnitList;
    	m_UnitDataList = _unitDataList;

		int DataCount = m_UnitDataList.Count;    	    	

        m_CurrentViewUnitNumber = _currentViewUnitNum;

		m_FirstUnitIndex = 0;
		// The unit window spans view count + 2 entries, so the last index is view + 1; for
		// example, a view of 5 gives indices 0..6.
		m_LastUnitIndex = _currentViewUnitNum+1;
        
        // With fewer than 5 rows dragging is turned off, no matter what the view count is.
        if( DataCount < 5 )
        {
            m_DragablePanel.enabled = false;
        }
		
        m_IsInitBorder = true;

        // Border checks run only when there are more rows than fit in the view.
        if( DataCount > _currentViewUnitNum )
        {
            m_IsUpdateBorder = true;
        }
    }
	
	private void SetBorderRange()
	{
		m_BorderRange = m_Clipping_Panel.clipRange;
		// The border is stretched by three rows so a unit is recycled only after it is well
		// outside the visible clip.
		m_BorderRange.w += ( m_Grid.cellHeight * 3 );
	}

    private void Update()
	{
		if( !m_IsInitBorder )
        {
            return;
        }
				
		if( !m_IsUpdateBorder )
        {
            return;
        }
	
		SetBorderRange();
		
		CheckUnit();
    }
    


	/// <summary>
	/// 5개씩의 Unit을 넘겨주는 함수
	/// </summary>
	private void SetUnitData()
	{
		for( int i = 0; i < SetUnitCount( m_UnitDataList.Count ); i++ )
		{
			if( ( i + m_FirstUnitIndex ) < m_UnitDataList.Count )
			{
				m_UnitList[i].Init( m_UnitDataList[ i + m_FirstUnitIndex ] );
			}
		}
	}
	
	
	/// <summary>
	/// Bottom경계선을 넘었을 때 다음 Unit data를 넘겨주는 함수
	/// </summary>
	private void SetLastUnit()
	{
		// The last slot is view + 1, matching the window size of view + 2.
		m_UnitList[m_CurrentViewUnitNumber+1].Init( m_UnitDataList[m_LastUnitIndex]);
	}

	
	/// <summary>
	/// Top경계선을 넘었을 때 이전 Unit data를 넘겨주는 함수
	/// </summary>
	private void SetFirstUnit()
	{
		m_UnitList[0].Init( m_UnitDataList[m_FirstUnitIndex] );
	}
	
	
	/// <summary>
	/// Focus 시킬 Row번호를 받고 해당 번호에 맞는 유닛 클릭후 제거함.
	/// </summary>
	/// <param name="_FocusFlag">_FocusFlag</param>
	/// <param name="_FocusRankNumber">_FocusRankNumber</param>
	public void FocusUnit( bool _FocusFlag , int _FocusRankNumber )
	{
		if( !m_IsInitBorder )
        {
            return;
        }

		if( _FocusFlag )
		{
			// A row in the middle puts the focus two rows below the top of the window; rows 0 to 3
			// show from the start.
			if( _FocusRankNumber > 3 && _FocusRankNumber < m_UnitDataList.Count -1 )
			{
				//중간정도일때
				m_FirstUnitIndex = _FocusRankNumber - 2;
			}
			else if( _FocusRankNumber <= 3 )
			{
				//시작지점에 있을때
				m_FirstUnitIndex = 0;
			}
			else if( _FocusRankNumber >= m_UnitDataList.Count -1 )
			{
				//끝에 있을때
				m_FirstUnitIndex = m_UnitDataList.Count - m_CurrentViewUnitNumber;
			}
		}
		
		// The last index follows the first, keeping the window of view + 2 entries.
		SetUnitIndex( m_FirstUnitIndex, m_FirstUnitIndex + m_CurrentViewUnitNumber + 1 );

		SetUnitData();
	}
	
	
	/// <summary>
	/// 경계선 index 설정 함수
	/// </summary>
	private void SetUnitIndex( int _FirstIndex , int _LastIndex )
	{
		m_FirstUnitIndex = _FirstIndex;
		m_LastUnitIndex = _LastIndex;
	}
	
	
	/// <summary>
	/// Top, Bottom 경계선 체크후 Unit 이동
	/// </summary>
	private void CheckUnit()
	{
		Vector3 local_UnitPos = m_UnitList[0].transform.localPosition;
		Vector3 local_CenterPos = m_UnitList[ m_CurrentViewUnitNumber + 1 ].transform.localPosition; 

		if( local_UnitPos.y > m_BorderRange.y + m_BorderRange.w/2 )
		{
			// Stops at the end of the data; the next row index would be last + 1, which must stay
			// below Count.
			if( m_LastUnitIndex + 2 > m_UnitDataList.Count )
			{
				return;
			}
			
			ChangeUnit( true );
			//index들 위조로 한칸씩 옮기면서 들어온 데이터 수만큼 첨부터 갱신
			SetUnitIndex( m_FirstUnitIndex+1 , m_LastUnitIndex+1 );
			SetLastUnit();
		}
		else if(  local_CenterPos.y < m_BorderRange.y - m_BorderRange.w/2  )
		{
			if( m_FirstUnitIndex <= 0 )
			{
				return;
			}
			
			ChangeUnit( false );
			//index들 위조로 한칸씩 옮기면서 들어온 데이터 수만큼 첨부터 갱신
			SetUnitIndex( m_FirstUnitIndex-1 , m_LastUnitIndex-1 );
			SetFirstUnit();
		}
	}
	
	
	/// <summary>
	/// 데이터리스트를 받고 한 윈도우상에 보여질 갯수를 return해주는 함수
	/// </summary>
	/// <param name="_ListCount">_ListCount</param>
	/// <returns>count</returns>
	private int SetUnitCount( int _ListCount )
	{
		int count = _ListCount;
		
		if( count <= m_CurrentViewUnitNumber )
		{
			return count;
		}
		else
		{
			return m_CurrentViewUnitNumber+2;
		}
	}
	
	
	/// <summary>
	/// Unit을 UI윈도우내의 Top 또는 Bottom에서 자리바꾸기 함수
	/// </summary>
	/// <param name="_TrueUpAndFalseDown">_TrueUpAndFalseDown</param>
	private void ChangeUnit( bool _TrueUpAndFalseDown )
	{
		if( _TrueUpAndFalseDown )
		{
			//만약 true면 0번째 값을 미리뺀후 5칸을 올리기
			//0이 4에 4는 3에 3은 2에 2는 1에 1은 0에 가야한다
			Vector3 local = m_UnitList[0].transform.localPosition;
			// Moves the top unit down by the whole window height, for example (5+2) × cellHeight,
			// then rotates it to the end of the list so list order matches screen order.
			local.y += -( ( m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight );
			m_UnitList[0].transform.localPosition = local;
			m_UnitList.Add( m_UnitList[ 0 ] );	
			m_UnitList.RemoveAt( 0 );
		}
        else
        {
            //만약 false면 5번째 값을 미리뺀후 한칸씩 내리기
            //1이 0에 2는 1에 3은 2에 4는 3에 0은 4에 가야한다
            Vector3 local = m_UnitList[ m_CurrentViewUnitNumber + 1 ].transform.localPosition;
			local.y += ( ( m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight );
			m_UnitList[ m_CurrentViewUnitNumber + 1 ].transform.localPosition = local;
            // The two reversals with a rotation between them move the last element to the front.
            m_UnitList.Reverse();
            m_UnitList.Add( m_UnitList[ 0 ] );
            m_UnitList.RemoveAt( 0 );
            m_UnitList.Reverse();
        }
	}

    //비교를 위해 테스트로 해본 시각화 함수
	private void OnDrawGizmos()
    {
        Vector3 boxPos = new Vector3( m_BorderRange.x , m_BorderRange.y, 0f);
        Vector3 boxSize = new Vector3( m_BorderRange.z, m_BorderRange.w, 0f);

        Gizmos.color = Color.red;
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawWireCube(boxPos, boxSize);
    }
}
