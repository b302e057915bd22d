/*
 * Drives the in-game tutorial as a linear run of seven chapter panels, advanced by OnNextChapter
 * once a three-second lock kept by Update has run out. Each step hides the previous panel, shows
 * the next one, and applies that chapter's title, expression and next arrow through
 * CallChapterFunc. It then starts the next narration clip, for example Play_Guide_00 with the
 * first panel and Play_Guide_01 with the second. Past the last panel the tutorial hides itself,
 * unpauses the player, marks the in-game tutorial done and turns the tutorial music off.
 */
using System.Collections;
using UnityEngine;

public class Tutorial_InGame : MonoBehaviour
{
    private enum eChapter : int
    {
        Chapter_0 = 0,

        Chapter_1,

        Chapter_2,

        Chapter_3,

        Chapter_4_1,

        Chapter_4_2,

        TutorialEnd,

        MAXCOUNT
    }

    private enum eExpression : int
    {
        Serious = 0,

        Smile,

        MAXCOUNT
    }


    private enum eTutorialState : int
    {
        Play_Guide_00 = 0,

        Play_Guide_01,

        Play_Guide_02,

        Play_Guide_03,

        Play_Guide_04,

        Play_Guide_05,

        Play_Guide_06,

        Play_Guide_07,

        Play_Guide_08,
        MAXCOUNT
    }
    
    
    /// <summary>
    /// Indexed by eChapter; SetChapter and ShowNextObjStart touch entries 0 to 6, so the array
    /// needs at least seven.
    /// </summary>
    public GameObject[] m_Chapters;

    /// <summary>
    /// Index of the next chapter to show; it starts at 0 and reaches 7 (eChapter.MAXCOUNT) once
    /// every panel has been shown.
    /// </summary>
    private int m_ChapterIndex;


    public Tutorial_InGame_Chapter1 m_Chapter_1;

    public Tutorial_InGame_Chapter4_2 m_Chapter_4_2;


    public UILabel m_ChapterTitleLabel;

    /// <summary>
    /// Indexed by eExpression, so entry 0 is the serious face and entry 1 the smile.
    /// </summary>
    public UISprite[] m_CharacterExpressionSprite;

    public GameObject m_NextObj;

    private AudioClip m_InGameTutorialClip;

    public GameManager m_GameManager;

    protected PopupStd.ResultHandle m_PopupResultHandle;

    /// <summary>
    /// Becomes true m_LimitTime seconds after the object starts updating; until then OnNextChapter
    /// ignores requests.
    /// </summary>
    private bool m_isTutorialStart = false;
    /// <summary>
    /// Next narration clip to load; its enum name is the clip's name in the bundle.
    /// </summary>
    private eTutorialState m_CurrentSound = eTutorialState.Play_Guide_00;
    private float m_TutorialStartTime = 0.0f;
    private string m_TutorialAssetName = "TutorialSound";

    private float m_LimitTime = 3.0f;


    /// <summary>
    /// Entry point: hides every panel, turns tutorial music on, shows chapter 0 and registers this
    /// object on the player.
    /// </summary>
    public void SetChapter()
    {
        // This handler is what the skip popup receives; it ignores the result.
        m_PopupResultHandle = ResultHandle;

        m_ChapterTitleLabel.text = Localization.instance.Get("Play_Guide_Chapter0");
       
        for (int i = 0; i < (int)eChapter.MAXCOUNT; ++i)
        {
            NGUITools.SetActive(m_Chapters[i], false);
        }
        m_GameManager.SetTutorialBGM(true);

        ShowNextObjStart();

        Player.instance.tutorial_InGame = this;
    }

    /// <summary>
    /// Tutorial_reward에서 PopupResult.eResultType.Done으로 보내줌
    /// </summary>
    /// <param name="Result"></param>
    void ResultHandle(PopupResult Result)
    {
        //불릴 필요없다. 어처피 돌려보낼꺼니.
    }

    /// <summary>
    /// Skipping stops narration and opens the reward popup in skip mode, but it does not hide or
    /// destroy this panel.
    /// </summary>
    void OnSkipButton()
    {
        StopTutorialSound();
		Tutorial_Reward.Create (m_PopupResultHandle, Tutorial_Reward.eTutorialState.Skip);
    }
    

