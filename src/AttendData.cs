/*
 * Holds the attendance reward table as a lazily created singleton; Build copies one AttendData per
 * entry of a received attend-list packet, reading each field through the packet's indexed getters.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using NetData;

public class AttendDataBase {

    public class AttendData
    {
        public int value;
        public int RewardType;
        public int RewardCnt;
    }

    private static AttendDataBase ms_Instance = null;

    public static AttendDataBase instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new AttendDataBase();
            }
            return ms_Instance;
        }
    }
    public int m_AttendDay;
    public int m_AttendResultCode;
    public List<AttendData> m_AttendDataList = new List<AttendData>();
      
    /// <summary>
    /// Appends to m_AttendDataList without clearing it, so each call adds the packet's entries
    /// after any already stored; the entry count comes from attendList.Length.
    /// </summary>
    public void Build(NetRecive.AttendListInfo packet)
    {

        for (int i = 0, len = packet.attendList.Length; i < len; i++)
        {
            AttendData attendDataObj = new AttendData();
            attendDataObj.value = packet.GetValue(i);
            attendDataObj.RewardType = packet.GetRewardType(i);
            attendDataObj.RewardCnt = packet.GetRewardCnt(i);

            m_AttendDataList.Add(attendDataObj);
        } 
    }
}
