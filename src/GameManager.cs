/*
 * Sets up the race scene when it starts: it spawns the boss or the regular enemy prefab under this
 * object, shows the letter-drop UI when its conditions hold, and lets the Z key toggle a UI
 * object.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject DisableUI;

    void Start()
    {
        GameObject obj;
        if (CRSystem.instance.m_PlayLevel == CRSystem.ePlayLevel.Boss)
        {
            obj = Instantiate(Resources.Load("Car/BossEnemyManager")) as GameObject;
        }
        else
        {
            obj = Instantiate(Resources.Load("Car/Enemy Group")) as GameObject;
        }
        GOStatic.SetParent(obj, this.gameObject);

        // The letter-drop UI needs the content enabled, no tutorial, online play, and offline data
        // that has already been initialized.
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent) &&
		!CRSystem.instance.isTutorial && !OfflineManager.instance.isOfflineMode && CRSystem.instance.isInitOfflineData)
        {
            DropAlphabetShow.CreateUI();
        }

        OSPlatformBehaviour.instance.isStopCheck = false;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            SetDisableUI();
        }
    }
    void SetDisableUI()
    {
        // The player flag and the object's active state are flipped together, so they stay in
        // step.
        bool active = !Player.instance._editEnableUI;
        Player.instance._editEnableUI = active;
        NGUITools.SetActive(DisableUI, active);
    }

	public AudioSource m_TutorialBGM;

	public void SetTutorialBGM( bool _isPlay )
	{
		// Music changes only when the tutorial flag is off; otherwise the call does nothing.
		if( !CRSystem.instance.isTutorial )
		{
			if( _isPlay )
			{
				m_TutorialBGM.Play();
			}
			else
			{
				m_TutorialBGM.Stop();
			}
		}
	}
}
