/*
 * Picks the power HUD sprite from the item code: one-shot items use HUDPow1, TB_OneShotEx uses
 * HUDPow2, and others use HUDPow0.
 */
using UnityEngine;
using static CRSystem;

public class HUDPow : MonoBehaviour {
	public UISprite HUDPowSprite;
	
	public void SetUI(eItemCode _itemCode) {
		switch (_itemCode) {
			case eItemCode.TB_OneShot:
			case eItemCode.OneShot:
				HUDPowSprite.spriteName = "HUDPow1";
				break;
			case eItemCode.TB_OneShotEx:
				HUDPowSprite.spriteName = "HUDPow2";
				break;
			default:
				HUDPowSprite.spriteName = "HUDPow0";
				break;
		}
	}
}
