/*
 * Shows a bonus point value by formatting it into the localized CharacterBonusPoint template on a
 * label.
 */
using UnityEngine;

public class CharacterBonusPoint : MonoBehaviour
{
	public UILabel lbPointValue;  // defaultCharacter + x 캐릭터 보너스 포인트
	
	public void SetLabelValue( int value )
	{
		string bonusPoint = string.Format( Localization.instance.Get("CharacterBonusPoint"), (int)value);
		lbPointValue.text = bonusPoint.ToString();
	}
}
