/*
 * Shows a driver cut-in banner with cycling effect sprites and loads that driver's voice clips.
 * Start points every sprite at the Atlas_Cutin atlas, names the effect sprites from
 * eCutinEffectSprite and hides them. Play(Show) starts the show animation; Update then swaps the
 * visible effect sprite every 0.2 s, calls Play(Hide) after 2 s, and disables itself when the hide
 * animation ends. Build sets the portrait and starts loading one clip per eVoiceType, and
 * PlayVoice plays a clip by its enum index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cutin : MonoBehaviour
{
	private static string VOICE_PREFIX = "_VOX_";

	private enum eCutinEffectSprite
    {
        PtCutinBg = 0,	
        PtCutinFx1,
        PtCutinFx2,
    };
    
    public enum eVoiceType
	{
		BOOST = 0,
		CHECKPOINT,
		COMBO1,
		COMBO2,
		COMBO3,
		COMBO4,
		COMBO5,
		COMBO6,
		COMBO7,
		COMBO8,
		COMBO9,
		COMBO10,
		COMBO11,
		COMBO12,
		COMBO13,
		END,
		OIL,
		TURBO,
		MaxCount,
	}

	public UISprite driverCutin;
	public UISprite[] cutinEffect;	
	public UISprite whiteEffect;

	private List< AudioClip > voiceList = new List< AudioClip >();
	private bool isSettingVoice = false;

	private int showPhase = 0; // 0: hide, 1: show, 2: show complete
	private float effDelayTime = 0.0f;
	private int effectIndex = 0;
	private float elapsedTime = 0.0f;

	void Start()
	{
		UIAtlas atlas = AssetBundleManager.instance.GetResourceUIAtlas( "Atlas_Cutin", "Atlas_Cutin" );
		eCutinEffectSprite spriteName = eCutinEffectSprite.PtCutinBg;
		whiteEffect.atlas = atlas;		
		whiteEffect.spriteName = spriteName.ToString();

		foreach ( UISprite sp in cutinEffect )
		{
			sp.atlas = atlas;
			// Pre-increment names the first entry PtCutinFx1 and the second PtCutinFx2; a third
			// entry would get "3", since an undefined enum value prints as its number.
			sp.spriteName = ( ++spriteName ).ToString();
			sp.enabled = false;
		}

		driverCutin.atlas = atlas;
			
		enabled = false;
	}
	
	void Update()
	{
		float dt = Time.deltaTime;
		
		if ( 0 < showPhase )
		{
			effDelayTime += dt;
			
			// Every 0.2 s the current effect is hidden and the next shown; with two effects the
			// index alternates 0, 1, 0, 1.
			if ( 0.2f <= effDelayTime )
			{
				effDelayTime = 0.0f;
				cutinEffect[ effectIndex ].enabled = false;
				effectIndex++;
				effectIndex %= cutinEffect.Length;
				cutinEffect[ effectIndex ].enabled = true;
			}
			
			if ( 1 == showPhase )
			{
				elapsedTime += dt;
			
				// If the show animation is still playing at 2 s, Play ignores the hide request;
				// elapsedTime still resets, so the hide is retried 2 s later.
				if ( 2.0f <= elapsedTime )
				{
					Play( eAnimation.Hide );
					elapsedTime = 0.0f;
				}
			}
			else if ( 2 == showPhase )
			{
				// Phase 2 ends only when the hide animation has finished, then the last effect is
				// hidden and Update stops.
				if ( !animation.isPlaying )
				{
					showPhase = 0;
					cutinEffect[ effectIndex ].enabled = false;
					this.enabled = false;
				}
			}
		}
	}
	
	public enum eAnimation
	{
		Show,
		Hide,
	}

	public void Play( eAnimation anim )
	{
		// Any request made while an animation is playing is dropped.
		if ( animation.isPlaying ) return;

		if ( anim == eAnimation.Show )
		{
			animation.Play( "cutin_show" );
			showPhase = 1;
			cutinEffect[ 0 ].enabled = true;
			effDelayTime = 0.0f;
			effectIndex = 0;
		}
		else
		{
			animation.Play( "cutin_hide" );
			showPhase = 2;
		}
		
		this.enabled = true;
	}

    public void Build(int eCutinModel)
    {
        SetCutin(eCutinModel);
        StartCoroutine(SetVoiceAudioClip(eCutinModel));
    }

    public void SetCutin(int eCutinModel)
    {
		driverCutin.atlas = AssetBundleManager.instance.GetResourceUIAtlas( "Atlas_Cutin", "Atlas_Cutin" );
        // Model 5, for example, selects sprite "PtCutinC5".
        driverCutin.spriteName = "PtCutinC" + eCutinModel.ToString();
    }
    
	public IEnumerator SetVoiceAudioClip( int eCutinModel )
	{
		// The flag is shared by both overloads, so a second load started while one is running
		// exits at once.
		if ( isSettingVoice ) yield break;
		isSettingVoice = true;
		
		voiceList.Clear();
		
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		
		string driverName;
		
		// Models 20 to 23 map to fixed voice names; other models are looked up in DriverDataBase.
		if(eCutinModel == 20)
        	driverName = "POLY";
        else if(eCutinModel == 21)
			driverName = "AMBER";
		else if(eCutinModel == 22)
			driverName = "ROI";
		else if(eCutinModel == 23)
        	driverName = "HELLY";
		else
		    driverName = DriverDataBase.inst.GetDriverDataFromClientIndex(eCutinModel).driverName;
		
		s.Append( driverName );
		s.Append( VOICE_PREFIX );
		// len marks the end of the prefix, so each pass trims back to it; for example "POLY" gives
		// "POLY_VOX_BOOST", then "POLY_VOX_CHECKPOINT".
		int len = s.Length;
		
		for ( int i = 0; i < (int)eVoiceType.MaxCount; ++i )
		{
			s.Remove( len, s.Length - len );
			s.Append( ( (eVoiceType)i ).ToString() );
			// Each pass waits for the driver's bundle before fetching the clip, so the list index
			// equals the eVoiceType value.
			yield return StartCoroutine( AssetBundleManager.instance.GetLoadResource( driverName ) );
			voiceList.Add( AssetBundleManager.instance.GetResourceAudioClip( driverName, s.ToString() ) );
		}
		
		isSettingVoice = false;
	}

    /// <summary>
    /// Same loading loop as the model-based overload, using the given driver name directly.
    /// </summary>
    public IEnumerator SetVoiceAudioClip(string driverName)
    {
        if (isSettingVoice) yield break;
        isSettingVoice = true;

        voiceList.Clear();

        System.Text.StringBuilder s = new System.Text.StringBuilder();

        s.Append(driverName);
        s.Append(VOICE_PREFIX);
        int len = s.Length;

        for (int i = 0; i < (int)eVoiceType.MaxCount; ++i)
        {
            s.Remove(len, s.Length - len);
            s.Append(((eVoiceType)i).ToString());
			yield return StartCoroutine( AssetBundleManager.instance.GetLoadResource( driverName ) );
            voiceList.Add(AssetBundleManager.instance.GetResourceAudioClip(driverName, s.ToString()));
        }

        isSettingVoice = false;
    }

	public void PlayVoice( eVoiceType type )
	{
		// While loading is in progress the list may be shorter than MaxCount, so such requests
		// are skipped.
		if ( (int) type >= voiceList.Count ) return;
		if ( voiceList[ (int) type ] != null )
		{
			AudioSource.PlayClipAtPoint( voiceList[ (int) type ], Vector3.zero );
		}
		else
		{
			// A null clip triggers a reload for the driver from eej.doc(); the requested voice
			// itself is not played on this call.
			int pc = CRSystem.eej.doc();
			string driverName = DriverDataBase.inst.GetDriverDataFromClientIndex(pc).driverName;
			StartCoroutine(SetVoiceAudioClip(driverName));
		}
	}
}
