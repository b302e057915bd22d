/*
 * Collectible jewel that HurdleGroup places with a group key made of section index and position.
 * It spins while active. Collecting it hides its model, plays a sound and an effect, and waits for
 * both to finish before deactivating. If it passes the camera uncollected, it breaks the player's
 * jewel combo unless the player's last successful group is this jewel's group.
 */
using UnityEngine;

public class HurdleJewel : Item
{
	private bool isGetOk = false;

	public string groupKey;
	private GameObject getEffect = null;
	
	public override void Init(int line, int pos, int height)
	{
		base.Init(line, 0);
		Vector3		position = transform.localPosition;
		position.z = pos;
		position.y = height * 1.75f;
		transform.localPosition = position;
		
		isGetOk = false;
	}

	public void Init(int line, int pos, int height, string key)
	{
		Init(line, pos, height);
		groupKey = key;
	}

	void Update()
	{
		if( Player.instance.isPause == true ) return;		//일시멈춤이라면 더이상 진행하지 않음
		if( Player.instance.isTutorial == true ) return;

		float deltaTime = Time.deltaTime;
		baseData.transform.Rotate(Vector3.up, deltaTime * 360);
		if( mTrans.localPosition.z < -5.0f )
		{
			if( !Player.instance.jewelLastSuccessGroupKey.Equals(groupKey) ) Player.instance.FailJewelCombo();
			NGUITools.SetActive(this.gameObject, false);
			isDestroy = true;
			Car.carList.Remove(this as Car);
			return;
		}
		
		if( isGetOk == true ) 
		{
			// 이펙트가 있는 경우 이펙트 처리를 기다렸다가 나머진 처리를 한다.
			if( !getEffect || !getEffect.GetComponent<ParticleSystem>().IsAlive() )
			{
				// 사운드 또한 기다렸다가 지운다.
				if( !crashSound.isPlaying )
				{
					// The children were hidden on pickup; turning them back on before deactivating
					// lets the pooled jewel appear whole when it is reused.
					NGUITools.SetActiveChildren(this.gameObject, true);
					NGUITools.SetActive(this.gameObject, false);
					isDestroy = true;
					Car.carList.Remove(this as Car);
					return;
				}
			}
		}
		
		if(isGetOk == false && isSelfMove == true)
		{
			Player player = Player.instance;
			Vector3 pos = mTrans.localPosition;
			pos.z -= player.moveLength;
			mTrans.localPosition = pos;
		}
	}

	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		NGUITools.SetActiveChildren(this.gameObject, false);
		crashSound.Play();
		// The effect is created only once and kept as a child, so later pickups of the same pooled
		// jewel replay it.
		if(getEffectPrefab != null && getEffect == null)
		{
			getEffect = Instantiate(getEffectPrefab) as GameObject;
			GOStatic.SetParent(getEffect, gameObject);
		}
		if( getEffect )
		{
			// Reactivated because hiding all children above also hid the kept effect.
			NGUITools.SetActive(getEffect, true);
			getEffect.GetComponent<ParticleSystem>().Play();
		}
		isGetOk = true;
		isDestroy = true;
		Car.carList.Remove(this as Car);
	}
}
