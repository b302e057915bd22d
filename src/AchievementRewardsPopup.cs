/*
 * Shows the rewards of a claim in a single-instance popup: Create drops any previous one, loads
 * the prefab at z -45, fills it and stores the result handle. Init shows either the list layout,
 * filled through AchievementRewardListUI, or the single layout, filled by SetRewardItem from the
 * first entry. Its accept handler reports Done and destroys the popup;
 * AchievementPopup.ResultHandle uses that Done result to show a pending unexpected mission.
 */
using System.Text;
using UnityEngine;

public class AchievementRewardsPopup : PopupBase
{
    public AchievementRewardListUI m_mainUI;

    public GameObject one_rewardGO;
    public GameObject multi_rewarGO;
    public UILabel one_rewardLabel;
    public UISprite one_rewardItemIcon_sprite;
    public UISprite one_rewardItemIcon_mainatlasSprite;

    //---------------------------------------------------------------
    // 싱글톤 패턴을 사용하기 때문에 instance 사용
    protected static AchievementRewardsPopup ms_Instance = null;
    /// <summary>
    /// As in AchievementPopup.Create, a throwaway instance calls SetPopupWithPosition and is then
    /// replaced by the component on the loaded object.
    /// </summary>
    public static AchievementRewardsPopup Create(bool isMultiReward, RewardData[] rewarddata
        , PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        ms_Instance = new AchievementRewardsPopup();
        GameObject popupObject = ms_Instance.SetPopupWithPosition("UI/Prefabs/AchievementRewardsPopup", new Vector3(0, 0, -45));
        ms_Instance = popupObject.GetComponent<AchievementRewardsPopup>();
        ms_Instance.Init(isMultiReward, rewarddata);

        ms_Instance.m_ResultHandle = resultHandle;
        return ms_Instance;
    }

    /// <summary>
    /// The single layout needs at least one entry, since it reads index 0.
    /// </summary>
    void Init(bool isMultiReward, RewardData[] rewarddata)
    {
        NNUtil.SetActive(multi_rewarGO, isMultiReward);
        NNUtil.SetActive(one_rewardGO, !isMultiReward);

        if (isMultiReward)
        {
            m_mainUI.Init(rewarddata);
        }
        else
        {
            SetRewardItem(rewarddata[0]);
        }
    }

    //---------------------------------------------------------------
    // 팝업을 해제하고 싶을 때 ReleaseObject호출
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    /// <summary>
    /// Both icons are hidden first, so only the one matching the type ends up visible; an unknown
    /// type leaves both hidden and the label unchanged.
    /// </summary>
    void SetRewardItem(RewardData data)
    {
        StringBuilder strBuilder = new StringBuilder();

        // sprite모두 안보이게
        NGUITools.SetActive(one_rewardItemIcon_sprite.gameObject, false);
        NGUITools.SetActive(one_rewardItemIcon_mainatlasSprite.gameObject, false);

        // 타입에 따라 바꾸어 주고
        switch (data.reward_type)
        {
            // Types "001" to "003" use fixed sprites on one_rewardItemIcon_sprite, and the label
            // format's {0} receives reward_qty.
            case "001":
                NGUITools.SetActive(one_rewardItemIcon_sprite.gameObject, true);
                one_rewardItemIcon_sprite.spriteName = "img_reward_item02";
                one_rewardLabel.text = string.Format(Localization.instance.Get("Tire_Reward"), data.reward_qty);
                break;
            case "002":
                NGUITools.SetActive(one_rewardItemIcon_sprite.gameObject, true);
                one_rewardItemIcon_sprite.spriteName = "img_reward_item03";
                one_rewardLabel.text = string.Format(Localization.instance.Get("Trophy_Reward"), data.reward_qty);
                break;
            case "003":
                NGUITools.SetActive(one_rewardItemIcon_sprite.gameObject, true);
                one_rewardItemIcon_sprite.spriteName = "img_reward_item01";
                one_rewardLabel.text = string.Format(Localization.instance.Get("Gold_Reward"), data.reward_qty);
                break;
            // Item rewards switch to the main-atlas sprite named from the item number, so item 5
            // gives "PTAddIcon_5"; item numbers without a case keep the previous label.
            case "004":
                NGUITools.SetActive(one_rewardItemIcon_mainatlasSprite.gameObject, true);

                strBuilder.Length = 0;
                strBuilder.Append("PTAddIcon_");
                strBuilder.Append(data.reward_itemNo.ToString());
                one_rewardItemIcon_mainatlasSprite.spriteName = strBuilder.ToString();

                switch (data.reward_itemNo)
                {
                    case 1:
                        one_rewardLabel.text = string.Format(Localization.instance.Get("BestOil_Reward"), data.reward_qty);
                        break;
                    case 2:
                        one_rewardLabel.text = string.Format(Localization.instance.Get("Nos_Reward"), data.reward_qty);
                        break;
                    case 3:
                        one_rewardLabel.text = string.Format(Localization.instance.Get("FrontSensor_Reward"), data.reward_qty);
                        break;
                    case 5:
                        one_rewardLabel.text = string.Format(Localization.instance.Get("OneShot_Reward"), data.reward_qty);
                        break;
                    case 6:
                        one_rewardLabel.text = string.Format(Localization.instance.Get("Emergency_Reward"), data.reward_qty);
                        break;
                    case 7:
                        one_rewardLabel.text = string.Format(Localization.instance.Get("Turbo_Reward"), data.reward_qty);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The result is sent before ReleaseObject, which destroys this object and clears ms_Instance.
    /// </summary>
    void OnAcceptAll()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
