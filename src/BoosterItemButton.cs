/*
 * A turbo item button that is enabled only while the player has boosters left. While disabled, it
 * skips the base update and instead copies the main sprite's color onto every widget except the
 * button's tween target.
 */
using UnityEngine;

public class BoosterItemButton : ActiveItemButton {
	bool dontUseItem = false;

	protected sealed override void Awake ()
	{
		base.Awake ();
		type = CRSystem.eItemCode.Turbo;
	}

	protected sealed override void Start ()
	{
		base.Start ();
	}
	
	protected sealed override void Update ()
	{
		bool enable = Player.instance.carBooster > 0 && true;

		if(button.isEnabled != enable) {
			button.isEnabled = enable;
			// `dontUseItem` only changes when the enabled state flips.
			dontUseItem = !enable;
		}
		if(dontUseItem) {
			foreach(UIWidget widget in widgetList) {
				if(button.tweenTarget == widget.gameObject) {
					continue;
				}
				widget.color = mainSprite.color;
			}
			return;
		}
		base.Update ();
	}
	
	protected sealed override void OnPressed(GameObject sender)
	{
		// Presses before the game starts are ignored.
		if(!Player.instance.isGameStart) return;
		Player.instance.PressedTurboButton();
	}
}
