/*
 * Machine-gun bullet that starts at the player and moves along z toward the boss at 120 units per
 * second. On reaching the boss it deals gun damage unless the boss is on the runway. It then
 * respawns at the player until its alive time runs out, when it stops the gun sound and hides
 * itself.
 */
using UnityEngine;

public class WeaponGun : WeaponBasic {

	public override void CreateWeapon()
	{
		targetBoss					= BossEnemyManager.bossEnemy;
		myTrans.localPosition		= Player.instance.mTrans.localPosition;
		NGUITools.SetActive( gameObject, true );
		Player.instance.GetWeaponEffect( 0 );
		// Base life is 3 s, extended by the machine-gun item option when that option is positive.
		aliveTime					= 3.0f;

		isShot						= true;

		if( Player.instance.ItemOption.m_fMachineGun > 0.0f )
		{
			aliveTime				+= Player.instance.ItemOption.m_fMachineGun;
		}
	}
	
	protected override void Update()
	{
		// Life drains every frame, including frames with no bullet in flight.
		aliveTime -= Time.deltaTime;

		if( !isShot )
			return;

		float bossPosZ			= targetBoss.mTrans.localPosition.z;
		Vector3 weaponPosition	= myTrans.localPosition;
		
		float weaponPosZ		= Mathf.MoveTowards( weaponPosition.z, bossPosZ, Time.deltaTime * 120.0f );

		
		weaponPosition.z		= weaponPosZ;
		myTrans.localPosition	= weaponPosition;

		if( weaponPosZ >= bossPosZ )
		{
			CrashProc();
		}
	}

	void CrashProc()
	{
		isShot = false;

		if( targetBoss.isRunway == false )
		{
			if( targetBoss.myBossData.isMoveBoss == true )
			{
				// For a moving boss, the bullet's x is truncated to a lane index, e.g. x 1.9 with
				// lineSpace 1 gives lane 1. A different lane counts as a miss.
				int bulletPosLine = ( int )( myTrans.localPosition.x / Background.lineSpace );

				if( bulletPosLine != targetBoss.currentLine )
				{
					CheckAliveGun();
					return;
				}
			}

			WeaponData gunInfo = BossDataBase.instance.GetWeaponInfo( (int)eWeaponType.Gun );
			targetBoss.ClashProc( gunInfo.index, gunInfo.damage );
		}

		CheckAliveGun();
	}

	void CheckAliveGun()
	{
		if( aliveTime <= 0.0f )
		{
			Player.instance.PlayWeaponSound( (int)eWeaponType.Gun, false );
			NGUITools.SetActive( gameObject, false );
		}
		else
		{
			myTrans.localPosition		= Player.instance.mTrans.localPosition;
			isShot						= true;
		}
	}
}
