/*
 * First title phase. When isShowWhenStart is set, it runs itself at Start, then counts showTime
 * down on each running frame. At zero it hands over to nextObject and hides the animated
 * character.
 */
using UnityEngine;

public class Logo : TitlePhase
{
    public Logo_Character logo_Character;
    public float showTime = 2f;

    protected override void Start()
    {
        base.Start();

        if (isShowWhenStart == true)
        {
            mPhase = ePhase.Logo;
            RunPhase();
        }
    }

    void Update()
    {
        if (isRun == false)
        {
            return;
        }

        showTime -= Time.deltaTime;

        // NextPhase clears isRun, so this branch fires once and Update returns early from then on.
        if (showTime <= 0f)
        {
            NextPhase();
            NGUITools.SetActive(logo_Character.gameObject, false);
        }
    }

    public override void RunPhase()
    {
        base.RunPhase();
        bg.alpha = 1f;
    }
}
