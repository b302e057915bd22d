/*
 * Shows last week's ranking result and rewards. Create spawns the prefab and starts
 * PrepareProcess, which requests last week's rank list and, only if that succeeds, requests the
 * reward amounts. When the reward response arrives, the code finds the player's place in the
 * previous list and fills the labels. It then hides all four reward panels and shows one rank
 * panel and one overtaken panel, depending on whether each amount is above zero. Each request
 * shows a loading indicator while it waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LastWeekRankBG : PopupBase
{
    /// <summary>
    /// myRank is 1-based and stays 0 if the player is not in the list. OvertakenFriendCount starts
    /// as the number of entries ranked below the player.
    /// </summary>
    private int myRank = 0;
    private int OvertakenFriendCount = 0;

    public UILabel Title_Label;
    public UILabel Bottom_label;

    public GameObject[] RewardObject = new GameObject[(int)RewardExist.RewardExist_MAX];

    public enum RewardExist
    {
        exist_overtaken = 0,
        exist_rank,

        nonexist_overtaken,
        nonexist_rank,
        RewardExist_MAX
    }

    public UILabel[] Announce_label = new UILabel[2];
    public UILabel[] Reward_label = new UILabel[2];
    public UILabel[] nonReward_label = new UILabel[2];

    enum eRewardItem
    {
        Tire = 0,
        Trophy,
        Gold,
        p_Fuel,
        Booster,
        Sensor,
        Hotbull,
        Emergency,
        Turbo,
        Crown,
        MAXCOUNT,
    }

    /// <summary>
    /// The list reference is taken once, when the component is constructed; CalculateRank and
    /// LabelSet read through it.
    /// </summary>
    List<CRSystem.RankData> PrevrankDataList = CRSystem.instance.GetPrevRankDataList();

    static LastWeekRankBG ms_Instance = null;
    
    void CalculateRank()
    {
        // 전주랭크
        for (int i = 0; i < PrevrankDataList.Count; i++)
        {
            // The scan stops at the first entry marked isMe. Example: with 8 entries and the
            // player at index 2, myRank becomes 3 and OvertakenFriendCount becomes 5.
            if (PrevrankDataList[i].isMe == true)
            {
                myRank = i + 1;
      
                OvertakenFriendCount = PrevrankDataList.Count - (i + 1);
                break;
            }
        }
    }

    void LabelSet()
    {
        Title_Label.text = string.Format(Localization.instance.Get("Title_WeeklyRankingRewards"));

        // The decrement below changes the field itself, so SetWinFriendsReward, which runs later,
        // also sees the reduced count. Example: 5 becomes 4 and shows "4"; a player in last place
        // has 0, which becomes -1 and shows "-".
        string overtakenrankCount = string.Empty;

        // 전주 추월인원에서 1을 빼준다
        OvertakenFriendCount = OvertakenFriendCount - 1;

        // 전주 추월인원 0일경우 -1 떠서 '-'처리 
        if (OvertakenFriendCount < 0) 
        {
            overtakenrankCount = "-";
        }
        else
        {
            overtakenrankCount = OvertakenFriendCount.ToString();
        }




        // Both announce lines take the list size as their first argument; the counts are wrapped
        // in NGUI colour tags.
        Announce_label[0].text = string.Format(Localization.instance.Get("OvertakenFriend"), PrevrankDataList.Count, "[ffff00]" + overtakenrankCount + "[-]");

        Announce_label[1].text = string.Format(Localization.instance.Get("CurrentRank"), PrevrankDataList.Count, "[70E2FD]" + myRank + "[-]");

        Bottom_label.text = string.Format(Localization.instance.Get("CompensationispaidInbox"));

        nonReward_label[0].text = string.Format(Localization.instance.Get("NoCompensation"));

        nonReward_label[1].text = string.Format(Localization.instance.Get("NoAdditionalCompensation"));
    }

    // 보유 2개 추월보상 있음 EX) 추월 OK , 순위 OK
    // 보유 0개 추월보상 없음 EX) 추월 NO , 순위 NO
    // 보유 1개 추월보상또는 순위보상 있음 EX) 추월 OK , 순위 NO /  추월 NO , 순위 OK
    void RewardObjSet()
    {
        // Hiding all four panels here lets the reward response turn on exactly one of each
        // exist/nonexist pair.
        for (int i = 0; i < RewardObject.Length; i++)
        {
            RewardObject[i].SetActive(false);
        }
    }

    public UISprite[] RewardSpriteGroup;
    public UISprite m_RankItemSprite;
    public UISprite m_TookOverItemSprite;

    /// <summary>
    /// Any previous instance is released first. PrepareProcess is started by name on the prefab's
    /// component, so it runs only while that object lives.
    /// </summary>
    public static LastWeekRankBG Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        ms_Instance = new LastWeekRankBG();

        GameObject gameObject = ms_Instance.SetPopupWithPosition("UI/Prefabs/LastWeekRankBG", new Vector3(0f, 0f, -40f));

        ms_Instance = gameObject.GetComponent<LastWeekRankBG>();
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.StartCoroutine("PrepareProcess");

        return ms_Instance;
    }

    System.Collections.IEnumerator PrepareProcess()
    {
        ResponseResult stepResult = new ResponseResult();
        yield return StartCoroutine(ReqeustPrevWeekRank(stepResult));
        // A failed rank request has already destroyed the popup in ReqeustPrevWeekRank, so the
        // reward request is skipped.
        if( stepResult.isSuccess == false )
        {
            yield break;
        }

        yield return StartCoroutine(ReciveLastWeekReward());
    }

    void _CreateTestLastWeekData()
    {
        CRSystem.instance.CreateTestLastWeekData();
    }

    // 지난주 랭크  정보 요청 ,
    System.Collections.IEnumerator ReqeustPrevWeekRank(ResponseResult stepResult)
    {
        Loading.Create("ReqeustPrevWeekRank");

        NetQuery.PrevRankList query = new NetQuery.PrevRankList();
        query.SetAsRequest();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        if (netResult.isSuccess == true)
        {
            NetRecive.PrevRankList packet = netResult.GetReciveData <NetRecive.PrevRankList>(); 
            CRSystem.instance.CreatePrevWeekRankDatas( packet );

            Loading.ReleaseObject();

            stepResult.InitSuccess();
        }
        else
        {
            // On failure the loading indicator is released and the popup destroyed, before any
            // label is set.
            stepResult.InitFail();
            Loading.ReleaseObject();

            ReleaseObject();
        }
    }


    /// <summary>
    /// rewadrType picks the label suffix and the icon from RewardSpriteGroup: "001" uses slot 0,
    /// "002" slot 1 and "003" slot 2. Index 0 writes the rank icon and any other index writes the
    /// overtaken icon; "004" and unknown codes leave both unchanged.
    /// </summary>
    void SetItemSprite(string rewadrType, string tempRankReward, int index)
    {
        //001 : 타이어 획득    002 : 트로피 획득    003 : 골드 획득    004 : 원샷
        switch (rewadrType)
        {
            case "001":
                {
                    Reward_label[index].text = tempRankReward + string.Format(Localization.instance.Get("RecvType_001"));
                    if(index == 0)  // 0은 순위
                    {
                        m_RankItemSprite.spriteName = RewardSpriteGroup[0].spriteName;
                    }
                    else // 1은 추월
                    {
                        m_TookOverItemSprite.spriteName = RewardSpriteGroup[0].spriteName;
                    }
                    
                }
                break;
            case "002":
                {
                    Reward_label[index].text = tempRankReward + string.Format(Localization.instance.Get("RecvType_002"));
                    if (index == 0)  // 0은 순위
                    {
                       m_RankItemSprite.spriteName = RewardSpriteGroup[1].spriteName;
                    }
                    else // 1은 추월
                    {
                       m_TookOverItemSprite.spriteName = RewardSpriteGroup[1].spriteName;
                    }
                }
                break;
            case "003":
                {
                    Reward_label[index].text = tempRankReward + string.Format(Localization.instance.Get("RecvType_003"));
                    if (index == 0)  // 0은 순위
                    {
                        m_RankItemSprite.spriteName = RewardSpriteGroup[2].spriteName;
                    }
                    else // 1은 추월
                    {
                        m_TookOverItemSprite.spriteName = RewardSpriteGroup[2].spriteName;
                    }
                }
                break;
            case "004":     //  원샷은 주간보상에서 주지 않기로 해서 제외
                    break;
        
        }
    }

    void SetRankReward(string tempRankReward)
    {
        // 순위에 맞는 보상정보 가저온다
        int index = myRank;

        // The reward list is indexed directly by the 1-based myRank, so rank 3 reads entry 3. The
        // icon is then scaled by 1.2 on each axis, which compounds if this runs again on the same
        // object.
        if (WeeklyRankDataBase.instance.m_PrevRankRewardInfoList[index] != null)
        {
            string rewardType = WeeklyRankDataBase.instance.m_PrevRankRewardInfoList[index].rewardType;
            SetItemSprite(rewardType, tempRankReward, 0);

            Vector3 scale = m_RankItemSprite.transform.localScale;
            m_RankItemSprite.transform.localScale = new Vector3(scale.x * 1.2f, scale.y * 1.2f, scale.z * 1.2f);
        }
    }

    void SetWinFriendsReward(string tempFriendReward)
    {
        // The last entry's index also serves as the cap for the step lookup below.
        int index = WeeklyRankDataBase.instance.m_PrevWeeklyRankDataList.Count - 1;

        if (WeeklyRankDataBase.instance.m_PrevWeeklyRankDataList[index] != null)
        {
            // OvertakenFriendCount / 5 is integer division, so Math.Round gets a whole number. A
            // count of 12 gives step 2, 4 gives 0, and -1 (the last-place case) also gives 0; any
            // step above the last index is clamped to it.
            double tempNsaugi = System.Math.Round((double)(OvertakenFriendCount / 5));

            if (tempNsaugi > index)
            {
                tempNsaugi = index;
            }

            if (WeeklyRankDataBase.instance.m_PrevWeeklyRankDataList[(int)tempNsaugi] != null)
            {
                string rewardType = WeeklyRankDataBase.instance.m_PrevWeeklyRankDataList[(int)tempNsaugi].rewardType;
                SetItemSprite(rewardType, tempFriendReward, 1);
                Vector3 scale = m_TookOverItemSprite.transform.localScale;
                m_TookOverItemSprite.transform.localScale = new Vector3(scale.x * 1.2f, scale.y * 1.2f, scale.z * 1.2f);
            }
        }
    }

    // 지난주 보상 정보 가저오기
    System.Collections.IEnumerator ReciveLastWeekReward()
    {
        Loading.Create("ReciveLastWeekReward");

        NetQuery.PrevRankReward query = new NetQuery.PrevRankReward();
        query.SetAsRequest();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        if (netResult.isSuccess == true)
        {
            // These run in this order only after the reward request succeeds. CalculateRank sets
            // myRank and the count, LabelSet then decrements the count, and SetWinFriendsReward
            // reads it afterwards.
            CalculateRank();
            LabelSet();
            RewardObjSet();
           
            NetRecive.PrevRankReward packet = netResult.GetReciveData<NetRecive.PrevRankReward>();

            // 지난주 최종보상 정보 Set ( dwuPrevRankReward + dwfPrevRankReward) 이보상을 가저오기 위해서 설정한다
            WeeklyRankDataBase.instance.SetPrevRank( packet );


            // 순위 보상이 있으면 순위 보상을 준다
            if (packet.dwu > 0)
            {
                // dwu is the rank reward amount; zero or less shows the no-reward rank panel
                // instead.
                RewardObject[(int)RewardExist.exist_rank].SetActive(true);

                // A comma is placed every three digits from the right, e.g. 12345 becomes "12,345".
                string tempRankReward = packet.dwu.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);

                SetRankReward(tempRankReward); 
            }
            else
            {
                RewardObject[(int)RewardExist.nonexist_rank].SetActive(true);
            }

            // 추월보상이 있으면 친구보상을 준다
            // 추월 보상은 30명이면 보상을 4개를 나눠서 진행한다 (30명이면 2단계(0 명 1~5명  2 ~ 10명   3 10명 ~ 15명   4  15 ~ 30명))
            // 보상이 4단계에 없으면 맨 마지막 보상을 준다 
            if (packet.dwf > 0)
            {
                // dwf is handled like dwu, with the overtaken panel pair and the stepped reward
                // lookup.
                RewardObject[(int)RewardExist.exist_overtaken].SetActive(true);
                    string tempFriendReward = packet.dwf.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);

                    SetWinFriendsReward(tempFriendReward);
            }
            else 
            {
                RewardObject[(int)RewardExist.nonexist_overtaken].SetActive(true);
            }


        }

        // Reached on both success and failure, so the loading indicator is always released; on
        // failure the panels keep their prefab state.
        Loading.ReleaseObject();
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    public void OnExit()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
