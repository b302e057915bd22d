/*
 * Animates a row of child sprites by showing one at a time, stepping backwards every targetTime
 * seconds and wrapping from the first back to the last; with three sprites the visible index runs
 * 2, 1, 0, 2.
 */
using UnityEngine;

public class ArrowAnim : MonoBehaviour 
{
    private UISprite[] spriteList;
    private int index;
    private float delayTime = 0f;
    private float targetTime = 0f;

    void Awake()
    {
        spriteList = GetComponentsInChildren<UISprite>();
    }

    // Use this for initialization
    void Start()
    {
        Reset( 0.2f );
    }

    // Update is called once per frame
    void Update()
    {
        delayTime += Time.deltaTime; 
 
        if (delayTime >= targetTime)
        {
            spriteList[index].alpha = 0f;

            index--;
            if (index < 0)
            {
                index = spriteList.Length - 1;
            }

            spriteList[index].alpha = 1f;

            delayTime = 0f;
        } 
    }

    public void Reset( float target )
    {
        foreach (UISprite sprite in spriteList)
        {
            sprite.alpha = 0f;
        }

        index = spriteList.Length - 1;
        spriteList[index].alpha = 1f;

        targetTime = target;
        // A target of zero or less disables the component, so Update stops and the currently shown
        // sprite stays visible.
        this.enabled = (target > 0);
    }

    public void SetTarget( float target )
    {
        targetTime = target;
        this.enabled = ( target > 0 );
    }
}
