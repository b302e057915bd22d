/*
 * Fills one weekly reward row: a friend-range or maximum-friends caption, the reward quantity and
 * an item sprite chosen by reward type.
 */
using UnityEngine;

public class WeeklyRankUnit : MonoBehaviour
{
	private int m_FriendMax= 30;

	public UILabel	  m_TakeyourfriendsLabel;
	public UILabel	  m_RewardLabel;
	public UISprite	  m_ItemSprite;
	public UISprite[] RewardSpriteGroup;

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

	public void Set(WeeklyRankDataBase.WeeklyRankData data, int index)
	{
		// Rows 0 to 5 show the min–max range; row 6 and above show the maximum-friends caption.
		if(index < 6)
		{
			SetPeople(data);
		}
		else
		{
			SetMaxPeople(data);
		}

		SetItemReward(data);
		SetItemSprite(data);
	}



	private void SetMaxPeople(WeeklyRankDataBase.WeeklyRankData data)
	{
		string strFriendMax      = Localization.instance.Get("WeeklyRank_FriendMax");

		// An empty value keeps the default of 30; any other value must be numeric, since
		// Convert.ToInt32 throws on other text.
		if(strFriendMax.Length > 0)
		{
			m_FriendMax = System.Convert.ToInt32(strFriendMax);
		}


		m_TakeyourfriendsLabel.text = string.Format( Localization.instance.Get("Tookover_FriendMax"), m_FriendMax);
	}

	private void SetPeople(WeeklyRankDataBase.WeeklyRankData data)
	{
			m_TakeyourfriendsLabel.text = string.Format( Localization.instance.Get("Tookover_Friend"), data.minGoalValue, data.maxGoalValue);
	
	}

	private void SetItemReward(WeeklyRankDataBase.WeeklyRankData data)
	{
		m_RewardLabel.text = data.rewardQty.ToString();

	}

	private void SetItemSprite(WeeklyRankDataBase.WeeklyRankData data)
	{
		//보상아이템 스프라이트 타입별 변경
		switch(data.rewardType)
		{
			case "001":
				m_ItemSprite.spriteName = RewardSpriteGroup[(int)eRewardItem.Tire].spriteName;
			break;

			case "002":
				m_ItemSprite.spriteName = RewardSpriteGroup[(int)eRewardItem.Trophy].spriteName;
			break;

			case "003":
				m_ItemSprite.spriteName = RewardSpriteGroup[(int)eRewardItem.Gold].spriteName ;
			break;

			case "004": 
				//없음.
			break;

		}
	}


}
