/*
 * Fills the reward result panel from last week's reward data. It looks up the class data for last
 * week's class, then writes the title, alert, grade name, rank percent, reward quantity and reward
 * type labels and sets the grade sprite. Missing reward data or missing class data shows an error
 * popup and returns before any label is written.
 */
using UnityEngine;

public class UIGlobalRankResultMain : MonoBehaviour
{
	public enum eLabelName
	{
		RankingTitle,
		LastGradeName,
		LastRankingValue,
		RewardValue,
		RewardValuePt,
		ThanksTitle
	}

	/// <summary>
	/// Indexed by eLabelName; the array needs at least six labels, since index 5 is written.
	/// </summary>
	public UILabel[] m_DynamicLabel;

	public UISprite m_Sprits;

	public void Init(GlobalRankingCommonData.RewardData rewardData, bool isRewardComplate)
	{
		if (rewardData == null)
		{
			string text = "UIGlobalRankResultMain : rewardData is null";
			PopUp.Create(PopUp.eStyle.Done, base.gameObject, string.Empty, string.Empty, text, new object[0]);
			return;
		}
		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(rewardData.m_LastWeekMyClassNo);
		if (classData == null)
		{
			string errorText = "UIGlobalRankResultMain : classData is null : " + rewardData.m_LastWeekMyClassNo;
			PopUp.Create(PopUp.eStyle.Done, base.gameObject, string.Empty, string.Empty, errorText, new object[0]);
			return;
		}
		GlobalRankingDefine.eClassType lastWeekMyClassNo = rewardData.m_LastWeekMyClassNo;
		string lastWeekMyRankPercent = rewardData.m_LastWeekMyRankPercent;
		// Quantity and type name come from the class table for last week's class, not from the
		// reward data itself.
		string rewardQuantity = classData.m_RewardQuantity.ToString();
		string rewardTypeName = classData.m_RewardTypeName;
		string titleText = Localization.instance.Get("GlobalRanking_Grade_Reward");
		string alertText = Localization.instance.Get("GlobalRanking_RewardAlertMessage");
		this.m_DynamicLabel[0].text = titleText;
		this.m_DynamicLabel[5].text = alertText;
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("i_eClassType.ToString() =" + lastWeekMyClassNo);
		}
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("i_eClassType =" + lastWeekMyClassNo);
		}
		// The label key and the sprite name are both built from the enum member name, e.g. Gold_A
		// gives GlobalRanking_Grade_Gold_A.
		string gradeName = Localization.instance.Get("GlobalRanking_Grade_" + lastWeekMyClassNo.ToString());
		this.m_DynamicLabel[1].text = gradeName;
		this.m_Sprits.spriteName = "GlobalRanking_Grade_" + lastWeekMyClassNo.ToString();
		this.m_Sprits.MakePixelPerfect();
		string rankText = string.Format(Localization.instance.Get("GlobalRanking_Rank"), lastWeekMyRankPercent.ToString());
		this.m_DynamicLabel[2].text = rankText;
		string quantityText = rewardQuantity.ToString();
		this.m_DynamicLabel[3].text = quantityText;
		string typeText = rewardTypeName.ToString();
		this.m_DynamicLabel[4].text = typeText;
	}
}
