/*
 * Empty component with no fields or methods of its own.
 */
using UnityEngine;
using SocialPlatformData;

public class InviteScrollList : MonoBehaviour {

}
