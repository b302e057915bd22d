/*
 * Boss laser attack. A coroutine plays the ready animation, starts the beam and its sound after
 * 0.1 s, then waits 1.2 s more and opens a hit window lasting laserMaintainTime before stopping
 * the beam. While that window is open, Update tests the child collider's bounds against the
 * player's bounds.
 */
using UnityEngine;
using System.Collections;

public class BossSkillLaser : BossSkillBasic {

	Animation		myAnim			= null;
	public ParticleSystem	laserBeam		= null;
	bool			isCheckCollision= false;
	float			ignoreTime		= 0.0f;
	float			maintainTime	= 0.0f;

	protected override void Awake()
	{
		myCollider	= gameObject.GetComponentInChildren<Collider>();
		myAnim		= gameObject.GetComponentInChildren<Animation>();
		myAnim.Play( "race" );

		maintainTime	= BossDataBase.instance.laserMaintainTime;
	}

	public void OnStop()
	{
		myAnim.Stop( "ready" );
		myAnim.Play( "race" );
		laserBeam.Stop();
	}

	void _Collision()
	{
		if( !isCheckCollision )
			return;

		ignoreTime -= Time.deltaTime;
		if( ignoreTime > 0.0f )
			return;

		Bounds laserBound	= myCollider.bounds;
		Bounds playerBound	= Player.instance.GetBounds();

		if( laserBound.Intersects( playerBound ) )
		{
			Player.instance.ClashProcInBoss( Player.instance.clashTarget, 1000, Car.eClashState.Beam );
			// A hit starts a 1.5 s cooldown, so a continuous overlap damages the player once per
			// 1.5 s rather than every frame.
			ignoreTime = 1.5f;
		}
	}

	protected override void Update()
	{
		_Collision();
	}
	
	public override void PlaySkill()
	{
		StartCoroutine( LaserBeamRoutine() );
	}
	
	IEnumerator LaserBeamRoutine()
	{
		
		myAnim.Play( "ready" );
		
		yield return new WaitForSeconds( 0.1f );
		laserBeam.Play();
		Player.instance.bossLaserSound.Play();
		
		yield return new WaitForSeconds( 1.2f );
		
		isCheckCollision = true;
		yield return new WaitForSeconds( maintainTime );
		isCheckCollision = false;
		
		laserBeam.Stop();
		
		yield return new WaitForSeconds( 0.2f );
		
		myAnim.Play( "race" );
	}
}
