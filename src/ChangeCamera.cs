/*
 * Relays an OnPressCamera message to the Player's GameObject through SendMessage, so Player's own
 * handler does the work.
 */
using UnityEngine;

public class ChangeCamera : MonoBehaviour
{
	public enum eType
	{
		A,
		B,
		C,
		Boss,
		Anim
	}

	public UISprite sprite;
	public eType type;

	void Start()
	{
	}

	void OnPressCamera()
	{
		Player.instance.gameObject.SendMessage( "OnPressCamera" );
	}
}
