/*
 * Each frame this moves toward the player by the player's moveLength until it reaches the player's
 * z. It then passes itself to player.GetItem once, hides itself and leaves carList; collisions
 * through ClashProc do nothing.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの進路方向が他の車ユニットと当たり判定を取るための独自のカラコン
/// </summary>
public class TimeAttackDirectionCollider : Item
{
	/// <summary>
	/// The player is captured when the field is initialised, so Player.instance must exist when
	/// this component is created.
	/// </summary>
	private Player player = Player.instance;
	
	void Update ()
	{
		var pos = mTrans.localPosition;

		if(player.isPause || player.isTutorial)
		    return;
		
		if(mTrans.localPosition.z <= player.mTrans.localPosition.z && isDestroy == false)
		{
		    player.GetItem(this);
			NGUITools.SetActive(gameObject, false);
			isDestroy = true;
			
			carList.Remove(this);
		}
		else 
		{
			pos.z -= player.moveLength;
			mTrans.localPosition = pos;
		}
	}
	
	public override void ClashProc(Car dest,float destSpeed
		,Car.eClashState _state)
	{
		
	}
}
