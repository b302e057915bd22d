/*
 * Cone obstacle that scrolls toward the camera with the player's movement. When hit, it plays a
 * sound and an optional particle effect and leaves Car.carList. It then flies up and sideways
 * while tumbling, until it is far enough away to be deactivated for reuse.
 */
using UnityEngine;

public class HurdleHone : Item 
{
	private bool	isExplosion;
	private int		explosionFlag;
	
	public override void Init(int line,  int pos, int height)
	{
		base.Init(line, 0);
		Vector3		position = transform.localPosition;
		position.z = pos;
		// Height layers are 1.75 units apart: layer 2 gives y = 3.5.
		position.y = height * 1.75f;
		transform.localPosition = position;

		isExplosion = false;
		explosionFlag = 0;

		// Clears the tumbling left over from an earlier explosion when a pooled cone is reused.
		mTrans.localRotation = Quaternion.identity;
	}
	

	void Update()
	{
		if( Player.instance.isPause == true ) return;		//일시멈춤이라면 더이상 진행하지 않음
		if( Player.instance.isTutorial == true ) return;
		Player player = Player.instance;
		
		float speed = player.speed;
		float deltaTime = Time.deltaTime;
		Vector3 pos = mTrans.localPosition;
		// The y > 8 test catches a cone that has risen out of the way after being hit.
		if( pos.z < -5.0f || pos.y > 8.0f )
		{
			NGUITools.SetActive(this.gameObject, false);
			isDestroy = true;
			Car.carList.Remove(this as Car);
			return;
		}
		
		
		if(isExplosion == true)
		{
			pos.y += Time.deltaTime * (speed * 0.06f);
			if(explosionFlag == 1)
			{
				pos.x += deltaTime * (speed * 0.02f);
				mTrans.Rotate(new Vector3(deltaTime * 360, 0, deltaTime * -360 * (speed * 0.005f)));
			}
			else
			{
				pos.x -= deltaTime * (speed * 0.02f);
				mTrans.Rotate(new Vector3(deltaTime * 360, 0, deltaTime * 360 * (speed * 0.005f)));
			}
			pos.z -= Car.CalcSpeedToLength(Car.defaultSpeed);
			mTrans.localPosition = pos;
		}
		// A hit cone no longer follows player.moveLength; it only drifts back at the fixed default
		// speed applied above.
		if( isDestroy == true ) return;
		
		
		//terrain이 구르는거랑 비슷하게 합니다.
		pos.z -= player.moveLength;
		mTrans.localPosition = pos;
		

	}

	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		crashSound.Play();
		
		if(getEffectPrefab != null)
		{
			GameObject effect = Instantiate(getEffectPrefab) as GameObject;
			GOStatic.SetParent(effect, gameObject);
			effect.GetComponent<ParticleSystem>().Play();
		}
		isDestroy = true;
		Car.carList.Remove(this as Car);
		
		isExplosion = true;
		
		explosionFlag = (CustomRandom.Range(0, 100) < 50) ? 1 : 2;
		
		
	}
}
