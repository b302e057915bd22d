using UnityEngine;

/// <summary>
/// 이벤트 공용 처리 오브젝트
/// </summary>
public class EventCondition : MonoBehaviour
{
	/// <summary>
	/// 조건 배열
	/// </summary>
	public int[] m_distanceConditionArray;

	/// <summary>
	/// 보상 갯수 배열
	/// </summary>
	public int[] m_prizeAmountArray;
	
	/// <summary>
	/// 보상 타입 조건 배열
	/// </summary>
    public EventThanksgivingDayDefines.eThanksgivingPrizeType[] m_prizeTypeArray;

    private static EventCondition ms_instance = null;
	private ThanksgivingDayEventCondition m_ThanksgivingdayEvent;

    public static EventCondition instance
    {
        get
        {
            if (ms_instance == null)
            {
                GameObject obj = Instantiate(Resources.Load("UI/Prefabs/ThanksgivingDayEventCondition")) as GameObject;
                // Kept across scene loads, so the prefab is loaded only once.
                DontDestroyOnLoad(obj);
                ms_instance = obj.GetComponent<EventCondition>();
				// The Thanksgiving component must be on the same prefab, or this stays null.
				ms_instance.m_ThanksgivingdayEvent = obj.GetComponent<ThanksgivingDayEventCondition>();
            }

            return ms_instance;
        }
    }

    public ThanksgivingDayEventCondition thanksgivingDayEvent
    {
        get { return m_ThanksgivingdayEvent; }
    }

}
