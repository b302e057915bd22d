/*
 * Relays the animation end event to the linked popup, which then ends and releases itself.
 */
using UnityEngine;

public class AchievementAlarmAnimation : MonoBehaviour {

	public AchievementAlarmPopup mainPopupUI;

	public void EndAnimationEvent()
	{
		mainPopupUI.EndPopup();
	}


}
