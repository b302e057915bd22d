/*
 * Fills the notice label from the localized "UnlockBossCar" format with a localized car name. It
 * fades the notice in over 1 s, then starts a 1 s fade-out 2 s after the fade-in began.
 */
using UnityEngine;
using System.Collections;

public class BossUnlockNoticePop : MonoBehaviour {

    public UILabel notice;

    public void UnlockNotice(string name)
    {
        notice.text = string.Format(Localization.instance.Get("UnlockBossCar"), Localization.instance.Get(name));
        StartCoroutine(NoticeEffect());
    }
    
    // Effect
    IEnumerator NoticeEffect()
    {
        TweenAlpha.Begin( gameObject, 1f, 1f);
        yield return new WaitForSeconds(2.0f);
        TweenAlpha.Begin(gameObject, 1f, 0f);
    }
}