    private void ShowNextObjStart()
    {   
        // Reached on the step after the last panel (index 6, TutorialEnd) has been shown.
        if (m_ChapterIndex == (int)eChapter.MAXCOUNT)
        {
            NGUITools.SetActive(gameObject, false);

            Player.instance.isPause = false;

            CRSystem.inst.isInGameTutorialDone = true;

            StopTutorialSound();
            m_GameManager.SetTutorialBGM(false);

            return;
        }

        // Panel 0 has no predecessor, so the hide step is skipped there rather than reading index
        // -1.
        if (m_ChapterIndex != (int)eChapter.Chapter_0)
        {
            NGUITools.SetActive(m_Chapters[m_ChapterIndex - 1], false);
        }

        NGUITools.SetActive(m_Chapters[m_ChapterIndex], true);

        // Must run before the increment, because CallChapterFunc switches on the index of the
        // panel just shown.
        CallChapterFunc();

        m_ChapterIndex = m_ChapterIndex + 1;

        // Stops the previous clip so it does not keep playing under the new narration.
        StopTutorialSound();

        StartCoroutine(PlayTutorialSound());
    }


    private void Update()
    {
        if (m_isTutorialStart == false)
        {
            // Accumulates frame time; with m_LimitTime at 3, the flag flips on the first frame
            // whose running total passes 3 seconds, and counting then stops.
            m_TutorialStartTime += Time.deltaTime;
            if (m_TutorialStartTime > m_LimitTime)
            {
                m_isTutorialStart = true;
            }
        }
    }
    

    private void OnNextChapter()
    {
        // Ignored during the start-up lock, so an early tap cannot skip past chapter 0.
        if(!m_isTutorialStart)
        {
            return;
        }
        ShowNextObjStart();
    }


    private void CallChapterFunc()
    { 
        // Cases 0 to 6 match eChapter values; case 1 hands over to chapter 1's tooltip sequence
        // and hides the next arrow, as does the final TutorialEnd case.
        switch(m_ChapterIndex)
        {
            case 0:
                m_ChapterTitleLabel.text = Localization.instance.Get("Play_Guide_Chapter0");

                InitCharacterExpression();
                SetNextAniObj(true);
                break;

            case 1:
                m_ChapterTitleLabel.text = Localization.instance.Get("Play_Guide_Chapter1");

                m_Chapter_1.SetToolTips();
                SetNextAniObj(false);
                break;

            case 2:
                //챕터2 오픈.
                m_ChapterTitleLabel.text = Localization.instance.Get("Play_Guide_Chapter2");

                InitCharacterExpression();
                SetCharacterExpression(eExpression.Smile);
                SetNextAniObj(true);
                break;

            case 3:
                //챕터3 오픈.
                m_ChapterTitleLabel.text = Localization.instance.Get("Play_Guide_Chapter3");
                
                //평상시
                InitCharacterExpression();
                SetCharacterExpression(eExpression.Serious);
                SetNextAniObj(true);
                break;

            case 4:
                //챕터4 오픈.
                //스킬 드래그
                //평상시
                m_ChapterTitleLabel.text = Localization.instance.Get("Play_Guide_Chapter4");
                // Turns the serious sprite on without clearing first, so anything chapter 3 left
                // active stays visible.
                SetCharacterExpression(eExpression.Serious);
                SetNextAniObj(true);
                break;

            case 5:
                m_ChapterTitleLabel.text = Localization.instance.Get("Play_Guide_Chapter5");
                //챕터4 오픈
                m_Chapter_4_2.SetShowComboNum();

                InitCharacterExpression();
                SetCharacterExpression(eExpression.Smile);
                SetNextAniObj(true);
                break;

            // Turns the smile on without clearing, so the smile from case 5 remains; the next
            // arrow is hidden on the end panel.
            case 6:
                //기쁜 모양
                SetCharacterExpression(eExpression.Smile);
                SetNextAniObj(false);
                break;
        }
    }

    private void SetNextAniObj(bool _isVisible)
    {
        NGUITools.SetActive(m_NextObj, _isVisible);
    }


    private void InitCharacterExpression()
    {
        // Hides both expression sprites so that a following SetCharacterExpression leaves exactly
        // one visible.
        for (int i = 0; i < (int)eExpression.MAXCOUNT; ++i)
        {
            NGUITools.SetActive(m_CharacterExpressionSprite[i].gameObject, false);
        }
    }

    private void SetCharacterExpression(eExpression _expression)
    {
        NGUITools.SetActive(m_CharacterExpressionSprite[(int)_expression].gameObject, true);
    }


    private void StopTutorialSound()
    {
        NGUITools.StopSound(m_InGameTutorialClip);
    }

    private IEnumerator PlayTutorialSound()
    {
        yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(m_TutorialAssetName));

        m_InGameTutorialClip = AssetBundleManager.instance.GetResourceAudioClip(m_TutorialAssetName, m_CurrentSound.ToString());

        if (m_InGameTutorialClip != null)
        {
            NGUITools.PlaySound(m_InGameTutorialClip);
        }

        // Advanced after the load whether or not a clip was found, so one missing clip does not
        // shift later clips onto the wrong chapter.
        m_CurrentSound++;

    }
}
