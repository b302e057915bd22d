/*
 * Runs the first lobby tutorial popup. It is created through a static slot, sets the tutorial
 * state to a normal popup and plays one narration clip. The ready button moves the lobby to the
 * car house tab, reports Done, stops narration and destroys the popup. The skip button stops
 * narration and opens the reward popup in skip mode. Releasing the popup also records on CRSystem
 * that the tutorial has started.
 */
using System.Collections;
using UnityEngine;

public class Tutorial_Intro_Lobby : PopupBase
{
	private enum eTutorialState : int
	{
        Start_Guide_01 = 0,

		MAXCOUNT
	}

    private static Tutorial_Intro_Lobby ms_Instance = null;

    private AudioClip m_IntroLobbyTutorialAuio;

    protected PopupStd.ResultHandle m_PopupResultHandle;

    private string m_TutorialAssetName = "TutorialSound";

    public static Tutorial_Intro_Lobby Create(PopupStd.ResultHandle resultHandle)
    {
        // Destroys any earlier instance first, so the slot is replaced rather than left pointing
        // at an old popup.
        ReleaseObject();

        ms_Instance = new Tutorial_Intro_Lobby();

        GameObject popup = ms_Instance.SetPopup("UI/Prefabs/Tutorial_Intro_Lobby");
        ms_Instance = popup.GetComponent<Tutorial_Intro_Lobby>();
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.InitTutorial();

        return ms_Instance;
    }


    public void InitTutorial()
    {
        CRSystem.inst.tutorialState = CRSystem.eTutorialState.NormalPop;

        // Stored so it can be handed to the skip popup, which is given this handler that ignores
        // the result.
        m_PopupResultHandle = ResultHandle;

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

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }
        // 여기서는 echannel을 부른다는 것은 이미 튜토리얼에 들어왔다는 소리이니까..
        CRSystem.inst.isTutorialStarted = true;
        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    void OnSkipButton()
	{
        NGUITools.StopSound(m_IntroLobbyTutorialAuio);
        Tutorial_Reward.Create (m_PopupResultHandle, Tutorial_Reward.eTutorialState.Skip);
	}

    /// <summary>
    /// Stops narration however the popup goes away, including destruction started elsewhere.
    /// </summary>
    private void OnDestroy()
    {
        NGUITools.StopSound(m_IntroLobbyTutorialAuio);
    }

    void OnReadyButton()
    {   
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.MyCarHousePage);
        // The result is sent before ReleaseObject clears the static slot.
        SendResult(PopupResult.eResultType.Done);

        NGUITools.StopSound(m_IntroLobbyTutorialAuio);
        
        ReleaseObject();
    }


    private IEnumerator PlayTutorialSound()
    {
        yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(m_TutorialAssetName));

        m_IntroLobbyTutorialAuio = AssetBundleManager.instance.GetResourceAudioClip(m_TutorialAssetName, Tutorial_Intro_Lobby.eTutorialState.Start_Guide_01.ToString());

        if (m_IntroLobbyTutorialAuio != null)
        {
            NGUITools.PlaySound(m_IntroLobbyTutorialAuio);
        }
    }

}
