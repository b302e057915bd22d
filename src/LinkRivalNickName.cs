/*
 * Activates the linked label object as soon as this component wakes.
 */
using UnityEngine;

public class LinkRivalNickName : MonoBehaviour
{
    public GameObject linkSysFontLabel;

    private void Awake()
    {
        NGUITools.SetActive(this.linkSysFontLabel, true);
    }
}
