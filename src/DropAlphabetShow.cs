/*
 * Shows the letter-collecting panel: one instance is built from a prefab. Each dropped letter is
 * matched to the first unfilled slot of the target word, marked on the Player, and shown with
 * particle, sound and tween effects. When the obtained count reaches the CRSystem goal, a
 * completion is counted and saved, effects play, and the letter icons are hidden two seconds
 * later. CreateUI must run before GetDropAlphabet, which reads the static instance; ReleaseObject
 * destroys the panel so the next CreateUI builds a new one.
 */
using UnityEngine;
using System.Collections;

public class DropAlphabetShow : MonoBehaviour 
{
	static DropAlphabetShow ms_Instance = null;
	
	public int[] gatheringAlphabetIndex;
	public System.Collections.Generic.Dictionary<int, int> gatheringAlphabet = new System.Collections.Generic.Dictionary<int, int>();
	public GameObject[] gatheringAlphabetUI;
	public TweenAlpha[] gatheringAlphabetEffect;
	public GameObject[] getAlphabetTransform;
	public TweenAlpha gatheringAlphabetEffect_Back;
	public TweenScale gatherCompleteEffect;
	public GameObject allObjsGroup;
	public GameObject backGroup;

	private string gatheringAlphabetString;
	
	private int gatherAlphabetIndex = 0;
	
	public ParticleSystem gatheringCompleteFX;
	public ParticleSystem gatheringFX;
	public AudioSource getSound;
	public AudioSource gatheringCompleteSound;
	
	private ItemDropAlphabet.eDropAlphabet m_GetAlphabet;

	public static DropAlphabetShow CreateUI()
	{
		if(ms_Instance == null)	
		{
			GameObject Obj			= Instantiate(Resources.Load("Prefabs/DropAlphabetUI")) as GameObject;

			// 기존 설정과 통일성을 맞춰준다.
			GameObject anchorGameObj = GameObject.Find("Anchor_Bottom");
			if( anchorGameObj != null )
			{
				Obj.transform.parent = anchorGameObj.transform;
				// This is a fixed offset under the anchor; if no object named Anchor_Bottom
				// exists, the panel keeps its prefab transform at the scene root.
				Obj.transform.localPosition = new Vector3(-24, 560, -10);
				Obj.transform.localRotation = Quaternion.identity;
				Obj.transform.localScale = Vector3.one;	
			}

			ms_Instance				= Obj.GetComponent<DropAlphabetShow>();
			// Restores the icons for every slot the Player already has marked as obtained.
			ms_Instance.ShowGetAlphabets();
		}
		return ms_Instance;
	}
	public static void GetDropAlphabet( ItemDropAlphabet.eDropAlphabet getAlphabet )
	{
		// Throws NullReferenceException if CreateUI has not run or if ReleaseObject has cleared
		// the instance.
		ms_Instance.m_GetAlphabet = getAlphabet;

		ms_Instance.InitDropAlphabets();
	}
	public static void ReleaseObject()
	{
		if(ms_Instance == null) return;
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}

	void InitDropAlphabets()
	{
		int n = 0;
		// Filled only on the first call, mapping slot position to the configured letter value; for
		// example, {5,2} becomes 0→5 and 1→2.
		if(gatheringAlphabet.Count <= 0)
		{
			foreach (int _gatheringIndex in gatheringAlphabetIndex)
			{
				gatheringAlphabet.Add(n , _gatheringIndex);
				n++;
			}
		}

		SaveGetAlphabets();
		SettingAlphabetCount();
	}

	void SettingAlphabetCount()
	{
		int currentGatheringCount = 0;
		
		// The bound is Player.alphabetCount while the goal is gatherAlphabetCount, so
		// alphabetObtained must hold at least alphabetCount entries.
		for( int i = 0; i < Player.instance.alphabetCount; ++i ) 
		{
			if(Player.instance.alphabetObtained[i] == true )
			{
				currentGatheringCount++;
			}
			
			// This sits inside the loop; once the goal is reached, the completion is counted once
			// and the loop ends.
			if( currentGatheringCount >= CRSystem.instance.gatherAlphabetCount ) 
			{ 
				Player.instance.gatherCompleteCount += 1;
				CRSystem.instance.gatherCompleteCount = Player.instance.gatherCompleteCount;
				
				Player.instance.SaveGatherState();

				GatheringCompleteEffect();
				break;
			}
		}
	}
	
