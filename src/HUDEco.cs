/*
 * Sets the eco HUD sprite: best-oil items, including the TB_ variant, use HUDEco1, and anything
 * else uses HUDEco0.
 */
using UnityEngine;
using static CRSystem;

public class HUDEco : MonoBehaviour {
	public UISprite HUDEcoSprite;
	
	public void SetUI(eItemCode _itemCode) {
		switch (_itemCode) {
			case eItemCode.TB_BestOil:
			case eItemCode.BestOil:
				HUDEcoSprite.spriteName = "HUDEco1";
				break;
			default:
				HUDEcoSprite.spriteName = "HUDEco0";
				break;
		}
	}
}
