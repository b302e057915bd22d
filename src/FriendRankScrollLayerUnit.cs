/*
 * Wraps one rank entry in a row that builds its content child lazily. Set stores the data and
 * prefab. DoActive activates the row, instantiates the content once and refreshes it on first
 * activation only. Clear detaches the row and destroys the content, so the next cycle starts
 * fresh.
 */
using UnityEngine;

public class FriendRankScrollLayerUnit : MonoBehaviour {

	protected CRSystem.RankData				m_RankData = null;
	protected FriendRankScrollUnit			m_ContentsUnit = null;
	protected GameObject					m_ContentsUnitPrefab = null;
	protected bool							m_IsInitUpdateUI = false;
	
	
	// 이니셜라이즈가 되었는지 체크
	public bool	isInitUpdateUI	{ get{ return m_IsInitUpdateUI; }	set{ m_IsInitUpdateUI = value; } }
	

	void Awake()
	{
	}
	
	// 데이터 삭제
	public void Clear()
	{
		DoDeactive();
		
		m_IsInitUpdateUI = false;
		
		// 부모를 끊는다
		gameObject.transform.parent = null;
		m_RankData = null;
		
		if( m_ContentsUnit )
		{
			DestroyImmediate( m_ContentsUnit.gameObject );
			m_ContentsUnit = null;
		}
	}
	
	public void Set( CRSystem.RankData data,
					 GameObject contentsPrefab
                    )
	{
		// This is a reference comparison: passing the same data object again leaves the stored
		// prefab and data unchanged.
		if( (object)m_RankData == (object)data )
			return;
		
		m_ContentsUnitPrefab = contentsPrefab;
		m_RankData = data;

	}
	
	public void DoActive()
	{
		// 활성화
		NNUtil.SetActive(gameObject, true);
		
		// 컨텐츠 만듬.
		MakeContentsUnit();
		
		if( m_IsInitUpdateUI == false )
		{
			UpdateUIAll();
			m_IsInitUpdateUI = true;
		}
	}
	
	public void DoDeactive()
	{
		// 비활성화
		NNUtil.SetActive(gameObject, false);
	}
	
	public void UpdateUIAll()
	{
		m_ContentsUnit.UpdateUIAll();
	}
	
	void MakeContentsUnit()
	{
		// Set must come before the first DoActive, since the prefab stored there is what gets
		// instantiated.
		if( m_ContentsUnit != null )
			return;
		
		GameObject obj = Instantiate(m_ContentsUnitPrefab) as GameObject;
		obj.name = "Contents";
		
		m_ContentsUnit = obj.GetComponent<FriendRankScrollUnit>();
		
		NNUtil.SetParent(m_ContentsUnit.gameObject, gameObject, true);
	}
	
}
