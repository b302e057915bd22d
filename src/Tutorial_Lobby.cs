/*
 * Steps through five lobby guide texts. Each text is paired with a narration clip, a character
 * expression and a highlighted part of the lobby, either the top bar or the tab buttons. InitUI
 * shows the first text and plays the first clip. Each OnNextGuide shows the next text, switches
 * the visuals through SetTutorialSeq and plays the next clip. After the fifth text, the next call
 * sends Done, and ReleaseObject opens the reward popup in complete mode and destroys this popup.
 */
using System.Collections;
using UnityEngine;

public class Tutorial_Lobby : PopupBase
{
    private enum eCharacterExpression : int
    {
        Serious = 0,

        Smile,

        MAXCOUNT
    }

    private enum eShowContents : int
    {
        TopBar = 0,

        TabButtons,

        MAXCOUNT
    }


    /// <summary>
    /// Position in the guide text sequence; its names are used as localization keys.
    /// </summary>
    private enum eTutorialSeq : int
    {
        Lobby_Guide_01 = 0,

        Lobby_Guide_02,

        Lobby_Guide_03,

        Lobby_Guide_04,

        Lobby_Guide_05,

        MAXCOUNT
    }


    /// <summary>
    /// Separate counter for narration; its names are clip names in the sound bundle.
    /// </summary>
    private enum eTutorialState : int
    {
        Lobby_Guide_01 = 0,

        Lobby_Guide_02,

        Lobby_Guide_03,

        Lobby_Guide_04,

        Lobby_Guide_05,

        MAXCOUNT
    }


	private static Tutorial_Lobby ms_Instance = null;
    
    private eTutorialState m_CurrentSound = eTutorialState.Lobby_Guide_01;


    private AudioClip m_LobbyTutorialClip;

	protected PopupStd.ResultHandle m_PopupResultHandle;

    /// <summary>
    /// Holds the next guide to show, not the one currently on screen.
    /// </summary>
    private eTutorialSeq m_eTutorialSeq;

    public TweenAlpha m_LabelTweenAni;

    public UILabel m_ToolTipLabel;

    public GameObject[] m_CharacterExpression;

    public GameObject[] m_ShowContents;

    private string m_TutorialAssetName = "TutorialSound";

    
    public static Tutorial_Lobby Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        ms_Instance = new Tutorial_Lobby();

        GameObject popup = ms_Instance.SetPopup("UI/Prefabs/Tutorial_Lobby");
        ms_Instance = popup.GetComponent<Tutorial_Lobby>();
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.InitUI();

        return ms_Instance;
    }

    /// <summary>
    /// Any release of a live instance, including the one Create triggers, opens the reward popup in
    /// complete mode and sends Done before destroying.
    /// </summary>
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }

		// Reads the handler from the instance, so this must run before the slot is cleared.
		Tutorial_Reward.Create (ms_Instance.m_PopupResultHandle , Tutorial_Reward.eTutorialState.Complete );
		ms_Instance.SendResultDone ();

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }
	public void SendResultDone ()
	{
		SendResult (PopupResult.eResultType.Done);
	}

    private void InitUI()
    {
		m_PopupResultHandle =  ResultHandle ;

        InitShowContents();

        // Guide 01 is shown directly and the counter is moved to 02, so the first OnNextGuide
        // shows guide 02.
        m_eTutorialSeq = eTutorialSeq.Lobby_Guide_01;
        m_ToolTipLabel.text = Localization.instance.Get(m_eTutorialSeq.ToString());
        m_eTutorialSeq++;  

        StartCoroutine(PlayTutorialSound());
    }

	/// <summary>
	/// 튜토리얼5번 Tutorial_Reward.eTutorialState.Skip보낸후 Done 받아옴
	/// </summary>
	void ResultHandle (PopupResult Result)
	{
		//사실 Do nothing.
		//튜토리얼 결과 주는 값에 대해선 손대지 않는다.
	}

	void OnDestroy()
	{
		NGUITools.StopSound(m_LobbyTutorialClip);
	}

    void OnSkipButton()
	{
		StopTutorialSound();
		Tutorial_Reward.Create (m_PopupResultHandle, Tutorial_Reward.eTutorialState.Skip);
	}

    private void OnNextGuide()
    {
        // Example: after InitUI the counter is 02; four calls show guides 02 through 05 and leave
        // it at MAXCOUNT, so the fifth call ends the tutorial.
        if (m_eTutorialSeq == eTutorialSeq.MAXCOUNT)
        {
            StopTutorialSound();

            SendResult(PopupResult.eResultType.Done);

            ReleaseObject();
            
            return;
        }

        // Applies the visuals for the guide about to be shown, so it must run before the
        // increment.
        SetTutorialSeq();

        m_LabelTweenAni.Play(true);
        m_ToolTipLabel.text = Localization.instance.Get(m_eTutorialSeq.ToString());

        m_eTutorialSeq++;

        m_LabelTweenAni.Reset();

        StopTutorialSound();
        StartCoroutine(PlayTutorialSound());
    }


    private void InitShowContents()
    {
        for (int i = 0; i < (int)eShowContents.MAXCOUNT; ++i)
        {
            NGUITools.SetActive(m_ShowContents[i], false);
        }
    }

    private void SetShowContents(eShowContents _showContents)
    {
        NGUITools.SetActive(m_ShowContents[(int)_showContents], true);
    }


    private void SetTutorialSeq()
    {
        switch (m_eTutorialSeq)
        {
            case Tutorial_Lobby.eTutorialSeq.Lobby_Guide_01:
                InitCharacterExpression();
                SetCharacterExpression(eCharacterExpression.Serious);
                break;

            case Tutorial_Lobby.eTutorialSeq.Lobby_Guide_02:
                InitCharacterExpression();
                // The top bar is turned on without clearing other content; guide 03 clears it
                // before showing the tab buttons.
                SetShowContents(eShowContents.TopBar);
                break;

            case Tutorial_Lobby.eTutorialSeq.Lobby_Guide_03:
                InitShowContents();
                InitCharacterExpression();
                SetShowContents(eShowContents.TabButtons);
                break;

            case Tutorial_Lobby.eTutorialSeq.Lobby_Guide_04:
                InitShowContents();
                InitCharacterExpression();
                SetCharacterExpression(eCharacterExpression.Serious);
                break;

            case Tutorial_Lobby.eTutorialSeq.Lobby_Guide_05:
                // Content highlights were already cleared at guide 04, so only the smiling face is
                // added here.
                InitCharacterExpression();
                SetCharacterExpression(eCharacterExpression.Smile);
                break;
        }
    }

    private void InitCharacterExpression()
    {
        for (int i = 0; i < (int)eCharacterExpression.MAXCOUNT; ++i)
        {
            NGUITools.SetActive(m_CharacterExpression[i], false);
        }
    }

    private void SetCharacterExpression(eCharacterExpression _expression)
    {
        NGUITools.SetActive(m_CharacterExpression[(int)_expression], true);
    }

   
	private void StopTutorialSound()
	{
            NGUITools.StopSound(m_LobbyTutorialClip);
	}

	private IEnumerator PlayTutorialSound()
	{
		yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(m_TutorialAssetName));
		
		m_LobbyTutorialClip = AssetBundleManager.instance.GetResourceAudioClip(m_TutorialAssetName, m_CurrentSound.ToString());
		
		if (m_LobbyTutorialClip != null)
		{
			NGUITools.PlaySound(m_LobbyTutorialClip);
		}

		// Advanced whether or not a clip was found, so later guides keep their own clips.
		m_CurrentSound++;
	}
}
