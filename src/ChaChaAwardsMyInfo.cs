/*
 * Fills the labels for a player's award standing. Rank and value are shown as numbers. The
 * category description comes from a key built from the award name, so BestScore gives
 * "ChaChaAwards_BestScore_Desc". A fixed reward description fills the last label.
 */
using UnityEngine;

public class ChaChaAwardsMyInfo : MonoBehaviour {
	
	public UILabel		rankNum;
	public UILabel		iValue;
	public UILabel		descLabel;		
	public UILabel		awardDescriptionLabel;	// 우정의 트로피		
	
	public void	initMyInfo(int _rankNum, int _iValue, ChaChaAwards.eAwards _awardsType)
	{		
		rankNum.text = _rankNum.ToString();
		iValue.text = _iValue.ToString();
		
		descLabel.text = Localization.instance.Get("ChaChaAwards_" + _awardsType.ToString() + "_Desc");		
		awardDescriptionLabel.text = Localization.instance.Get("ChaChaAwards_Reward_Desc");
	}
}
