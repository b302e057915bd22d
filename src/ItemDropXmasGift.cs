/*
 * A gift item that moves toward negative z each frame by the player's move length, and plays its
 * looping drop animation and sound when placed. When hit, it hides its children, spawns an
 * optional particle effect, and adds one to the player's edf count. Either leaving the screen or
 * being hit marks it destroyed and removes it from Car.carList.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Temple/item/ItemDropXmasGift")]
public class ItemDropXmasGift : Item {
	public AudioSource dropSound;

	public ItemDropXmasGift()
		: base()
	{
	}

	private void Update()
	{
		//Main process is in this method !!
		
		Player _player = Player.instance;
		float _speed = _player.speed;
		float _deltaTime = Time.deltaTime;
		Vector3 _pos = mTrans.localPosition;
		// Past -5 on z or above 8 on y, the object is deactivated.
		if (_pos.z < -5.0f || _pos.y > 8.0f) {
			//画面外に出たら削除
			NGUITools.SetActive(this.gameObject, false);
			isDestroy = true;
			Car.carList.Remove (this);
			return;
		}
		// This comes after the bounds test, so a gift that was already hit is still deactivated
		// once it leaves those bounds, but it is no longer moved.
		if(isDestroy) {
			return;
		}
		_pos.z -= _player.moveLength;
		mTrans.localPosition = _pos;
	}

	/// <summary>
	/// 配置されるライン番号と座標を入力する
	/// </summary>
	/// <param name="line"></param>
	/// <param name="position"></param>
	public override void Init(int line , Vector3 position) 
	{
		base.Init( line , position );

		//進みながら、浮きながら＋ゆれながらするアニメーションを指定
		baseData.Play( BaseData.eAnimName.drop , true );
		if( dropSound ) {
			dropSound.Play();
		}
	   mTrans.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// 衝突されたときの処理。vsはぶつかった当人をきかせる あたり判定
	/// </summary>
	/// <param name="dest"></param>
	/// <param name="_state"></param>
	public override void ClashProc(Car dest , float destSpeed , Car.eClashState _state )
	{
		//エンブレム非表示、表示している子供、つまりパーティクルなどもぜんぶきす
		NGUITools.SetActiveChildren( this.gameObject , false );
		crashSound.Play();
		if( getEffectPrefab != null ) {
			var _instEffect = Instantiate(getEffectPrefab) as GameObject;
			GOStatic.SetParent(_instEffect , this.gameObject);
			var _particle = _instEffect.GetComponent<ParticleSystem>();
			_particle.Play();
		}
	
		isDestroy = true;
		Car.carList.Remove( this );//自身の管理機宇からも削除
		Player _player = Player.instance;
		// The sprite is refreshed right after the increment so the number on screen matches edf.
		_player.edf ++;
		_player.xmasEventPointSprite.SetNumericSprite(_player.edf);
	}
}
