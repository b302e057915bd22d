/*
 * Fills a grid with one instantiated row per reward for the multi-reward popup. Init replaces any
 * earlier rows: it destroys the tracked units, copies the data, creates and initialises one row
 * per entry, then repositions the grid and resets the draggable panel found under the parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementRewardListUI : MonoBehaviour
{
    public GameObject achievementRewardScrollUnit;
    public AchievementRewardsPopup rewardPopup;

    public List<RewardData> rewarddatalist = new List<RewardData>();

    List<AchievementRewardScrollUnit> rewardunitlist = new List<AchievementRewardScrollUnit>();

    // Use this for initialization
    public void Init(RewardData[] rewarddata)
    {
        InitRewardScrollUnit(rewarddata);
    }

    void InitRewardScrollUnit(RewardData[] dataarr)
    {
        rewarddatalist.Clear();
        // DestroyImmediate removes the old rows at once, so the grid repositions only the new ones
        // within the same frame.
        RemoveRewardScrollList();

        for (int i = 0; i < dataarr.Length; ++i)
        {
            rewarddatalist.Add(dataarr[i]);
        }

        for (int i = 0; i < rewarddatalist.Count; ++i)
        {
            RewardData data = new RewardData();
            AchievementRewardScrollUnit scrollunit = CreateRewardScrollUnit(i);

            gameObject.GetComponent<UIGrid>().Reposition();
            data = rewarddatalist[i];

            scrollunit.Init(i, data, gameObject);
        }

        // 그리드 위치를 다시 잡아준다.
        gameObject.GetComponent<UIGrid>().Reposition();

        transform.parent.GetComponentInChildren<UIDraggablePanel>().ResetPosition();
    }

    public void RemoveRewardScrollList()
    {
        foreach (AchievementRewardScrollUnit rewardUnit in rewardunitlist)
        {
            DestroyImmediate(rewardUnit.gameObject);
        }
        rewardunitlist.Clear();
    }

    AchievementRewardScrollUnit CreateRewardScrollUnit(int count)
    {
        GameObject tempGo = (GameObject)Instantiate(achievementRewardScrollUnit);
        // Rows are named by zero-padded index, so 7 gives "0007_Reward"; each row sits at z -10
        // with unit scale and is tracked for later removal.
        string strName = string.Format("{0:D4}_Reward", count);
        tempGo.name = strName;
        tempGo.transform.parent = transform;
        tempGo.transform.localScale = new Vector3(1, 1, 1);
        tempGo.transform.localPosition = new Vector3(0, 0, -10.0f);

        AchievementRewardScrollUnit scrollunit = tempGo.GetComponent<AchievementRewardScrollUnit>();
        scrollunit.rewardlistUI = this;

        rewardunitlist.Add(scrollunit);

        return scrollunit;
    }
}
