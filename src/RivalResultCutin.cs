/*
 * Slides a result banner in and out for a rival challenge. On success it shows the success count
 * and flips between two banner frames while the banner is up. StartCutin sets the frame, sound and
 * label, then CutinAni tweens the banner in, holds it, tweens it out and finally stops the
 * flipping that Update drives.
 */
using UnityEngine;
using System.Collections;

public class RivalResultCutin : MonoBehaviour {
    public UISprite viewCutin;
    public UILabel successCount;
    private bool IsSuccessCutin;

    public float cutTime;
    private float cutinAniTime = 0.0f;
    public float AnimSpeed;

    /// <summary>
    /// Indexed by eTypeRivalState, with slot 0 for Success and slot 1 for Fail, so MAX_COUNT has no
    /// entry here.
    /// </summary>
    private string[] cutInSpriteName = new string[2];

    void Awake()
    {
        string PreFixName = "PtCutinC_";
        this.cutInSpriteName[0] = PreFixName + "success_01";
        this.cutInSpriteName[1] = PreFixName + "fail";    

        NGUITools.SetActive(successCount.gameObject, false);

    }

    void Update()
    {
        if( IsSuccessCutin == false)
            return;

        // This is never reset between cut-ins. With AnimSpeed 4 the integer part changes every
        // 0.25 s, so the frame swaps four times a second.
        this.cutinAniTime += Time.deltaTime * AnimSpeed;
        SuccessCutinAnim();
    }

    public void StartCutin( RivalTimer.eTypeRivalState _state)
    {
        this.transform.localPosition = new Vector3(300, -108.2F, -150);
        this.viewCutin.spriteName = cutInSpriteName[ (int)_state ];
        
        if( (int)_state == (int)RivalTimer.eTypeRivalState.Success )
        {
            // soundList needs at least two entries: 0 for success and 1 for fail.
            soundList[0].Play();
            NGUITools.SetActive(successCount.gameObject, true);
            this.successCount.text = "X " + Player.instance.m_SuccessRival;
            IsSuccessCutin = true;
        }
        else
        {
            soundList[1].Play();
            NGUITools.SetActive(successCount.gameObject, false);
        }


        StartCoroutine( CutinAni());
    }

    IEnumerator CutinAni()
    {

        TweenPosition.Begin(gameObject, this.cutTime, new Vector3(-254, -108, -150));
        // The banner holds 0.5 s longer than its slide-in before heading back to x 300.
        yield return new WaitForSeconds(this.cutTime + 0.5f);

        TweenPosition.Begin(gameObject, this.cutTime, new Vector3(300, -108, -150));
        yield return new WaitForSeconds(this.cutTime);

        IsSuccessCutin = false;
    }

    public AudioSource[] soundList;

    #region CutAnim
    private void SuccessCutinAnim()
    {
        //2번 반복.
        if ( (int)this.cutinAniTime % 2 == 0 )
        {
            this.viewCutin.spriteName = "PtCutinC_success_01";
        }
        else if ((int)this.cutinAniTime % 2 == 1)
        {
            this.viewCutin.spriteName = "PtCutinC_success_02";
        }
    }
    #endregion
}
