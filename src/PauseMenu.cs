/*
 * Forwards the pause and continue button presses to the player object by SendMessage method name,
 * ignoring the sender argument.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public GameObject[] hiddenButton;
    private void OnPressedPauseButton(GameObject sender)
    {
        Player.instance.gameObject.SendMessage("PressedPauseButton");
    }

    private void OnPressedContinuePlayButton(GameObject sender)
    {
        Player.instance.gameObject.SendMessage("PressedContinuePlayButton");
    }

}
