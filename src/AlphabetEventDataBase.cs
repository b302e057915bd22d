using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

/// <summary>
/// Singleton holding the letter event state received from the server; Build fills it from a
/// LetterInfo packet.
/// </summary>
public class AlphabetEventDataBase
{
    public class AlphabetEventData
    {
        public int step;           // 호출 될 때 받는 순서
        public int presentQty;     // 상품 수량
        public string presentCd;   // 상품 타입
        public bool isReward;
    }

    public int m_EventSeq;
    public int m_CompleteValue;
    public string m_LetterList;
    public bool m_IsEventUse;
    public string m_startDatetime;
    public string m_endDatetime;

    public int[] m_letterIndex = new int[17];

    public List<AlphabetEventData> m_LetterInfoList = new List<AlphabetEventData>();

    static private AlphabetEventDataBase ms_Instance = null;
    static public AlphabetEventDataBase instance
    {
        get
        {
            if (ms_Instance == null)
                ms_Instance = new AlphabetEventDataBase();

            return ms_Instance;
        }
    }

    /// <summary>
    /// Build clears m_LetterInfoList and refills it, so calling it again replaces the earlier
    /// rewards.
    /// </summary>
    public void Build(NetRecive.LetterInfo packet)
    {
        // Slot state is reset before any packet values are copied into it.
        CRSystem.slot.OnInit();

        m_EventSeq = packet.eventSeq;
        m_CompleteValue = packet.CompleteValue;
        m_LetterList = packet.letterList;
        m_IsEventUse = packet.IsEventUse;
        m_startDatetime = packet.startDateTime;
        m_endDatetime = packet.endDateTime;

        // The slot's event flag is written only when the event is off; the completed count always.
        if (m_IsEventUse == false)
        {
            //내부에서 저장되던 m_IsEventUse 값을 CRSystem으로 이관
            CRSystem.slot.m_IsEventUse = m_IsEventUse;
        }
        CRSystem.slot.m_compltedCount = m_CompleteValue;

        m_LetterInfoList.Clear();
        for (int i = 0; i < packet.letterRewardList.Length; i++)
        {
            AlphabetEventData data = new AlphabetEventData();
            data.step = packet.letterRewardList[i].step;
            data.presentQty = packet.letterRewardList[i].presentQty;
            data.presentCd = packet.letterRewardList[i].presentCd;
            data.isReward = packet.letterRewardList[i].isReward;

            m_LetterInfoList.Add(data);
        }

        //알파벳 인덱스 갱신
        //알파벳 인덱스는 이벤트가 진행중이 다라도 갱신되어야 한다!
        if (m_LetterList.Length > 0)
        {
            // Splitting keeps empty entries, so "3,,5" gives three parts and the blank middle one
            // is skipped below.
            string[] letters = m_LetterList.Split(",".ToCharArray(), 9999);

            //발행량이 낮은 차량 핪득 횟수
            string specialCarCntString = Localization.instance.Get("SpecialCarRewardCount");
            int tempSpecialCarCnt;
            // The special car count comes from a localization string and is applied only when it
            // parses as an integer.
            if (specialCarCntString.Length > 0 && Int32.TryParse(specialCarCntString, out tempSpecialCarCnt))
            {
                Debug.Log("SpecialCarcompletCount" + Convert.ToInt32(specialCarCntString));
                CRSystem.slot.m_SpecialCarCompleteCount = Convert.ToInt32(specialCarCntString);
            }


            // More than 17 comma-separated entries would run past m_letterIndex.
            for (int i = 0; i < letters.Length; i++)
            {
                if (letters[i].Length > 0)
                {
                    // A non-numeric entry throws a FormatException here.
                    int letterIndex = Convert.ToInt32(letters[i]);

                    if (m_letterIndex[i] >= 0)
                    {
                        m_letterIndex[i] = letterIndex;
                        // The whole array is pushed to the slot after each changed entry.
                        CRSystem.slot.SetLetterIndex(m_letterIndex);
                    }
                }
            }
        }
    }
}
