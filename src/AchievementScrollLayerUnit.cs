/*
 * Keeps one achievement entry's data and builds its scroll contents from a prefab when first
 * needed. Set stores the data, prefab and list UI. DoActive then shows the object, instantiates
 * the contents once and runs the one-time UI refresh. Clear hides and detaches the object and
 * destroys the contents, so the next Set and DoActive start over.
 */
using UnityEngine;

public class AchievementScrollLayerUnit : MonoBehaviour {

    protected AchievementData m_AchievementData;

    protected AchievementScrollUnit 	m_ContentsUnit;
    protected GameObject				m_ContentsUnitPrefab;
    
	protected AchievementListUI			m_listUI;
	protected bool						m_IsInitUpdateUI;
	public bool isInitUpdateUI 			{ get { return m_IsInitUpdateUI; } set { m_IsInitUpdateUI = value; } }

    void Awake()
    {
    }
    
    public void Clear()
    {
		DoDeactive();
		m_IsInitUpdateUI = false;
		
        gameObject.transform.parent = null;

        m_AchievementData = null;

        if (m_ContentsUnit)
        {
			GameObject.DestroyImmediate(m_ContentsUnit.gameObject);
            m_ContentsUnit = null;
        }
        
    }

	public void Set(AchievementData data, GameObject contentsPrefab, AchievementListUI listUI)
    {
		// Passing the same data again also keeps the prefab and list UI already stored.
		if( this.m_AchievementData == data ) return;
        
		this.m_ContentsUnitPrefab = contentsPrefab;
		this.m_AchievementData = data;
		this.m_listUI = listUI;
    }

    public void DoActive()
    {
		NNUtil.SetActive(gameObject, true);
		
        MakeContentsUnit();

		// Only Clear resets this flag, so repeated DoActive calls refresh once.
		if( m_IsInitUpdateUI == false )
		{
			UpdateUIAll();
			m_IsInitUpdateUI = true;
		}
    }

    public void DoDeactive()
    {
        NNUtil.SetActive(gameObject, false);
    }
    
    public void UpdateUIAll()
    {
    }

    void MakeContentsUnit()
    {
        if(m_ContentsUnit != null) return;

        // Needs the prefab from Set, so Set must run before the first DoActive.
        GameObject obj = GameObject.Instantiate(m_ContentsUnitPrefab) as GameObject;
        obj.name = "Contents";
        m_ContentsUnit = obj.GetComponent<AchievementScrollUnit>();

		m_ContentsUnit.achievementlistUI = m_listUI;
        NNUtil.SetParent( m_ContentsUnit.gameObject, this.gameObject, true );
    }
	
}
