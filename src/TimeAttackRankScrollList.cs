/*
 * Builds and manages the scrolling time-attack rank list. CreateRank returns old rows to a pool,
 * then makes one row per user from TimeAttackRankingDataBase and repositions the UIGrid after each
 * row. Once the list is built, Update turns on clipping. Each frame, rows far outside the parent
 * UIPanel's clip area are deactivated and the rest are activated, which builds their contents on
 * first use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TimeAttackRankScrollList : MonoBehaviour
{
    public GameObject timeAttackRankScrollUnit;
    public GameObject timeAttackRankScrollContentsUnit;

    private List<TimeAttackRankScrollLayerUnit> rankUnitList = new List<TimeAttackRankScrollLayerUnit>();
    protected Queue<TimeAttackRankScrollLayerUnit> m_ScrollUnitPool = new Queue<TimeAttackRankScrollLayerUnit>();

    /// <summary>
    /// Stays off while rows are being built, so Update does not activate rows whose positions are
    /// still changing.
    /// </summary>
    private bool m_IsUpdateClipping = false;
    public IEnumerator CreateRank()
    {
        m_IsUpdateClipping = false;

        Loading.Create("CreateRank");

        while(true)
        {
            RemoveRankUnitList();

            List<TimeAttackRankingUserData> userList = TimeAttackRankingDataBase.instance.GetUserList();

            int yieldStep = 0;
            foreach (TimeAttackRankingUserData iter in userList)
            {
                _MakeUnitAndSet(iter);

                // Yields a frame every 20 rows, so 45 users are spread over three frames.
                if (++yieldStep >= 20)
                {
                    yieldStep = 0;
                    yield return null;
                }
            }

            break;
        }

        Loading.ReleaseObject();

        m_IsUpdateClipping = true;
    }

    private TimeAttackRankScrollLayerUnit _MakeUnitAndSet(TimeAttackRankingUserData userData)
    {
        TimeAttackRankScrollLayerUnit rankUnit = MakeRankUnit();
        rankUnitList.Add(rankUnit);
        NNUtil.SetActive(rankUnit.gameObject, true);
        rankUnit.Set(userData, timeAttackRankScrollContentsUnit);
        GetComponent<UIGrid>().Reposition();

        return rankUnit;
    }

    /// <summary>
    /// Cleared rows are pooled rather than destroyed, and Clear also unparents them.
    /// </summary>
    public void RemoveRankUnitList()
    {
        foreach (TimeAttackRankScrollLayerUnit iter in rankUnitList)
        {
            iter.Clear();
            m_ScrollUnitPool.Enqueue(iter);
        }

        rankUnitList.Clear();
    }

    private TimeAttackRankScrollLayerUnit MakeRankUnit()
    {
        TimeAttackRankScrollLayerUnit unit = null;
        if (m_ScrollUnitPool.Count != 0)
        {
            unit = m_ScrollUnitPool.Dequeue();
        }

        // Unity's equality also treats a destroyed pooled object as null, so a new clone is made
        // in that case.
        if (unit == null)
        {
            GameObject cloneObj = Instantiate(timeAttackRankScrollUnit) as GameObject;

            cloneObj.name = "FriendRankScrollLayerUnit";

            unit = cloneObj.GetComponent<TimeAttackRankScrollLayerUnit>();
            NNUtil.SetActive(unit.gameObject, false);
        }

        // Pooled rows need reparenting too, because Clear detached them.
        NNUtil.SetParent(unit.gameObject, gameObject, true);
        return unit;
    }

    void Update()
    {
        if (m_IsUpdateClipping == true)
        {
            // The list's parent must carry a UIPanel. In its clip range, y is the centre and w is
            // the height.
            Vector4 clipRange = gameObject.transform.parent.GetComponent<UIPanel>().clipRange;

            Clipping(clipRange, rankUnitList);
        }
    }

    void Clipping(Vector4 _clipRange, List<TimeAttackRankScrollLayerUnit> _unitList)
    {
        foreach (TimeAttackRankScrollLayerUnit iter in _unitList)
        {
            // Rows more than 1.5 heights from the centre are hidden. With y of 0 and w of 400,
            // that means rows beyond ±600.
            if (_clipRange.y + _clipRange.w * 1.5f < iter.transform.localPosition.y
                || _clipRange.y - _clipRange.w * 1.5f > iter.transform.localPosition.y)
            {
                iter.DoDeactive();
            }
            else
            {
                if (_clipRange.y + _clipRange.w * 1.5f > iter.transform.localPosition.y
                    || _clipRange.y - _clipRange.w * 1.5f < iter.transform.localPosition.y)
                {
                    iter.DoActive();
                }
            }
        }
    }

    /// <summary>
    /// Disables a SpringPanel on the parent if one exists, which stops its movement.
    /// </summary>
    protected void StopStringPannel()
    {
        SpringPanel springPanel = gameObject.transform.parent.GetComponent<SpringPanel>();
        if (springPanel == null)
            return;

        springPanel.enabled = false;
    }
}
