/*
 * Plays landing and step sounds at the world origin. Landing also sends OnLanding to the player
 * object, and steps stay silent until the game starts.
 */
using UnityEngine;

public class JumpLanding : MonoBehaviour
{
    public AudioClip landingClip;
    public AudioClip stepClip;

    public void Landing()
    {
        AudioSource.PlayClipAtPoint(this.landingClip, Vector3.zero);

        Player.instance.gameObject.SendMessage("OnLanding");
    }

    public void Step()
    {
        if (!Player.instance.isGameStart)
        {
            return;
        }
        AudioSource.PlayClipAtPoint(this.stepClip, Vector3.zero);

    }
}
