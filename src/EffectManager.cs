/*
 * Finds and caches the player car's particle systems so that other code can start them later.
 * Setting first creates the car's effect prefab from its asset bundle and attaches it to the
 * player's root bone. When the car has a robot, it also creates a robot effect prefab and attaches
 * it to the robot root bone. It then scans every ParticleSystem under the player, stores matching
 * names in the public fields, and stops most of them. It needs Player.instance and the car data
 * for the player's name to be ready first.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public ParticleSystem speed;
	public ParticleSystem slipStream;
	public ParticleSystem nitro;
	public ParticleSystem sparkFront;
	public ParticleSystem sparkLeft;
	public ParticleSystem sparkRight;
	public ParticleSystem magnet;
	public ParticleSystem taillightLeft;
	public ParticleSystem taillightRight;
	public ParticleSystem dustSoil;
	public ParticleSystem shadowEF;
	public ParticleSystem bigEF;
	public ParticleSystem explisionEffect;
	public ParticleSystem oilSpotsEffect;
	public ParticleSystem bubbleEffect;

	public GameObject defaultEffectObject;
	public GameObject robotEffectObject;

	public ParticleSystem hyperboosterLeft;
	public ParticleSystem hyperboosterRight;

	public ParticleSystem bladeWheel;
	public ParticleSystem beamDamage;
	public ParticleSystem bombDamage;

	public ParticleSystem gun;

	public ParticleSystem ItemOptionEffect;

	public void Setting( )
	{
		Player player = Player.instance;

		string playerName = player.playerName.ToString( );
		string playerType = player.playerType.ToString( );

		CarDynamicData data = CarInfoManager.instance.GetCarDataByName( playerName );

		string objname;
		// Cars flagged isEffectByClass use one prefab per player type, named
		// "{name}_{type}_Effect". Other cars share "{name}_Effect".
		if( !data.staticData.isEffectByClass )
		{
			objname = string.Format( "{0}_Effect", playerName );
		}
		else
		{
			objname = string.Format( "{0}_{1}_Effect", playerName, playerType );
		}

		AssetBundle assetBundle = AssetBundleManager.instance.GetResourceBundle( playerName );
		// If the bundle is missing, no prefab is created, but the name scan below still runs over
		// whatever children exist.
		if( assetBundle )
		{
			defaultEffectObject = Instantiate( assetBundle.Load( objname, typeof( GameObject ) ) ) as GameObject;
			defaultEffectObject.name = objname;
			defaultEffectObject.transform.parent = player.baseData.rootBone.transform;
			// Only the Pony with player type 0 gets this fixed local offset and rotation. Other
			// cars keep the prefab's own transform under the bone.
			if( playerName == "Pony" && (int)player.playerType == 0 )
			{
				defaultEffectObject.transform.localPosition = new Vector3( -0.1f, 0.0f, 0.1f );
				defaultEffectObject.transform.localRotation = Quaternion.Euler( 90f, 90f, 0f );

			}
			if( player.baseData.robot != null )
			{
				objname = string.Format( "{0}_Robot_Effect", playerName );
				robotEffectObject = Instantiate( assetBundle.Load( objname, typeof( GameObject ) ) ) as GameObject;
				robotEffectObject.name = objname;
				robotEffectObject.transform.parent = player.baseData.robotRootBone.transform;
			}
		}

		// For cars with IsAnotherNitro, a child system with this name is used as the nitro effect
		// (see the check after the name chain).
		string nitroText = string.Format( "{0}_{1}", playerName, playerType );

		ParticleSystem[] psSystems = Player.instance.GetComponentsInChildren< ParticleSystem >();

		foreach( ParticleSystem ps in psSystems )
		{
			// 부스트
			if( ps.name == "car_speed_up0" )
				speed = ps;
			// 슬립스트림
			else if( ps.name == "speed_ring" )
				slipStream = ps;
			// 나이트로
			else if( ps.name == "SuperPower02" )
			{
				// For Phantom at any shadow quality other than Low, SuperPower02 is neither stored
				// nor stopped, because continue skips the stop at the end of the loop.
				if( Player.instance.playerName == "Phantom" && CRSystem.instance.playOption.mglShadowQuality != PlayOption.eQuality.Low )
				{
					continue;
				}
				nitro = ps;
			}
			// 불꽃
			else if( ps.name == "spark_front" )
				sparkFront = ps;
			// 불꽃
			else if( ps.name == "spark_left" )
				sparkLeft = ps;
			// 불꽃
			else if( ps.name == "spark_right" )
				sparkRight = ps;
			// 자석
			else if( ps.name == "magnet" )
				magnet = ps;
			// 브레이크
			else if( ps.name == "taillight_left" )
			{
				taillightLeft = ps;
				continue;
			}
			// 브레이크
			else if( ps.name == "taillight_right" )
			{
				taillightRight = ps;
				continue;
			}
			// 바닥모래
			else if( ps.name == "dust_soil" )
				dustSoil = ps;
			// 그림자
			else if( ps.name == "shadow_EF" )
				shadowEF = ps;
			// 나이트로 차량 휘감기는 이펙트
			else if( ps.name == "SuperPower_big" )
				bigEF = ps;
			// 폭발이펙트
			else if( ps.name == "burn" )
				explisionEffect = ps;
			// 장애물 기름
			else if( ps.name == "Oil" )
				oilSpotsEffect = ps;
			// 알파카 마법 이펙
			else if( ps.name == "Poly_B_EFF" )
				bubbleEffect = ps;
			// Light Start Size
			else if( ps.name == "another_Light_left" || ps.name == "another_Light_right" || ps.name == "another_Light_center" )
			{
				// Doubles the start size on every call, so calling Setting twice makes these
				// lights four times their authored size. They are left playing.
				ps.startSize *= 2.0f;
				continue;
			}
			else if( ps.name == "taillight_right01" || ps.name == "taillight_right02" || ps.name == "taillight_right03" || ps.name == "taillight_right04" )
			{
				// These four are skipped entirely, keeping their play-on-awake setting.
				continue;
			}
			else if( ps.name == "Hyperboost_L_01" )
			{
				hyperboosterLeft = ps;
				continue;
			}
			else if( ps.name == "Hyperboost_R_01" )
			{
				hyperboosterRight = ps;
				continue;
			}
			else if( ps.name == "Equipment_Bladewheel_Effect" || ps.name == "Equipment_Bladewheel_Effect_LOW" )
			{
				bladeWheel = ps;

				// Gives the blade wheel's collider a fixed size of 4.7 × 0.4 × 1.42 units.
				BoxCollider col = ps.collider as BoxCollider;
				col.size = new Vector3( 4.7f, 0.4f, 1.42f );
			}
			else if( ps.name == "Bomb_Damage" )
			{
				bombDamage = ps;
			}
			else if( ps.name == "Beam_Damage" )
			{
				beamDamage = ps;
			}
			else if( ps.name == "Gun" )
			{
				gun = ps;
			}
			else if( ps.name == "Effect_Part_Skill_Use" || ps.name == "Effect_Part_Skill_Use_LOW" )
			{
				ItemOptionEffect = ps;
			}

			// Runs after the name chain, so if both SuperPower02 and nitroText exist, whichever
			// comes later in child order ends up in nitro.
			if( data.staticData.IsAnotherNitro && ps.name == nitroText )
			{
				nitro = ps;
			}

			// Without this, the systems would start by themselves. Stopping them here means
			// effects play only when they are triggered.
			ps.playOnAwake = false;
			ps.Stop( );
		}
	}
}
