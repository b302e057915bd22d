/*
 * Plays the logo sound and a frame-by-frame animation by turning one textureList object on and the
 * previous one off. Anim_PlayTime gives each frame's switch time in milliseconds since start,
 * compared against logo_Timer times 1000. logoAnim_EndTime, in seconds, stops the animation.
 */
using UnityEngine;

public class Logo_Character : MonoBehaviour
{
    public AudioSource logo_Sound;

    float logo_Timer = 0f;

    public int sprite_Num;
    public float logoAnim_StartTime;
    public float logoAnim_EndTime;

    public int[] Anim_PlayTime;
    public GameObject[] textureList;

    private bool isAnimStart = false;
    private int frame_Number = 0;
    private float nextTime;

    void Start()
    {
        logo_Sound.Play();
        nextTime = Anim_PlayTime[0];

        isAnimStart = true;
    }

    void Update()
    {
        if(isAnimStart == false)
        {
            return;
        }

        logo_Timer += Time.deltaTime;
        UpdateAnimSprite();
    }

    private void UpdateAnimSprite()
    {
        if( logo_Timer >= logoAnim_EndTime)
        {
            isAnimStart = false;
            return;
        }

        if( frame_Number < sprite_Num)
        {
            if( logo_Timer*1000f >= nextTime)
            {
                int preFrame_Number = frame_Number++;
                // Clamped to the last index. With sprite_Num 3, the third switch gives pre 2 and
                // now 2, so the last frame is turned off and straight back on and stays visible.
                int nowFrame_Number = (frame_Number < sprite_Num) ? frame_Number : sprite_Num-1;

                NGUITools.SetActive(textureList[preFrame_Number], false);
                NGUITools.SetActive(textureList[nowFrame_Number], true);
                nextTime = Anim_PlayTime[nowFrame_Number];
            }
        }
    }
}
