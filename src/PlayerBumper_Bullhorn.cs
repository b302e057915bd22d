/*
 * Shows or hides the bull-horn bumper object through NGUITools.SetActive.
 */
using UnityEngine;


public class PlayerBumper_Bullhorn : MonoBehaviour
{
    public void SetBullhornBumper(bool isOnOff)
    {
        NGUITools.SetActive(this.gameObject, isOnOff);
    }
}
