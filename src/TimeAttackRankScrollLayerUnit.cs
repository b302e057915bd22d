/*
 * Holds one pooled row of the time-attack rank list and builds its visible contents from a prefab
 * only when needed. Set records the data and the prefab, and DoActive clones the contents once and
 * fills them on the first activation. Clear destroys the contents and detaches the row so it can
 * be reused with new data.
 */
using UnityEngine;

public class TimeAttackRankScrollLayerUnit : MonoBehaviour
{
    protected TimeAttackRankingUserData m_RankData;
    protected TimeAttackRankScrollUnit m_ContentsUnit;
    protected GameObject m_ContentsUnitPrefab;
    protected bool m_IsInitUpdateUI;

    public bool isInitUpdateUI { get { return m_IsInitUpdateUI; } set { m_IsInitUpdateUI = value; } }

    void Awake()
    {
    }

    public void Clear()
    {
        DoDeactive();
        // Resetting the flag makes the next DoActive refill the UI with whatever data Set gives
        // next.
        m_IsInitUpdateUI = false;

        gameObject.transform.parent = null;
        m_RankData = null;
        if (m_ContentsUnit)
        {
            DestroyImmediate(m_ContentsUnit.gameObject);
            m_ContentsUnit = null;
        }
    }

    public void Set(
        TimeAttackRankingUserData data,
        GameObject contentsPrefab
    )
    {
        // Passing the same data again keeps the existing state and prefab.
        if (m_RankData == data)
        {
            return;
        }

        m_ContentsUnitPrefab = contentsPrefab;
        m_RankData = data;
    }

    /// <summary>
    /// Set must run first, because MakeContentsUnit needs the prefab and UpdateUIAll needs the
    /// data. Later calls only reactivate the object.
    /// </summary>
    public void DoActive()
    {
        NNUtil.SetActive(gameObject, true);
        MakeContentsUnit();

        if (!m_IsInitUpdateUI)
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
        m_ContentsUnit.Set(m_RankData);
        m_ContentsUnit.UpdateUIAll();
    }

    void MakeContentsUnit()
    {
        // The contents are built once per row and rebuilt only after Clear destroys them.
        if (m_ContentsUnit != null)
            return;

        GameObject cloneObj = Instantiate(m_ContentsUnitPrefab) as GameObject;

        cloneObj.name = "Contents";

        m_ContentsUnit = cloneObj.GetComponent<TimeAttackRankScrollUnit>();

        NNUtil.SetParent(m_ContentsUnit.gameObject, gameObject, true);
    }
}
