/*
 * Fills a scroll list with last week's rankings, taken either from the rank list held by CRSystem
 * or from a time-attack ranking packet. Both paths destroy the previous rows and create one row
 * per entry under this transform. They then shift the grid so the player's row comes into view and
 * ask the grid to reposition.
 */
using System.Collections.Generic;
using UnityEngine;

public class LastWeekRankScrollList : MonoBehaviour
{
    // 유닛
    public GameObject friendRankUnit_Obj = null;
    public UIGrid friendGrid;

    /// <summary>
    /// Rows created by CreateRankUnit are tracked here so that RemoveRankUnitList can destroy them
    /// on the next fill.
    /// </summary>
    private List<LastWeekRankScrollUnit> lastWeekRankUnitList = new List<LastWeekRankScrollUnit>();

    private bool gridBasePosSet = false;
    private Vector3 gridBasePos;

    public void CreateLastWeekRank()
    {
        RemoveRankUnitList();

        List<CRSystem.RankData> rankDataList = CRSystem.instance.GetPrevRankDataList();

        int myFriendRank = 0;

        CRSystem.RankData data = null;
        float gridCellheight = GetComponent<UIGrid>().cellHeight;

        for (int i = 0; i < rankDataList.Count; i++)
        {
            LastWeekRankScrollUnit lastScrollUnit = CreateRankUnit(i);

            data = rankDataList[i];

            if (data.isMe == true)
            {
                myFriendRank = i;
            }

            lastScrollUnit.Set(data, i, i + 1, false);
        }

        Vector3 recordPos = GetGridBasePosition();
        // myFriendRank is 0-based and stays 0 if no entry is the player. Example: the player at
        // index 4 with a cell height of 100 places the grid 300 above the base y minus 72.969;
        // when the player is absent, the shift is one cell down.
        recordPos.y -= 72.969f;
        friendGrid.transform.localPosition = new Vector3(recordPos.x, recordPos.y + ((myFriendRank - 1) * gridCellheight), recordPos.z);
        friendGrid.repositionNow = true;


    }

    // CRSystem.RankData data 에 해당 패킷에 대한 정보가 있음  data.score duration 이 있음

    public void CreateLastWeekTimeAttack(NetRecive.PrevTimeAttackRanking packet)
    {
        RemoveRankUnitList();

        List<TimeAttackRankingUserData> TimeAttackrankingList = new List<TimeAttackRankingUserData>();

        for (int i = 0; i < packet.dwx.Length; i++)
        {
            TimeAttackRankingUserData userData = new TimeAttackRankingUserData();

            // Entries whose Init returns false are dropped before sorting, so row indices count
            // only accepted entries.
            if (userData.Init(packet.GetID(i), packet.GetIcon(i), packet.GetDate(i), packet.GetNickname(i)))
            {
                TimeAttackrankingList.Add(userData);
            }
        }

        TimeAttackRankingDataBase.instance.SortRank(TimeAttackrankingList);


        int myFriendRank = 0;

        CRSystem.RankData data = null;
        float gridCellheight = GetComponent<UIGrid>().cellHeight;

        for (int i = 0; i < TimeAttackrankingList.Count; i++)
        {
            LastWeekRankScrollUnit lastScrollUnit = CreateRankUnit(i);

            data = TimeAttackrankingList[i].m_rankData;

            if (data.isMe == true)
            {
                myFriendRank = i;

                // data.rank here is whatever the sorted entry held before Set below overwrites it
                // with i + 1; a zero score stores 10 instead.
                if (data.score > 0)
                {
                    CRSystem.instance.myPrevTimeAttackRank = data.rank;
                }
                else
                {
                    CRSystem.instance.myPrevTimeAttackRank = 10;
                }
            }

            lastScrollUnit.Set(data, i, i + 1, true);
        }

        Vector3 recordPos = GetGridBasePosition();
        recordPos.y -= 72.969f;
        friendGrid.transform.localPosition = new Vector3(recordPos.x, recordPos.y + ((myFriendRank - 1) * gridCellheight), recordPos.z);
        friendGrid.repositionNow = true;

        TimeAttackrankingList.Clear();
        TimeAttackrankingList = null;
    }

    /// <summary>
    /// 유닛 생성
    /// </summary>
    /// <param name="rank"></param>
    private LastWeekRankScrollUnit CreateRankUnit(int rank)
    {
        GameObject obj = Instantiate(friendRankUnit_Obj) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, -25f);

        // D4 zero-pads the index, so row 7 is named "0007_LastWeekRankUnit" and name order matches
        // index order up to 9999 rows.
        string objName = string.Format("{0:D4}_LastWeekRankUnit", rank);
        obj.name = objName;

        LastWeekRankScrollUnit lastRankUnit = obj.GetComponent<LastWeekRankScrollUnit>();
        lastWeekRankUnitList.Add(lastRankUnit);

        return lastRankUnit;
    }


    private Vector3 GetGridBasePosition()
    {
        // The position is read once and cached, so later fills offset from that first position
        // rather than from wherever the grid was moved.
        if (!gridBasePosSet)
        {
            gridBasePos = GetComponent<UIGrid>().transform.localPosition;
            gridBasePosSet = true;
        }
        return gridBasePos;
    }

    private void RemoveRankUnitList()
    {
        foreach (LastWeekRankScrollUnit unit in lastWeekRankUnitList)
        {
            // DestroyImmediate removes the old rows at once, before the new rows are added in the
            // same call.
            DestroyImmediate(unit.gameObject);
        }
        lastWeekRankUnitList.Clear();
    }
}
