/*
 * Shows the drum object, stops every listed particle system, then runs a coroutine. The coroutine
 * plays the first system, hides the drum after 0.4 s and plays the second system 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class BossSkillFireWall : BossSkillBasic {

	public GameObject drumObj;
	// emit particle length is 2
	public ParticleSystem[] particleList;

	public override void PlaySkill()
	{
		NGUITools.SetActive( drumObj, true );
		StopEffectAll();
		StartCoroutine( StartFireWallRoutine() );
	}

	void StopEffectAll()
	{
		for( int i = 0 ; i < particleList.Length ; ++i )
		{
			particleList[i].Stop();
		}
	}

	IEnumerator StartFireWallRoutine()
	{
		particleList[0].Play();
		yield return new WaitForSeconds( 0.4f );

		NGUITools.SetActive( drumObj, false );
		yield return new WaitForSeconds( 0.1f );

		particleList[1].Play();
	}
}
