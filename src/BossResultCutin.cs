/*
 * Shows the boss result banner. StartCutin resets it off-screen to the right, fills in success or
 * fail content and plays the matching sound. CutinAni then slides it in, holds it and slides it
 * back out. On success, the sprites are chosen by boss index and the banner shows the hidden-boss
 * gauge and that boss's unlock points.
 */
using UnityEngine;
using System.Collections;

public class BossResultCutin : MonoBehaviour {
    public UISprite resultCutin;
    public UISprite bossName;
    public UILabel unlockPoint;

    public float cutTime;
    public AudioSource[] soundList;

    public GameObject successPanel;
    public GameObject failPanel;

    public UISlider hiddenGauge;
    public float AnimSpeed;

    public void StartCutin(bool isSuccess, int bossIdx)
    {
        transform.localPosition = new Vector3(1600, 40, -150f);

        if (isSuccess)
        {
            NGUITools.SetActive(successPanel, true);
            NGUITools.SetActive(failPanel, false);
            resultCutin.spriteName = "BossCutSuccess" + bossIdx;
            bossName.spriteName = "BossTextSuccess" + bossIdx;
            soundList[0].Play();

            // Hidden-boss appearances as a fraction of the gauge maximum, capped at 1. For
            // example, 3 of 5 gives 0.6, and 7 of 5 stays at 1.
            float hiddenGaugeValue = Mathf.Min((float)Player.instance.hiddenBossPOPCnt / (float)Obf_BossData.hiddenGaugeMax, 1f);
            hiddenGauge.sliderValue = hiddenGaugeValue;

            unlockPoint.text = string.Format("{0} / {1}", BossDataBase.instance.GetBossUnlockPoint(bossIdx,true), Obf_BossData.unlockPointMax);
        }
        else
        {
            NGUITools.SetActive(successPanel, false);
            NGUITools.SetActive(failPanel, true);
            soundList[1].Play();
        }
        StartCoroutine(CutinAni());
    }

    IEnumerator CutinAni()
    {

        // Slides in over cutTime, stays visible for 0.5 s after arriving, then slides back out to
        // its starting position.
        TweenPosition.Begin(gameObject, cutTime, new Vector3(385, 40, -150));

        yield return new WaitForSeconds(cutTime + 0.5f);

        TweenPosition.Begin(gameObject, cutTime, new Vector3(1600, 40, -150));

        yield return new WaitForSeconds(cutTime);
    }
}
