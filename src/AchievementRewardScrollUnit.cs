/*
 * Displays one reward row: Init stores the index and the RewardData, then picks the icon sprite
 * and the localized quantity label from the reward type code.
 */
using UnityEngine;
using System.Text;

public class AchievementRewardScrollUnit : MonoBehaviour
{
    /// <summary>
    /// Back-reference set by AchievementRewardListUI when the row is created.
    /// </summary>
    public AchievementRewardListUI rewardlistUI;

    public UISprite rewardIcon_Sprite;
    // reward max, required max 같이 사용하는 유니티를 위해서 만든 것들...
    public UILabel rewardQrt_label;

    /// <summary>
    /// Row index given by Init, exposed as unitID.
    /// </summary>
    int _index;
    public int unitID
    {
        get { return _index; }
        set { _index = value; }
    }

    RewardData m_RewardData;

    public void Init(int idx, RewardData data, GameObject parent)
    {
        unitID = idx;
        m_RewardData = data;

        StringBuilder strBuilder = new StringBuilder();

        // Codes "001", "002" and "003" use fixed icons with the Tire, Trophy and Gold labels; any
        // other code leaves the icon and label as they are in the prefab.
        switch (m_RewardData.reward_type)
        {
            case "001":
                rewardIcon_Sprite.spriteName = "img_reward_icon_item02";
                // Each label key is a format string whose {0} receives reward_qty.
                rewardQrt_label.text = string.Format(Localization.instance.Get("Tire_Reward"), m_RewardData.reward_qty);
                break;
            case "002":
                rewardIcon_Sprite.spriteName = "img_reward_icon_item03";
                rewardQrt_label.text = string.Format(Localization.instance.Get("Trophy_Reward"), m_RewardData.reward_qty);
                break;
            case "003":
                rewardIcon_Sprite.spriteName = "img_reward_icon_item01";
                rewardQrt_label.text = string.Format(Localization.instance.Get("Gold_Reward"), m_RewardData.reward_qty);
                break;
            // Item rewards build the sprite name from the item number, so item 2 gives
            // "PT_reward_2", and pick the label by that number. Numbers without a case, such as 4,
            // still change the sprite but keep the prefab label.
            case "004":
                strBuilder.Append("PT_reward_");
                strBuilder.Append(data.reward_itemNo.ToString());
                rewardIcon_Sprite.spriteName = strBuilder.ToString();
                switch (m_RewardData.reward_itemNo)
                {
                    case 1:
                        rewardQrt_label.text = string.Format(Localization.instance.Get("BestOil_Reward"), m_RewardData.reward_qty);
                        break;
                    case 2:
                        rewardQrt_label.text = string.Format(Localization.instance.Get("Nos_Reward"), m_RewardData.reward_qty);
                        break;
                    case 3:
                        rewardQrt_label.text = string.Format(Localization.instance.Get("FrontSensor_Reward"), m_RewardData.reward_qty);
                        break;
                    case 5:
                        rewardQrt_label.text = string.Format(Localization.instance.Get("OneShot_Reward"), m_RewardData.reward_qty);
                        break;
                    case 6:
                        rewardQrt_label.text = string.Format(Localization.instance.Get("Emergency_Reward"), m_RewardData.reward_qty);
                        break;
                    case 7:
                        rewardQrt_label.text = string.Format(Localization.instance.Get("Turbo_Reward"), m_RewardData.reward_qty);
                        break;
                }
                break;
                
        }
    }
}
