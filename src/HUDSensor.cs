/*
 * Picks the sensor HUD sprite from the item code: front-sensor items, plain or TB_, use
 * HUDSensor1, TB_FrontSensorEx uses HUDSensor2, and any other code uses HUDSensor0.
 */
using UnityEngine;
using static CRSystem;

public class HUDSensor : MonoBehaviour {
	public UISprite HUDSensorSprite;
	
	public void SetUI(eItemCode _itemCode) {
		switch (_itemCode) {
			case eItemCode.FrontSensor:
			case eItemCode.TB_FrontSensor:
				HUDSensorSprite.spriteName = "HUDSensor1";
				break;
			case eItemCode.TB_FrontSensorEx:
				HUDSensorSprite.spriteName = "HUDSensor2";
				break;
			default:
				HUDSensorSprite.spriteName = "HUDSensor0";
				break;
		}
	}
}
