/*
 * Rocket that flies from the player toward a point 1 unit above the boss at 20 units per second,
 * re-aiming each frame as the boss moves. On arrival it deals rocket damage plus the rocket item
 * bonus unless the boss is on the runway, then stops its sound and hides.
 */
using UnityEngine;

public class WeaponRocket : WeaponBasic {

	public override void CreateWeapon()
	{
		targetBoss = BossEnemyManager.bossEnemy;
		myTrans.localPosition		= Player.instance.mTrans.localPosition;
		NGUITools.SetActive( gameObject, true );
		isShot						= true;
	}

	protected override void Update()
	{
		if( !isShot )
			return;
		
		Vector3 targetPosition		= targetBoss.mTrans.localPosition;
		targetPosition.y			+= 1.0f;

		Vector3 rocketPosition		= Vector3.MoveTowards( myTrans.localPosition, targetPosition, Time.deltaTime * 20.0f );
		myTrans.localPosition		= rocketPosition;

		if( targetPosition == rocketPosition )
		{
			CrashProc();
		}
	}

	void CrashProc()
	{
		isShot = false;

		if( targetBoss.isRunway == false )
		{
			WeaponData rocketInfo = BossDataBase.instance.GetWeaponInfo( (int)eWeaponType.Rocket );
			// The float bonus is truncated before it is added, e.g. 2.7 adds 2.
			targetBoss.ClashProc( rocketInfo.index, rocketInfo.damage + (int)Player.instance.ItemOption.m_fRocketDamage );
		}

		Player.instance.PlayWeaponSound( (int)eWeaponType.Rocket, false );
		NGUITools.SetActive( gameObject, false );
	}
}
