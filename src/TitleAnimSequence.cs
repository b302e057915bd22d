/*
 * Play starts the BGM and a timer that Update advances. When the timer reaches the TitleAnim clip
 * length minus 0.2 seconds, for example 2.8 s for a 3 s clip, it stops and isEndAnimation is set.
 */
using UnityEngine;
using System.Collections;

public class TitleAnimSequence : MonoBehaviour
{
    public AudioSource bgmSound;
    public AudioSource subBgmSound;

    bool isAni = false;

    float AniTime = 0f;
    public float aniTime = 0f;

    public bool isEndAnimation = false;


    public SubTitle subTitle;


    public void Play()
    {
        bgmSound.Play();
        isAni = true;
    }

    public bool isEndTitleAnimation ()
    {
        return true;
    }


    void Update()
    {
        if (isAni == false)
        {
            return;
        }

        AniTime += Time.deltaTime;

        if (AniTime >= (animation.GetClip("TitleAnim").length - 0.2f))
        {
            isAni = false;
            AniTime = 0f;

            isEndAnimation = true;
        }
    }

    /// <summary>
    /// Moves the object while shrinking it to half size over 0.2 s, then starts the subtitle
    /// reveal, and 0.3 s later starts the second music track.
    /// </summary>
    IEnumerator Animation_Position ()
    {
        TweenPosition.Begin (gameObject, 0.2f, new Vector3 (-186f, 174f, 0f));
        TweenScale.Begin (gameObject, 0.2f, new Vector3(0.5f, 0.5f, 1f));

        yield return new WaitForSeconds(0.2f);

        subTitle.StartSubAnimation();

        yield return new WaitForSeconds(0.3f);

        subBgmSound.Play();
    }
}
