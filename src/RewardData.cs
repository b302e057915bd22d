/*
 * Plain holder for one reward: its type string, item number and quantity.
 */
using UnityEngine;

public class RewardData
{
    public string reward_type;
    public int reward_itemNo;
    public int reward_qty;
}
