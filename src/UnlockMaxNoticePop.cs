/*
 * Shows a localized gold-gain notice. It fades the object in over 1 s, waits 2 s from the start of
 * the fade, then plays the gold particles and sound and fades out over 1 s.
 */
using UnityEngine;
using System.Collections;

public class UnlockMaxNoticePop : MonoBehaviour {

	public UILabel			notice;
	public ParticleSystem	goldGetPS;
	public AudioSource		goldGetSound;

	public void UnlockNotice( long gold )
	{
		notice.text = string.Format( Localization.instance.Get( "GainGoldTitle" ), gold );
		StartCoroutine( NoticeEffect() );
	}

	IEnumerator NoticeEffect()
	{
		TweenAlpha.Begin( gameObject, 1.0f, 1.0f );
		yield return new WaitForSeconds( 2.0f );
		goldGetPS.Play();
		goldGetSound.Play();
		TweenAlpha.Begin( gameObject, 1.0f, 0.0f );
	}
}
