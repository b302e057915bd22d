/*
 * Oil spot obstacle that scrolls with the player's movement and deactivates itself once it passes
 * behind z = -5.
 */
using UnityEngine;

public class HurdleOilSpot : Item
{
	public override void Init(int line,  int pos, int height)
	{
		base.Init(line, 0);
		Vector3		position = transform.localPosition;
		position.z = pos;
		position.y = height * 1.75f;
		transform.localPosition = position;
	}

	void Update()
	{
		if( Player.instance.isPause == true ) return;		//일시멈춤이라면 더이상 진행하지 않음
		if( Player.instance.isTutorial == true ) return;

		if( mTrans.localPosition.z < -5.0f )
		{
			NGUITools.SetActive(this.gameObject, false);
			isDestroy = true;
			Car.carList.Remove(this as Car);
			return;
		}
		
		Player player = Player.instance;
		//terrain이 구르는거랑 비슷하게 합니다.
		
		Vector3 pos = mTrans.localPosition;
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
		// Update does not check isDestroy, so a hit spot keeps scrolling until it passes z = -5
		// and is deactivated.
		isDestroy = true;
		Car.carList.Remove(this as Car);
	}
}
