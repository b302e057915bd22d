/*
 * Blinks its widgets while running. For the first second of each 1.5-second cycle nothing changes,
 * from 1 to 1.5 seconds alpha is 0, and at 1.5 seconds the timer resets and alpha returns to 1.
 */
using UnityEngine;

public class TouchTheScreen : TitlePhase
{
    private float elapsedTime = 0;

    protected override void Start()
    {
        base.Start();
    }

    void Update()
    {
        if (isRun == false)
        {
            return;
        }

        elapsedTime += Time.deltaTime;

        if( elapsedTime < 1f)
        {
            return;
        }
        else if( elapsedTime >= 1.5f)
        {
            elapsedTime = 0f;
            SetAlpha(1f);
        }
        else
        {
            SetAlpha(0f);
        }
    }

}
