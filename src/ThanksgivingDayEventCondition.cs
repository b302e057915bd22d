/*
 * Unity component that holds the event's goal table as three parallel five-entry arrays. Index i
 * gives a distance goal, a prize amount and a prize type. The initializers are only defaults,
 * since public serialized fields take the values saved in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ThanksgivingDayEventCondition : MonoBehaviour 
{
    /// <summary>
    /// Read by index together with the other two arrays, so all three must keep the same length;
    /// for example index 3 pairs 400 with 30 of Trophy type, and index 0 pairs 100 with 10000 Gold.
    /// </summary>
    public int[]                                   m_DistanceCondition   = new int[5]{ 100, 200, 300, 400, 500 };
    public int[]                                   m_PrizePrice          = new int[5]{ 10000, 20000, 30000, 30, 50 };
    public EventThanksgivingDayDefines.eThanksgivingPrizeType[] m_PrizeType = new EventThanksgivingDayDefines.eThanksgivingPrizeType[5] 
                                                                                                          { EventThanksgivingDayDefines.eThanksgivingPrizeType.Gold, 
                                                                                                            EventThanksgivingDayDefines.eThanksgivingPrizeType.Gold,
                                                                                                            EventThanksgivingDayDefines.eThanksgivingPrizeType.Gold,
                                                                                                            EventThanksgivingDayDefines.eThanksgivingPrizeType.Trophy,
                                                                                                            EventThanksgivingDayDefines.eThanksgivingPrizeType.Trophy };

    /// <summary>
    /// These getters return the array references themselves, so a caller that changes an element
    /// changes the component's data.
    /// </summary>
    public int[] distanceCondition { get { return m_DistanceCondition; } }
    public int[] prizePrice { get { return m_PrizePrice; } }
    public EventThanksgivingDayDefines.eThanksgivingPrizeType[] PrizeType { get { return m_PrizeType; } }
}
