/*
 * Runs a timed two-part subtitle reveal after StartSubAnimation. Each sprite slides to a fixed
 * local position, its particle light plays, and then its sprite name is swapped. The waits add up
 * to 2.7 seconds before isEndTitleAnimation is set, and lightPS needs at least two entries.
 */
using UnityEngine;
using System.Collections;

public class SubTitle : MonoBehaviour 
{
    public UISprite subTitleA;
    public UISprite subTitleB;
    public ParticleSystem[] lightPS;



    public bool isEndTitleAnimation = false;


    public void StartSubAnimation ()
    {
        isEndTitleAnimation = false;

        StartCoroutine(subAnimaionRoutin());
    }

    IEnumerator subAnimaionRoutin ()
    {
        yield return new WaitForSeconds(0.3f);

        TweenPosition.Begin (subTitleA.gameObject, 0.25f, new Vector3 (-184f, 80f, 0f));
        lightPS[0].Play();

        yield return new WaitForSeconds(0.3f);

        subTitleA.spriteName = "Title_season3_02";


        yield return new WaitForSeconds(0.6f);

        TweenPosition.Begin (subTitleB.gameObject, 0.5f, new Vector3 (45f, -51f, 0f));
        lightPS[1].Play();

        yield return new WaitForSeconds(0.5f);

        subTitleB.spriteName = "Title_season3_04";

        yield return new WaitForSeconds(1f);


        isEndTitleAnimation = true;
    }
}
