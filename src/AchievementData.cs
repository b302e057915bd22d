using System;
/// <summary>
/// One achievement record: server fields, packet state and progress shown in the HTML view.
/// </summary>
public class AchievementData
{
    #region Server Value
    //외부값
    public int id;
    public string missionType; //업적종류
    public int cdnNo; //연결되는 업적 no //단계에 따라 연결되어 있는 업적을 다음 단계라고봐도됨. 상위단계미션 클리어 후 다음단계 오픈표시용
    public int missionNo; //하위업적no
    public int missionLV; //업적 단계
    public string reward_type;
    public int reward_itemNo;
    public int reward_qty;
    #endregion

    #region Packet Server
    //내부값
    public bool isReward;
    public string retryGoodsType; //재도전시,줄 아이템 종류
    public int retryGoodQty; //^ 줄 갯수
    public string startDatetime; //업적시작날짜
    public string endDatetime; //업적끝나는 날짜
    #endregion

    #region local html
     //html에 표시할 갯수
     private int m_target_val;//업적진행 조건
    public int target_val
    {
        set
        {
            m_target_val = value;
        }
        get
        {
            return m_target_val;
        }
    }
     private int m_cur_val;//업적진행 달성치
    public int cur_val
    {
        set
        {
            // Progress is capped at the target, so target_val should be set before cur_val; set it
            // the other way round and 80 with a target of 0 is stored as 0.
            if (value > m_target_val)
                m_cur_val = m_target_val;
            else
                m_cur_val = value;
        }
        get
        {
            return m_cur_val;
        }
    }

    /// <summary>
    /// With a target of 0, any progress of 0 or more counts as complete.
    /// </summary>
    public bool IsCompleteMission { get { if (m_cur_val >= m_target_val) return true; else return false; } }
    /// <summary>
    /// Counted as received only when the mission is complete and the server has marked the reward.
    /// </summary>
    public bool IsGetedReward { get { if (m_cur_val >= m_target_val && isReward) return true; else return false; } }
    public bool isFail
    {
        get
        {
            // Compares current UTC against endDatetime converted by GOStatic; the achievement
            // fails only strictly after that moment.
            DateTime nowTime = DateTime.UtcNow;
            var overTime = GOStatic.ConvertUtcToDateTime(endDatetime);
            var temp = DateTime.Compare(nowTime, overTime);

            if(temp > 0)
            {
                return true;
            }
            return false;
        }
    }
    #endregion
}
