/*
 * At game end, shows or hides the result-mode button and plays one narration clip. The clip is
 * looked up by name in the tutorial sound bundle once that bundle has finished loading.
 */
using System.Collections;
using UnityEngine;

public class Tutorial_GameEnd : MonoBehaviour
{
    private enum eTutorialState : int
    {
        Lobby_Guide_00 = 0,

        MAXCOUNT
    }

    private AudioClip m_GameEndTutorialClip;

    public GameObject m_ResultModeButton;

    private string m_TutorialAssetName = "TutorialSound";

   
    public void SetGameEndTutorial(bool _isVisibleBackButtons)
    {
        NGUITools.SetActive(m_ResultModeButton, _isVisibleBackButtons);

        StartCoroutine(PlayTutorialSound());
    }


    private IEnumerator PlayTutorialSound()
    {
        // The bundle load must finish before the clip can be looked up; if the lookup returns
        // null, nothing plays.
        yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(m_TutorialAssetName));

        m_GameEndTutorialClip = AssetBundleManager.instance.GetResourceAudioClip(m_TutorialAssetName, Tutorial_GameEnd.eTutorialState.Lobby_Guide_00.ToString());

        if (m_GameEndTutorialClip != null)
        {
            NGUITools.PlaySound(m_GameEndTutorialClip);
        }
    }

}
