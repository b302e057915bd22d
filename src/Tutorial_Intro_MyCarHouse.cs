/*
 * Runs the car house intro tutorial popup. It is created through a static slot together with a
 * reference to the car house page, and plays one narration clip after the tutorial sound bundle
 * loads. The game start button stops narration, starts the game through the page and destroys the
 * popup. Skip stops narration and opens the reward popup in skip mode while this popup stays open.
 */
using System.Collections;
using UnityEngine;

public class Tutorial_Intro_MyCarHouse : PopupBase
{
	private enum eTutorialState : int
	{
		Start_Guide_02 = 0,

		MAXCOUNT
	}

    private static Tutorial_Intro_MyCarHouse ms_Instance = null;

    public LobbyMyCarHouseMainPage m_MyCarHousePage;

    private AudioClip m_IntroMyCarHouseTutorialClip;

	protected PopupStd.ResultHandle m_PopupResultHandle;

	private string m_TutorialAssetName = "TutorialSound";

	public static Tutorial_Intro_MyCarHouse Create(PopupStd.ResultHandle resultHandle, LobbyMyCarHouseMainPage myCarHousePage)
	{
		ReleaseObject ();

		ms_Instance = new Tutorial_Intro_MyCarHouse ();

		GameObject popup = ms_Instance.SetPopup ("UI/Prefabs/Tutorial_Intro_MyCarHouse");
        ms_Instance = popup.GetComponent<Tutorial_Intro_MyCarHouse> ();
        ms_Instance.m_ResultHandle = resultHandle;

        // The page must be non-null, because OnGameStartButton calls into it.
        ms_Instance.m_MyCarHousePage = myCarHousePage;

		ms_Instance.InitTutorial ();

		return ms_Instance;
	}

	public void InitTutorial()
	{
		m_PopupResultHandle = ResultHandle ;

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

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

	void OnDestroy()
	{
		// Reads the clip through the static slot, so it does nothing once the slot has been
		// cleared.
		if (ms_Instance != null)
		{
			if (ms_Instance.m_IntroMyCarHouseTutorialClip != null)
			{
				NGUITools.StopSound(ms_Instance.m_IntroMyCarHouseTutorialClip);
			}
		}
	}

	void OnGameStartButton()
	{
		NGUITools.StopSound(m_IntroMyCarHouseTutorialClip);
        // The game start is requested before the popup is released.
        m_MyCarHousePage.OnGameStart();
		ReleaseObject();
	}

	void OnSkipButton()
	{
        NGUITools.StopSound(m_IntroMyCarHouseTutorialClip);
        Tutorial_Reward.Create (m_PopupResultHandle, Tutorial_Reward.eTutorialState.Skip);
	}


	private IEnumerator PlayTutorialSound()
	{
		yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(m_TutorialAssetName));

		m_IntroMyCarHouseTutorialClip = AssetBundleManager.instance.GetResourceAudioClip(m_TutorialAssetName, Tutorial_Intro_MyCarHouse.eTutorialState.Start_Guide_02.ToString());

		if (m_IntroMyCarHouseTutorialClip != null)
		{
			NGUITools.PlaySound(m_IntroMyCarHouseTutorialClip);
		}
	}	
}
