/*
 * Plays a one-shot skill-use effect. PlayEffect activates the object and restarts the coroutine,
 * which plays the child particle system and sound, waits the particle duration, then stops the
 * sound and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class SkillUseEffect : MonoBehaviour 
{
	public AudioSource ItemskillUseSound;
	
	public void PlayEffect()
	{
		NGUITools.SetActive(gameObject, true);
		StopAllCoroutines();
		StartCoroutine("_playeffect");
	}
	
	IEnumerator _playeffect()
	{
		gameObject.GetComponentInChildren<ParticleSystem>().Play();
		ItemskillUseSound.Play();
		yield return new WaitForSeconds(gameObject.GetComponentInChildren<ParticleSystem>().duration);
		ItemskillUseSound.Stop();
		
		NGUITools.SetActive(gameObject, false);
	}
}
