/*
 * Shows how many invite-achievement tiers the player has reached. SetAchievement first hides every
 * tier marker, then picks the highest threshold reached (3, 5 or 7 total invites) and shows
 * markers up to and including that tier.
 */
using UnityEngine;

public class InvitePage_AchievementInfo : MonoBehaviour {

	public GameObject[] m_OkObjs;
	 
	public void SetAchievement()
	{
		ResetUI();

		if( PlayerDataBase.playerData.totalInviteCount >= (int)eAchievementValue.Value_3)
		{
			SetPrizeUI( ePrizeObj.Prize_3 );
		}
		else if( PlayerDataBase.playerData.totalInviteCount >= (int)eAchievementValue.Value_2)
		{
			SetPrizeUI( ePrizeObj.Prize_2 );
		}
		else if( PlayerDataBase.playerData.totalInviteCount >= (int)eAchievementValue.Value_1)
		{
			SetPrizeUI( ePrizeObj.Prize_1 );
		}

	}

	private void SetPrizeUI( ePrizeObj _prizeObj )
	{
		// Lights all earlier tiers too. For example, 6 invites reaches Value_2, which maps to
		// Prize_2 (index 1), so markers 0 and 1 turn on. m_OkObjs needs at least three entries.
		for( int i = 0 ; i <= (int)_prizeObj; ++i )
		{
			NGUITools.SetActive( m_OkObjs[i], true);
		}
	}

	private void ResetUI()
	{
		for( int i = 0 ; i < (int)ePrizeObj.MAXCOUNT; ++i )
		{
			NGUITools.SetActive( m_OkObjs[i], false);
		}
	}

	enum eAchievementValue
	{
		Value_1 = 3,
		Value_2 = 5,
		Value_3 = 7
	}

	enum ePrizeObj
	{
		Prize_1,
		Prize_2,
		Prize_3,
		MAXCOUNT
	}
}
