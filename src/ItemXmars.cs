using UnityEngine;

[AddComponentMenu("Scripts/Temple/item/ItemXmars")]
public class ItemXmars : Item {
	public AudioSource fullCrashSound;
	public ItemXmars()
		: base()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// 衝突されたときの処理。vsはぶつかった当人をきかせる あたり判定
	/// </summary>
	/// <param name="dest"></param>
	/// <param name="_state"></param>
	public override void ClashProc(Car dest , float destSpeed , Car.eClashState _state )
	{
	}
}
