/*
 * Runs the race-start countdown. Awake sets the game mode, sorts the child sprites with
 * SpriteSorter and hides them. Start fades in from black, initializes Player, applies the stored
 * volume, and pauses for the tutorial when its flag is false. Once the fade ends and the game is
 * not paused, NextCount reveals the sprites in mSpriteIndecies order, plays each one's animation
 * and audio, and calls Player.GameStart on the fourth reveal.
 */
using UnityEngine;
using System.Collections;
using static CRSystem;

public class CountDown : MonoBehaviour
{
	UISprite[] spriteList;
	Transform mTrans;
	public int mIndex = 0;
	public OilGauge gauge;
	public UIButton useItemButton;
	public FadeEffect fade;
	public UIButton pauseButton;

    public AudioClip[] m_StartSound;
    public AudioClip[] m_PonyStartSound;

	public Tutorial_InGame m_TutorialObj;

	/// <summary>
	/// Reveal order into the sorted sprites: first sprite 2, then 1, then 0, then 3.
	/// </summary>
	int[] mSpriteIndecies = { 2, 1, 0, 3 };

	void Awake()
	{
		eej.dll = eMode.Game;
		
		mTrans = transform;
		spriteList = GetComponentsInChildren<UISprite>();
		System.Array.Sort( spriteList, new SpriteSorter() );

		foreach(UISprite _sprite in spriteList)
	    {
	        _sprite.alpha = 0.0f;
	    }
	}

	void Start () 
	{
		// The fade handle is what Update polls to know when to begin counting.
		fade = FadeEffect.Shot(mTrans.parent.gameObject, Color.black, 1.0f, 0.0f, 1.0f, false);

		Player.instance.Init();

		// The stored eej.efc value is cast to float and used as the global listener volume.
		AudioListener.volume = (float)eej.efc;

		if( eej.ࢡ == false ) // 튜토리얼
		{
			Player.instance.isPause = true;
			NGUITools.SetActive(m_TutorialObj.gameObject, true);
			m_TutorialObj.SetChapter();
		}
		else
		{
			Player.instance.isPause = false;
			NGUITools.SetActive(m_TutorialObj.gameObject, false);
		}
		
		if( eej.efg != CRSystem.eScene.Game )
		{
			eej.efg = CRSystem.eScene.Game;
		}
	}
	
	void Update()
	{
		if ( Player.instance.isPause )
	      return;

		// The fade object is destroyed and cleared right after starting, so Play runs only once.
		if ( fade != null && fade.isEnded)
		{
			Play();		
			DestroyImmediate( fade.gameObject );
			fade = null;
		}
	}

	void Play()
	{
		NextCount(null);
	}

	void NextCount( UITweener tweener )
	{
		if ( mIndex >= spriteList.Length )
			return;
			
		// On the fourth call the game starts and this component's Update stops, but sprite 3 is
		// still revealed in the same call.
		if ( mIndex == 3 )
		{
			Player.instance.GameStart();
			enabled = false;
		}

		// Post-increment leaves mIndex at 1 through 4 after each reveal, so mIndex - 1 selects
		// start sound 0 through 3.
		UISprite sprite = spriteList[mSpriteIndecies[mIndex++]];
		sprite.alpha = 1.0f;
		sprite.cachedTransform.parent.BroadcastMessage( "Play", true );
		sprite.cachedTransform.parent.GetComponent< AudioSource >().Play();

		// Start voice sounds play only in TimeAttack; the Pony driver with the White type uses the
		// pony sound set.
		if ( eej.dlo == ePlayLevel.TimeAttack )
		{
            if (mIndex == 5) // 타임 어택에서만 else if mIndex == 5 타임 어택에서 Sound Stack is Null 라고 나와 수정.
            { }
            else if (Player.instance.bgh == "Pony")
            {
                if (Player.instance.bgi == ePonyType.White)
                {
                    NGUITools.PlaySound(m_PonyStartSound[mIndex - 1]);
                }
                else
                {
                    NGUITools.PlaySound(m_StartSound[mIndex - 1]);
                }
            }
            else
            {
                NGUITools.PlaySound(m_StartSound[mIndex - 1]);
            }
		}
	}

	void PlaySound( UITweener tweener )
	{
		if ( mIndex >= spriteList.Length )
			return;

		// Replays the audio of the next sprite without advancing mIndex.
		UISprite sprite = spriteList[mSpriteIndecies[mIndex]];	
		sprite.cachedTransform.parent.GetComponent< AudioSource >().Play();
	}
}