	void GatheringCompleteEffect()
	{
		if(gatheringCompleteFX.isPlaying)
		{
			gatheringCompleteFX.Stop();
		}

		gatheringCompleteFX.Play();
		
		if(getSound.isPlaying)
		{
			getSound.Stop();
		}

		gatheringCompleteSound.Play ();
		
		NGUITools.SetActive(gatherCompleteEffect.gameObject, true);
		gatherCompleteEffect.Play(true);
		StartCoroutine( WaitForAnimation() );
	}
	System.Collections.IEnumerator WaitForAnimation()
	{
		// Gives the completion tween and effects time to play before the icons are hidden.
		yield return new WaitForSeconds(2f);
		
		ResetAlphabetUI();
	}
	
	void ResetAlphabetUI()
	{
		// Only hides icons; the Player's alphabetObtained flags are not touched here.
		for( int i = 0; i < CRSystem.instance.gatherAlphabetCount; ++i ) 
		{
			NGUITools.SetActive(gatheringAlphabetUI[i], false);
		}
	}

	void SaveGetAlphabets()
	{
		// The sound plays for every drop, even when no slot matches or every matching slot is
		// already filled.
		getSound.Play();
		for(int i = 0 ; i < gatheringAlphabetIndex.Length; ++i)
		{
			if(gatheringAlphabetIndex[i] == (int)m_GetAlphabet)
			{
				// Skipping filled slots lets a repeated letter fill its next copy: with
				// gatheringAlphabetIndex {3,0,3}, a dropped 3 goes to slot 2 when slot 0 is
				// already obtained.
				if(Player.instance.alphabetObtained[i]) continue;
				Player.instance.ObtainAlphabet(i);
				// This must be set before the calls below, because the FX and effect methods index
				// their arrays with it.
				gatherAlphabetIndex = i;
				SettingGatheringFX();
				ShowGetAlphabets();
				ShowGetAlphabetEffect();
				SettingAlphabetCount();
				break;
			}
		}
	}

	void SettingGatheringFX()
	{
		// getAlphabetTransform must line up with gatheringAlphabetIndex so that the burst appears
		// on the collected slot.
		gatheringFX.transform.localPosition = getAlphabetTransform[gatherAlphabetIndex].transform.localPosition;
		
		// Stopping first makes a burst that is still running restart from the beginning.
		if(gatheringFX.isPlaying)
		{
			gatheringFX.Stop();
		}
		gatheringFX.Play();
	}


	void ShowGetAlphabetEffect()
	{
		NGUITools.SetActive(gatheringAlphabetEffect[gatherAlphabetIndex].gameObject, true);
		gatheringAlphabetEffect[gatherAlphabetIndex].Play(true);
	}
	
	void ShowGetAlphabets()
	{
		// gatheringAlphabetUI needs at least gatherAlphabetCount entries; the back tween is reset
		// and replayed once for each obtained slot.
		for( int i = 0; i < CRSystem.instance.gatherAlphabetCount; ++i ) 
		{
			if(Player.instance.alphabetObtained[i] == true)
			{
				NGUITools.SetActive(gatheringAlphabetUI[i], true);
				gatheringAlphabetEffect_Back.Reset();
				gatheringAlphabetEffect_Back.Play(true);
			}
		}
	}
	
	void ActiveFalseAlphabetEffect()
	{
		NGUITools.SetActive(gatheringAlphabetEffect[gatherAlphabetIndex].gameObject, false);
	}
	
	void ActiveFalseObjs()
	{
	}

	void ActiveSetting(bool isActive)
	{
		NGUITools.SetActive(backGroup, isActive);
		NGUITools.SetActive(allObjsGroup, isActive);
	}

	void gatheringAlphabetStringSetting(int _gatheringStringIndex)
	{
		gatheringAlphabetString = gatheringAlphabetString + "," + _gatheringStringIndex.ToString();
	}
	

}
